/*
 * Starts the Mobile Ads SDK when the scene loads, but only while CommonData.IsAdMobInit is false
 * and GoogleAdMob_Manager.IsGoogleAdMob is true; the completion callback sets IsAdMobInit, so the
 * SDK is started once per run.
 */
using GoogleMobileAds.Api;
using UnityEngine;

public class GoogleAdMob_Init : MonoBehaviour
{
    // Start is called before the first frame update
    void Start()
    {
        if (!Assets.Scripts.CommonData.IsAdMobInit && GoogleAdMob_Manager.IsGoogleAdMob)
        {
            MobileAds.Initialize((InitializationStatus initStatus) =>
            {
                // This callback is called once the MobileAds SDK is initialized.
                Assets.Scripts.CommonData.IsAdMobInit = true;
            });
        }
    }
}
