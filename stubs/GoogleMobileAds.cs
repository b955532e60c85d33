/*
 * Stand-in for the Google Mobile Ads Unity plugin's GoogleMobileAds.Api, with only the members that
 * the ad classes in src/ call. No ad server is reached: every load hands back a blank ad, and an
 * interstitial's Show opens and at once closes it.
 */
using System;
using UnityEngine;

namespace GoogleMobileAds.Api
{
    public class InitializationStatus { }

    public static class MobileAds
    {
        public static void Initialize(Action<InitializationStatus> initCompleteAction)
        {
            Debug.Log("Mobile Ads SDK initialized.");
            initCompleteAction(new InitializationStatus());
        }
    }

    public class AdRequest { }

    public class AdSize
    {
        public static readonly AdSize Banner = new AdSize();
    }

    public enum AdPosition { Top }

    public class AdError
    {
        public override string ToString() => "no error";
    }

    public class LoadAdError : AdError { }

    public class AdValue
    {
        public long Value { get; }
        public string CurrencyCode { get; }
    }

    public class ResponseInfo
    {
        public override string ToString() => "blank stand-in ad";
    }

    public class BannerView
    {
        public event Action OnBannerAdLoaded;
        public event Action<LoadAdError> OnBannerAdLoadFailed;
        public event Action<AdValue> OnAdPaid;
        public event Action OnAdImpressionRecorded;
        public event Action OnAdClicked;
        public event Action OnAdFullScreenContentOpened;
        public event Action OnAdFullScreenContentClosed;

        public BannerView(string adUnitId, AdSize adSize, AdPosition position) { }

        public void LoadAd(AdRequest request) => OnBannerAdLoaded?.Invoke();

        public void Destroy() { }

        public ResponseInfo GetResponseInfo() => new ResponseInfo();
    }

    public class InterstitialAd
    {
        public event Action OnAdFullScreenContentOpened;
        public event Action OnAdFullScreenContentClosed;
        public event Action<AdError> OnAdFullScreenContentFailed;

        bool shown;

        /// <summary>
        /// Answers at once with a blank ad and no error, unlike the plugin, which answers after a
        /// network load that may fail.
        /// </summary>
        public static void Load(string adUnitId, AdRequest request, Action<InterstitialAd, LoadAdError> adLoadCallback) =>
            adLoadCallback(new InterstitialAd(), null);

        public bool CanShowAd() => !shown;

        /// <summary>
        /// Opens and closes in one call; the plugin raises closed only when the user dismisses the
        /// ad.
        /// </summary>
        public void Show()
        {
            shown = true;
            OnAdFullScreenContentOpened?.Invoke();
            OnAdFullScreenContentClosed?.Invoke();
        }

        public void Destroy() { }
    }
}
