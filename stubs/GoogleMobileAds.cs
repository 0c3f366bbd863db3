// Plain stand-in for the Google Mobile Ads plug-in: no network and no ad is shown. The SDK is ready
// at once, and every banner or interstitial request is answered at once with a loaded ad.
using System;

namespace GoogleMobileAds.Api
{
    public class InitializationStatus
    {
    }

    public static class MobileAds
    {
        public static void Initialize(Action<InitializationStatus> initCompleteAction) => initCompleteAction(new InitializationStatus());
    }

    public class AdRequest
    {
    }

    public class AdSize
    {
        public static readonly AdSize Banner = new AdSize();
    }

    public enum AdPosition
    {
        Top
    }

    public class ResponseInfo
    {
    }

    public class AdValue
    {
        public long Value;
        public string CurrencyCode;
    }

    public class AdError
    {
    }

    public class LoadAdError : AdError
    {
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

        public BannerView(string adUnitId, AdSize adSize, AdPosition position)
        {
        }

        public void LoadAd(AdRequest request) => OnBannerAdLoaded?.Invoke();

        public void Destroy()
        {
        }

        public ResponseInfo GetResponseInfo() => new ResponseInfo();
    }

    public class InterstitialAd
    {
        public event Action<AdValue> OnAdPaid;
        public event Action OnAdImpressionRecorded;
        public event Action OnAdClicked;
        public event Action OnAdFullScreenContentOpened;
        public event Action OnAdFullScreenContentClosed;
        public event Action<AdError> OnAdFullScreenContentFailed;

        public static void Load(string adUnitId, AdRequest request, Action<InterstitialAd, LoadAdError> adLoadCallback) =>
            adLoadCallback(new InterstitialAd(), null);

        public bool CanShowAd() => true;

        /// <summary>
        /// Opened and then Closed fire at once inside this call, with no impression, click or paid
        /// event; in the real SDK Closed comes only when the user dismisses the ad.
        /// </summary>
        public void Show()
        {
            OnAdFullScreenContentOpened?.Invoke();
            OnAdFullScreenContentClosed?.Invoke();
        }

        public void Destroy()
        {
        }

        public ResponseInfo GetResponseInfo() => new ResponseInfo();
    }
}
