/*
 * An empty MonoBehaviour with no fields or behaviour of its own.
 */
using UnityEngine;
using UnityEngine.UI;

using Assets._Scripts.All.Abstract;

namespace Assets._Scripts.Games.G0Lottery
{
    using All;

    internal class Interface : MonoBehaviour
    {
    }
}
