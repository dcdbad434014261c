/*
 * Drives the ad SDK through one static AdNative, which initADSDK creates once and loadIntersitiAD
 * and loadSplashAD use, so initADSDK must run first. A loaded full-screen ad arrives later at
 * IntersitiADListener and waits in a static field. showIntersitiAD plays it and clears the field,
 * so each load allows one show, and the call does nothing when no ad is waiting. Reward ads go
 * through a RewardVideo component on the same object, with the reward name stored in a static
 * field before loading. The splash is shown as soon as it loads, and StartScene is loaded when it
 * is dismissed or fails to load.
 */
using UnityEngine;
using UnityEngine.SceneManagement;
using ByteDance.Union;

//广告模块：穿山甲开屏、插屏（全屏视频），广点通激励视频（RewardVideo）
public class MyAD : MonoBehaviour
{
    private const string splashCodeId = "YOUR_CSJ_SPLASH_CODE_ID";
    private const string intersitiCodeId = "YOUR_CSJ_FULLSCREEN_CODE_ID";

    private static AdNative s_adNative = null;  //穿山甲广告服务
    private static FullScreenVideoAd s_intersitiAD = null; //加载好的插屏

    public void initADSDK()
    {
        if (s_adNative == null)
        {
            s_adNative = SDK.CreateAdNative();
        }
    }

    public void loadIntersitiAD()
    {
        s_adNative.LoadFullScreenVideoAd(new AdSlot(intersitiCodeId), new IntersitiADListener());
    }

    public void showIntersitiAD()
    {
        if (s_intersitiAD != null)
        {
            s_intersitiAD.ShowFullScreenVideoAd();
            s_intersitiAD = null;
        }
    }

    public void loadRewardAD(string rewardName)
    {
        RewardVideo.m_rewardName = rewardName;
        GetComponent<RewardVideo>().LoadRewardVideoAd();
    }

    public void showRewardAD()
    {
        GetComponent<RewardVideo>().ShowRewardVideoAd();
    }

    public void loadSplashAD()
    {
        s_adNative.LoadSplashAd(new AdSlot(splashCodeId), new SplashADListener());
    }

    private sealed class IntersitiADListener : IFullScreenVideoAdListener
    {
        public void OnError(int code, string message)
        {
            Debug.Log("intersitiAD error: " + code + " " + message);
        }

        public void OnFullScreenVideoAdLoad(FullScreenVideoAd ad)
        {
            s_intersitiAD = ad;
        }
    }

    private sealed class SplashADListener : ISplashAdListener, ISplashAdInteractionListener
    {
        public void OnError(int code, string message)
        {
            Debug.Log("splashAD error: " + code + " " + message);
            SceneManager.LoadScene("StartScene");
        }

        public void OnSplashAdLoad(SplashAd ad)
        {
            ad.ShowSplashAd(this);
        }

        public void OnAdDismiss()
        {
            SceneManager.LoadScene("StartScene");
        }
    }
}
