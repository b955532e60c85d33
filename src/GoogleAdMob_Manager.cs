/*
 * Owns the ads. The static flags switch ads and interstitials on and off, and IsInters asks for
 * the interstitial, which GameOver sets one second after the last ball is lost. The banner and the
 * interstitial outlive scene loads, as the plugin's views do, so one of each is kept for the run
 * and reloaded when a scene starts.
 */
using UnityEngine;

public class GoogleAdMob_Manager : MonoBehaviour
{
    /// <summary>
    /// 広告を表示するか true:表示する
    /// </summary>
    public static bool IsGoogleAdMob = true;
    /// <summary>
    /// インタースティシャル広告を表示するか true:表示する
    /// </summary>
    public static bool IsInterstitialAd = true;
    /// <summary>
    /// インタースティシャル広告の表示要求 true:表示要求あり
    /// </summary>
    public static bool IsInters = false;

    private static GoogleAdMob_Banner banner;
    private static GoogleAdMob_Interstitial interstitial;

    // Start is called before the first frame update
    void Start()
    {
        if (!IsGoogleAdMob)
        {
            return;
        }
        // LoadAd creates the banner view only when there is none, so one view is kept.
        if (banner == null)
        {
            banner = new GoogleAdMob_Banner();
        }
        banner.LoadAd();

        if (IsInterstitialAd)
        {
            if (interstitial == null)
            {
                interstitial = new GoogleAdMob_Interstitial();
            }
            interstitial.LoadAd();
        }
    }

    // Update is called once per frame
    void Update()
    {
        // インタースティシャル広告の表示
        if (IsInters)
        {
            IsInters = false;
            interstitial.ShowAd();
        }
    }
}
