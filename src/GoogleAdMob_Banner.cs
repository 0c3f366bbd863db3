/*
 * Wraps one mobile-ads banner view shown at the top of the screen. LoadAd creates the view on
 * first use and requests an ad. The event handlers log activity and record a successful load, and
 * DestroyAd releases the view.
 */
using System;
using UnityEngine;
using GoogleMobileAds.Api;

public class GoogleAdMob_Banner
{
    private string _adUnitId = "unused";
    private BannerView _bannerView;

    private bool _AdLoaded;

    public void CreateBannerView()
    {
        Debug.Log("Creating banner view");

        // The old view is disposed before a new one is created, so only one banner exists at a
        // time.
        if (_bannerView != null)
        {
            DestroyAd();
        }

        _bannerView = new BannerView(_adUnitId, AdSize.Banner, AdPosition.Top);
        ListenToAdEvents();
    }

    public void LoadAd()
    {
        if (_bannerView == null)
        {
            CreateBannerView();
        }

        var adRequest = new AdRequest();

        Debug.Log("Loading banner ad.");

        _bannerView.LoadAd(adRequest);
    }

    private void ListenToAdEvents()
    {
        _bannerView.OnBannerAdLoaded += () =>
        {
            Debug.Log("Banner view loaded an ad with response : "
            + _bannerView.GetResponseInfo());
        };

        _bannerView.OnBannerAdLoadFailed += (LoadAdError error) =>
        {
            Debug.LogError("Banner view failed to load an ad with error : "
                + error);
        };

        _bannerView.OnAdPaid += (AdValue adValue) =>
        {
            Debug.Log(String.Format("Banner view paid {0} {1}.",
                adValue.Value,
                adValue.CurrencyCode));
        };

        _bannerView.OnAdImpressionRecorded += () =>
        {
            Debug.Log("Banner view recorded an impression.");
        };

        _bannerView.OnAdClicked += () =>
        {
            Debug.Log("Banner view was clicked.");
        };

        _bannerView.OnAdFullScreenContentOpened += () =>
        {
            Debug.Log("Banner view full screen content opened.");
        };

        _bannerView.OnAdFullScreenContentClosed += () =>
        {
            Debug.Log("Banner view full screen content closed.");
        };

        // A second subscription to the loaded event, used only to set the flag that
        // GetAdLoadedStatus returns.
        _bannerView.OnBannerAdLoaded += () =>
        {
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
    /// Returns true whenever a view object exists, whether or not an ad has loaded into it.
    /// GetAdLoadedStatus reports the load event instead.
    /// </summary>
    public bool IsAdLoaded()
    {
        if (_bannerView == null)
        {
            return false;
        }

        return true;
    }

    public bool GetAdLoadedStatus() => _AdLoaded;

    /// <summary>
    /// Reads from the current view, so call it only after CreateBannerView or LoadAd.
    /// </summary>
    public ResponseInfo GetResponseInfo() => _bannerView.GetResponseInfo();
}
