/*
 * Wraps one GoogleMobileAds InterstitialAd. LoadAd disposes of any earlier ad and loads a new one,
 * and ShowAd shows it when it can. The status that GameManager reads is static: 1 while the ad
 * shows, 0 once it has closed or could not load or show, and StatusDefault otherwise. Like the
 * banner it is a plain class rather than a component, so GoogleAdMob_Manager creates it.
 */
using GoogleMobileAds.Api;
using UnityEngine;

public class GoogleAdMob_Interstitial
{
    private string _adUnitId = "unused";

    private InterstitialAd _interstitialAd;

    /// <summary>
    /// 広告の状態 1:表示中 0:表示終了 StatusDefault:それ以外
    /// </summary>
    private static int _adStatus = StatusDefault;
    private const int StatusDefault = -1;

    public void LoadAd()
    {
        // Clean up the old ad before loading a new one.
        DestroyAd();

        // create our request used to load the ad.
        var adRequest = new AdRequest();

        // send the request to load the ad.
        Debug.Log("Loading the interstitial ad.");
        InterstitialAd.Load(_adUnitId, adRequest, (InterstitialAd ad, LoadAdError error) =>
        {
            if (error != null || ad == null)
            {
                Debug.LogError("Interstitial ad failed to load an ad with error : " + error);
                _adStatus = 0;
                return;
            }
            Debug.Log("Interstitial ad loaded.");
            _interstitialAd = ad;
            RegisterEventHandlers(ad);
        });
    }

    public void ShowAd()
    {
        if (_interstitialAd != null && _interstitialAd.CanShowAd())
        {
            Debug.Log("Showing interstitial ad.");
            _interstitialAd.Show();
        }
        else
        {
            // 表示できないときは、広告なしで終了扱い
            Debug.LogError("Interstitial ad is not ready yet.");
            _adStatus = 0;
        }
    }

    public void DestroyAd()
    {
        if (_interstitialAd != null)
        {
            Debug.Log("Destroying interstitial ad.");
            _interstitialAd.Destroy();
            _interstitialAd = null;
        }
    }

    private void RegisterEventHandlers(InterstitialAd ad)
    {
        // Raised when an ad opened full screen content.
        ad.OnAdFullScreenContentOpened += () =>
        {
            Debug.Log("Interstitial ad full screen content opened.");
            _adStatus = 1;
        };
        // Raised when the ad closed full screen content.
        ad.OnAdFullScreenContentClosed += () =>
        {
            Debug.Log("Interstitial ad full screen content closed.");
            _adStatus = 0;
        };
        // Raised when the ad failed to open full screen content.
        ad.OnAdFullScreenContentFailed += (AdError error) =>
        {
            Debug.LogError("Interstitial ad failed to open full screen content with error : "
                + error);
            _adStatus = 0;
        };
    }

    /// <summary>
    /// 広告の状態取得
    /// </summary>
    public static int GetAdStatus()
    {
        return _adStatus;
    }

    /// <summary>
    /// 広告の状態を初期値に戻す
    /// </summary>
    public static void SetAdStatusDefault()
    {
        _adStatus = StatusDefault;
    }
}
