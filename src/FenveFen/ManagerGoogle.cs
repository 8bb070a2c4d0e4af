/*
 * The app's ad manager, reduced to the full-screen ad events that ExternalLinksManager follows. No
 * ad network is linked in, so no ad is ever shown and nothing here raises these events; they fire
 * only when whoever plays the ad network (the host) invokes them.
 */
using System;

namespace FenveFen
{
    public class ManagerGoogle
    {
        public static Action OnInterstitialShown;
        public static Action OnInterstitialClosed;
        public static Action OnRewardedShown;
        public static Action OnRewardedClosed;
    }
}
