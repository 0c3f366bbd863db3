using UnityEngine;
using UnityEngine.UI;
using GoogleMobileAds.Api;
using Assets.Scripts;

public class GoogleAdMob_Init : MonoBehaviour
{
    void Start()
    {
        // Initialises the SDK only if the shared flag says it has not been done and ads are
        // switched on.
        if (!CommonData.IsAdMobInit)
        {
            if (GoogleAdMob_Manager.IsGoogleAdMob)
            {
                MobileAds.Initialize((InitializationStatus initStatus) =>
                {
                    // This callback is called once the MobileAds SDK is initialized.
                    CommonData.IsAdMobInit = true;
                });
            }
        }
    }
}
