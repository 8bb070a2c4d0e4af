/*
 * Runs an action after a delay, always from a later frame (a delay of 0 waits for the next frame).
 * The runner object belongs to the scene, so actions still pending at a scene change are dropped.
 */
using System;
using System.Collections;
using UnityEngine;

namespace Assets._Scripts.All
{
    public static class Feature
    {
        private static FeatureRunner _runner;

        public static void Invoke(float delay, Action action)
        {
            if (!_runner)
            {
                _runner = new GameObject("Feature").AddComponent<FeatureRunner>();
            }
            _runner.StartCoroutine(_Invoke(delay, action));
        }

        private static IEnumerator _Invoke(float delay, Action action)
        {
            yield return new WaitForSeconds(delay);
            action();
        }

        private class FeatureRunner : MonoBehaviour
        {
        }
    }
}
