// Stand-in for the Google Mobile Ads Unity plugin's AdRequest and two event-args types; not the real
// plugin. The game's client interfaces only name these types, so they carry no members.
using System;

namespace GoogleMobileAds.Api
{
    public class AdRequest
    {
    }

    public class AdFailedToLoadEventArgs : EventArgs
    {
    }

    public class CustomNativeEventArgs : EventArgs
    {
    }
}
