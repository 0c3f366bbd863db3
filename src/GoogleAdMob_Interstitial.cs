/*
 * Loads and shows full-screen interstitial ads and exposes their state to GameManager. The ad
 * object, its open status and its click flag are static, so every instance shares them. The status
 * is -1 until the ad opens (1) and becomes 0 when it closes. GameManager polls it during game over
 * and resets it to -1 with SetAdStatusDefault. Showing an ad also attaches handlers that load the
 * next ad after this one closes or fails to open.
 */
using UnityEngine;
using System;
using GoogleMobileAds.Api;

public class GoogleAdMob_Interstitial
{
    private string _adUnitId = "unused";

    private static InterstitialAd _interstitialAd;

    /// <summary>
    /// -1 by default, 1 while the ad is on screen, 0 once it has closed.
    /// </summary>
    private static int _AdOpenStatus = -1;
    private static bool IsAdClicked = false;

    public void LoadInterstitialAd()
    {
        // Any previous ad is destroyed before a new request is made.
        if (_interstitialAd != null)
        {
            _interstitialAd.Destroy();
            _interstitialAd = null;
        }

        Debug.Log("Loading the interstitial ad.");

        AdRequest adRequest = new AdRequest();

        InterstitialAd.Load(_adUnitId, adRequest,
            (InterstitialAd ad, LoadAdError error) =>
            {
                // On failure the field stays null, so AdLoaded reports false and
                // ShowInterstitialAd only logs.
                if (error != null || ad == null)
                {
                    Debug.LogError("interstitial ad failed to load an ad " +
                                   "with error : " + error);
                    return;
                }

                Debug.Log("Interstitial ad loaded with response : "
                          + ad.GetResponseInfo());

                _interstitialAd = ad;

                RegisterEventHandlers(_interstitialAd);
            });

    }

    public void ShowInterstitialAd()
    {
        if (_interstitialAd != null && _interstitialAd.CanShowAd())
        {
            Debug.Log("Showing interstitial ad.");
            _interstitialAd.Show();
            // Reload handlers are added at show time, so on close both the status handler and this
            // reload run. The reload destroys the closed ad and requests a fresh one.
            RegisterReloadHandler(_interstitialAd);
        }
        else
        {
            Debug.LogError("Interstitial ad is not ready yet.");
        }
    }

    private void RegisterEventHandlers(InterstitialAd interstitialAd)
    {
        interstitialAd.OnAdPaid += (AdValue adValue) =>
        {
            Debug.Log(String.Format("Interstitial ad paid {0} {1}.",
                adValue.Value,
                adValue.CurrencyCode));
        };

        interstitialAd.OnAdImpressionRecorded += () =>
        {
            Debug.Log("Interstitial ad recorded an impression.");
        };

        interstitialAd.OnAdClicked += () =>
        {
            Debug.Log("Interstitial ad was clicked.");
            IsAdClicked = true;
        };

        interstitialAd.OnAdFullScreenContentOpened += () =>
        {
            Debug.Log("Interstitial ad full screen content opened.");
            _AdOpenStatus = 1;
        };

        interstitialAd.OnAdFullScreenContentClosed += () =>
        {
            Debug.Log("Interstitial ad full screen content closed.");
            _AdOpenStatus = 0;
        };

        interstitialAd.OnAdFullScreenContentFailed += (AdError error) =>
        {
            Debug.LogError("Interstitial ad failed to open full screen content " +
                           "with error : " + error);
        };
    }

    private void RegisterReloadHandler(InterstitialAd interstitialAd)
    {
        interstitialAd.OnAdFullScreenContentClosed += () =>
        {
            Debug.Log("Interstitial Ad full screen content closed.");

            LoadInterstitialAd();
        };
        interstitialAd.OnAdFullScreenContentFailed += (AdError error) =>
        {
            Debug.LogError("Interstitial ad failed to open full screen content " +
                         "with error : " + error);

            LoadInterstitialAd();
        };
    }
    /// <summary>
    /// Reports only that an ad object is held, not whether CanShowAd would allow showing it.
    /// </summary>
    internal bool AdLoaded()
    {
        if (_interstitialAd == null)
        {
            return false;
        }

        return true;
    }

    internal bool AdClicked()
    {
        return IsAdClicked;
    }

    internal static int GetAdStatus()
    {
        return _AdOpenStatus;
    }

    internal static void SetAdStatusDefault()
    {
        _AdOpenStatus = -1;
    }
}
