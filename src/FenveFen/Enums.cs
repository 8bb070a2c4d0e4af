/*
 * Shared ad and analytics identifiers: the ad networks a provider reports as, analytics event
 * kinds, the keys of per-network ID settings, and scene names. All use implicit numbering from
 * zero, so a member's integer shifts if another is inserted before it. Scenes.MainMenu, for
 * instance, is 3.
 */
namespace FenveFen
{
    public enum AdNetwork
    {
        NeatPlug,
        GoogleAds,
        HomeAds,
        MobFox,
        Kidoz,
        MidGAD,
        HighGAD
    }

    public enum AnalyticsEvents
    {
        StartApplication,
        CloseApplication,
        LogScreen,
        BannerClicked,
        InterstitialClicked,
        OpenPub,
        OpenPromo,
        Custom,
        NeatPlugError,
        HomeAdsError,
        LevelComplete
    }

    /// <summary>
    /// IAdProvider.GetNecessaryParams returns the subset of these keys that a provider needs.
    /// </summary>
    public enum ProviderParams
    {
        HOMEADS_BANNER_ID,
        HOMEADS_INTERSTITIAL_ID,
        HOMEADS_NATIVE_ID,
        HOMEADS_REWARDED_ID,
        NEATPLUG_BANNER_ID,
        NEATPLUG_INTERSTITIAL_ID,
        GOOGLEADS_BANNER_ID,
        GOOGLEADS_INTERSTITIAL_ID,
        GOOGLEADS_NATIVE_ID,
        GOOGLEADS_REWARDED_ID,
        MOBFOX_BANNER_ID,
        MOBFOX_INTERSTITIAL_ID,
        KIDOZ_PUB_ID,
        KIDOZ_SECURITY_TOKEN,
        MIDGAD_BANNER_ID,
        MIDGAD_INTERSTITIAL_ID,
        HIGHGAD_BANNER_ID,
        HIGHGAD_INTERSTITIAL_ID,
        MIDGAD_REWARDED_ID,
        HIGHGAD_REWARDED_ID
    }

    public enum Scenes
    {
        InitScene,
        OBTAVEL_Splash,
        Push,
        MainMenu,
        NewAdsDemo,
        RateMeScene,
        Scene1,
        Scene1_End,
        Scene2,
        Scene2_End,
        Scene3,
        Scene3Lift,
        Scene4,
        Scene4_End,
        Scene5,
        Scene6,
        Scene7,
        Scene8,
        Scene9,
        Scene10,
        Scene11,
        Scene11ValleyBall,
        Scene12
    }
}
