/*
 * Moves the object to a position and hands Disable to Feature.Invoke with the given time; Enable
 * and Disable have empty bodies, and CloseTo returns false.
 */
using UnityEngine;
using Assets._Scripts.All;

namespace Assets._Scripts.Game
{
    class PosHelper : MonoBehaviour
    {
        public void SetInPos(Vector3 pos, float onTime)
        {
            Enable();
            transform.position = pos;
            Feature.Invoke(onTime, Disable);
        }
        void Enable()
        {
        }

        void Disable()
        {
        }

        public bool CloseTo(Vector3 pos)
        {
            return false;
        }
    }
}
