/*
 * Contracts for ad providers and external link objects. An IAdProvider is set up through Init with
 * flags and an untyped settings object. It lists the ProviderParams keys it needs and reports back
 * through events. The four per-format events carry the network and a bool, and the others signal
 * shows, closes, completion, readiness changes and logged messages. Interstitial and rewarded show
 * calls return a bool. Banner and native ads are toggled on or off and refreshed at a given
 * position and size.
 */
using System;

namespace FenveFen
{
    public interface IAdProvider
    {
        event Action<AdNetwork, bool> OnBannerEvent;
        event Action<AdNetwork, bool> OnNativeEvent;
        event Action<AdNetwork, bool> OnInterstitialEvent;
        event Action<AdNetwork, bool> OnRewardedEvent;
        event Action<string> OnEventOccured;
        event Action<string, bool> OnMessageLogged;
        event Action OnInterstitialShown;
        event Action OnInterstitialClosed;
        event Action OnBannerReadyChanged;
        event Action OnNativeReadyChanged;
        event Action OnRewardedShown;
        event Action OnRewardedClosed;
        event Action OnRewardedCompleted;

        void SetRequestInterval(float interval);
        void Init(bool ads_enabled, bool children_tagged, bool for_families, object settings);
        AdNetwork GetNetworkType();
        ProviderParams[] GetNecessaryParams();
        bool IsBannerAdAvailable();
        bool IsNativeAdAvailable();
        bool ShowInterstitialAd();
        bool ShowRewardedAd();
        void ShowBannerAd(bool show);
        void ShowNativeAd(bool show);
        void RefreshBannerAd(AdsInterop.AdPosition ad_pos, AdsInterop.AdSize ad_size);
        void RefreshNativeAd(AdsInterop.AdPosition ad_pos, AdsInterop.AdSize ad_size);
        void DisableAds();
        void EnableAds();
        string ToString();
    }

    public interface IExternalLinkBuilder
    {
        void CreateLink();
        void DestroyLink();
    }

    public interface IExternalLinkView
    {
        bool IsStatic { get; }

        void Show(bool param);
    }

    /// <summary>
    /// A link object that both joins the manager and can be shown or hidden by it.
    /// </summary>
    public interface IExternalLink : IExternalLinkBuilder, IExternalLinkView
    {
    }

    public interface IHomeAdsProvider : IAdProvider
    {
        /// <summary>
        /// Takes several IDs for one parameter key.
        /// </summary>
        void SetHomeAdsIDs(ProviderParams param, string[] ids);
    }
}
