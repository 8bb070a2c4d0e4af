/*
 * Declares a private _PlayHelp coroutine whose body returns null.
 */
using System.Collections;
using Assets._Scripts.All;
using UnityEngine;

namespace Assets._Scripts.Games.G0Lottery
{
    class Help : MonoBehaviour
    {
        IEnumerator _PlayHelp() => null ;
    }
}
