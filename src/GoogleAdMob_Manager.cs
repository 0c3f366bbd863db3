/*
 * Drives AdMob banner and interstitial ads from a scene object. Start creates and loads a banner
 * only in the scene named StartScene, and loads an interstitial when that option is enabled.
 * Update then writes the banner's load status to a TMP text while the status panel flag is on.
 * Static flags gate all ad work, and Start skips everything once the shared initialization flag is
 * true. The interstitial path shows an ad only when it is loaded and IsInters is set.
 */
using UnityEngine;
using TMPro;
using UnityEngine.SceneManagement;


using Assets.Scripts;

public class GoogleAdMob_Manager : MonoBehaviour
{

    /// <summary>
    /// This is get-only and set to true, so the StartScene banner can only be switched off by
    /// editing this initializer.
    /// </summary>
    private bool IsBannerAd_Start { get; } = true;

    /// <summary>
    /// This stays null outside StartScene, or when initialization was already done, and that keeps
    /// Update's status display off.
    /// </summary>
    private GoogleAdMob_Banner admobBan = null;

    internal static bool IsGoogleAdMob = true; //Google Admobの有効の判定
    private bool IsBannerAd_Play { get; } //バナーを使用しているかの判定

    /// <summary>
    /// This is get-only and initialized to false, so every interstitial branch below depends on
    /// this initializer.
    /// </summary>
    internal static bool IsInterstitialAd { get; } = false; //ゲーム終了時の動画広告表示の有無
    /// <summary>
    /// This is cleared just before an interstitial is shown, so each true value permits one show.
    /// </summary>
    internal static bool IsInters = false; //インタースティシャル広告を表示するかどうかを判定するドメイン

    private GoogleAdMob_Interstitial admobIntst = null;//インタースティシャル　GoogleAdMob

    /// <summary>
    /// 情報表示用のテキスト
    /// </summary>
    public TMP_Text txtInfo;


    /// <summary>
    /// 広告確認用+リロード
    /// </summary>
    private void Start()
    {

        // The text is cleared before the early return, so stale text is not shown even when ads
        // are skipped.
        txtInfo.text = string.Empty;

        if (CommonData.IsAdMobInit)
        {
            return;
        }


        // 現在のSceneを取得する
        Scene scene = SceneManager.GetActiveScene();

        // Admob管理プラグイン「GoogleMobileAdsPlugin」　バナー広告表示　シーン名　スタート画面
        if (IsGoogleAdMob)
        {

            // The scene name must match exactly, so renaming the scene stops the banner from
            // loading.
            if (scene.name == "StartScene" && IsBannerAd_Start)
            {

                admobBan = new GoogleAdMob_Banner();
                // Checking first avoids sending a second load request for a banner that is already
                // loaded.
                bool loaded = admobBan.IsAdLoaded();
                if (!loaded)
                {
                    admobBan.LoadAd();
                }
            }


            // インタースティシャル広告の利用可能か判定
            if (IsInterstitialAd)
            {

                admobIntst = new GoogleAdMob_Interstitial();
                bool loaded_int = admobIntst.AdLoaded();
                if (!loaded_int)
                {
                    admobIntst.LoadInterstitialAd();
                }
            }

        }


    }


    /// <summary>
    /// AdMob状態表示　バナー
    /// </summary>
    private void Update()
    {

        if (IsGoogleAdMob)
        {
            // The null check is needed because the banner object exists only when Start created it
            // in StartScene.
            if (ButtonManager.IsStatusOpen && admobBan != null)
            {
                bool Loaded = admobBan.IsAdLoaded();
                // This produces text such as "BnAdLoaded:False  AdLoadedStatus:" followed by the
                // status value's text.
                txtInfo.text = "BnAdLoaded:" + Loaded.ToString() + "  " +
                           "AdLoadedStatus:" + admobBan.GetAdLoadedStatus().ToString();
            }
        }


    }



    /// <summary>
    /// AdMob管理プラグイン「GoogleMobileAdsPlugin」　インタースティシャル、動画広告
    /// </summary>
    private void AdMobShow_Interstitial()
    {

        if (IsGoogleAdMob)
        {
            if (IsInterstitialAd)
            {
                admobIntst.AdLoaded();
            }
        }

                                           //インタースティシャル広告を表示する条件　1　インタースティシャル広告が有効　2　変数"IsInters"がTrue
        if (IsGoogleAdMob && IsInterstitialAd && IsInters)
        {
            
            // When the ad is not loaded, a load is started and IsInters stays true, so a later
            // call can show it.
            if (admobIntst.AdLoaded())
            {
                IsInters = false;
                admobIntst.ShowInterstitialAd();
            }
            else
            {
                admobIntst.LoadInterstitialAd();
            }
        }
        
    }


}
