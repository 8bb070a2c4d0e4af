/*
 * Some() picks a random element of a non-empty list.
 */
using System.Collections.Generic;
using Random = UnityEngine.Random;

namespace Assets._Scripts.All
{
    public static class Extensions
    {
        public static T Some<T>(this List<T> list)
        {
            return list[Random.Range(0, list.Count)];
        }
    }
}
