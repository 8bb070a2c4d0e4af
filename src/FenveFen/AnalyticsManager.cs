/*
 * Analytics stand-in: no analytics service is linked in, so an event is only printed, never sent.
 */
using UnityEngine;

namespace FenveFen
{
    public static class AnalyticsManager
    {
        public static void LogEvent(AnalyticsEvents evt, string param)
        {
            Debug.Log("AnalyticsManager: would send " + evt + " " + param);
        }
    }
}
