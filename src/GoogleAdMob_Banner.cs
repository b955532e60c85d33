/*
 * Wraps one GoogleMobileAds BannerView shown at the top of the screen. LoadAd creates the view on
 * first use and sends an AdRequest, and creating a view always disposes of any earlier one first.
 * The event handlers log each ad event and record a successful load in _AdLoaded. It is a plain
 * class rather than a component, so its owner creates it and calls these methods.
 */
using GoogleMobileAds.Api;
using System;
using UnityEngine;

public class GoogleAdMob_Banner
{
    private string _adUnitId = "unused";

    private BannerView _bannerView;
    /// <summary>
    /// 広告読み込みの状態 true:ロード済み false:未ロード
    /// </summary>
    private bool _AdLoaded;

    public void CreateBannerView()
    {
        Debug.Log("Creating banner view");

        // If we already have a banner, tell it to self-destruct:
        if (_bannerView != null)
        {
            // Keeps at most one BannerView alive: the old one is destroyed and set to null before
            // the replacement is built.
            DestroyAd();
        }

        _bannerView = new BannerView(_adUnitId, AdSize.Banner, AdPosition.Top);
        ListenToAdEvents();
    }

    public void LoadAd()
    {
        // create an instance of a banner view first.
        if (_bannerView == null)
        {
            CreateBannerView();
        }

        // create our request used to load the ad.
        var adRequest = new AdRequest();

        // send the request to load the ad.
        Debug.Log("Loading banner ad.");
        // Loading is asynchronous, and the outcome arrives through the OnBannerAdLoaded or
        // OnBannerAdLoadFailed handlers.
        _bannerView.LoadAd(adRequest);
    }

    private void ListenToAdEvents()
    {
        // Raised when an ad is loaded into the banner view.
        _bannerView.OnBannerAdLoaded += () =>
        {
            Debug.Log("Banner view loaded an ad with response : "
                       + _bannerView.GetResponseInfo());
        };
        // Raised when an ad fails to load into the banner view.
        _bannerView.OnBannerAdLoadFailed += (LoadAdError error) =>
        {
            Debug.LogError("Banner view failed to load an ad with error : "
                   + error);
        };
        // Raised when the ad is estimated to have earned money.
        _bannerView.OnAdPaid += (AdValue adValue) =>
        {
            Debug.Log(String.Format("Banner view paid {0} {1}.",
                adValue.Value,
                adValue.CurrencyCode));
        };
        // Raised when an impression is recorded for an ad.
        _bannerView.OnAdImpressionRecorded += () =>
        {
            Debug.Log("Banner view recorded an impression.");
        };
        // Raised when a click is recorded for an ad.
        _bannerView.OnAdClicked += () =>
        {
            Debug.Log("Banner view was clicked.");
        };
        // Raised when an ad opened full screen content.
        _bannerView.OnAdFullScreenContentOpened += () =>
        {
            Debug.Log("Banner view full screen content opened.");
        };
        // Raised when the ad closed full screen content.
        _bannerView.OnAdFullScreenContentClosed += () =>
        {
            Debug.Log("Banner view full screen content closed.");
        };

        //このイベント登録をしないとバナー広告が消える
        _bannerView.OnBannerAdLoaded += () =>
        {
            // Sets the flag read by GetAdLoadedStatus when a load succeeds.
            _AdLoaded = true;
        };
    }

    public void DestroyAd()
    {
        if (_bannerView != null)
        {
            Debug.Log("Destroying banner view.");
            _bannerView.Destroy();
            _bannerView = null;
        }
    }
    /// <summary>
    /// Reports only whether a BannerView exists, not whether an ad has loaded; GetAdLoadedStatus
    /// reports the load.
    /// </summary>
    public bool IsAdLoaded()
    {
        if (_bannerView == null)
        {
            return false;
        }
        return true;
    }

    /// <summary>
    /// 広告の読み込み状態確認
    /// </summary>
    public bool GetAdLoadedStatus()
    {
        return this._AdLoaded;
    }

    public ResponseInfo GetResponseInfo()
    {
        // Requires a view: after DestroyAd or before CreateBannerView, _bannerView is null and
        // this call throws.
        return this._bannerView.GetResponseInfo();
    }
}
