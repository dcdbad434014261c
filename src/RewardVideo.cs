/*
 * Loads and shows a rewarded video ad. LoadRewardVideoAd builds a new ad with the nested listener,
 * and the listener's OnAdLoaded sets the shared static isLoaded flag that ShowRewardVideoAd
 * checks. Showing clears the ad, so each view needs a fresh load. When the SDK reports the reward,
 * the listener passes m_rewardName, which the caller sets beforehand, on to Global.
 */
using UnityEngine;
using Tencent.GDT;
using UnityEngine.UI;
using DG.Tweening;

public class RewardVideo : MonoBehaviour
{
    private RewardVideoAd rewardVideoAd = null;
    private bool volumeOn = true;
    /// <summary>
    /// Set by the caller before showing. OnRewarded reads it, and rewardADOverToInvoke matches it
    /// against three names.
    /// </summary>
    public static string m_rewardName = "";

    /**
     * 创建激励视频广告对象，加载视频广告数据。
     */
    private static bool isLoaded = false;
    public void LoadRewardVideoAd()
    {
        ToastPlugin.ToastHelper.ShowToast(GDT_Constants.rewardVideoPosId, false);
        isLoaded = false;

        rewardVideoAd = new RewardVideoAd(GDT_Constants.rewardVideoPosId);
        rewardVideoAd.SetListener(new ExampleRewardVideoADListener());
        // volumeOn stays true within this class, so videos load with sound.
        rewardVideoAd.SetVideoMuted(!volumeOn);
        rewardVideoAd.LoadAd();
    }

    /**
     * 播放激励视频广告。
     */
    public void ShowRewardVideoAd()
    {
        // With no ad object the toast asks the player to load first; with an ad that is still
        // loading it asks them to wait.
        if (rewardVideoAd == null || !isLoaded)
        {
            string msg = "请先加载广告";
            if (rewardVideoAd != null)
            {
                msg = "等待广告加载完成";
            }
            ToastPlugin.ToastHelper.ShowToast(msg, false);
            Debug.unityLogger.Log(GDT_Constants.tagForLog, msg);
        }
        else
        {
            Debug.unityLogger.Log(GDT_Constants.tagForLog, "rewardad ecpmlevel=" + rewardVideoAd.GetECPMLevel());
            rewardVideoAd.ShowAD();
            // Dropping the reference makes the next call report that no ad is loaded until
            // LoadRewardVideoAd runs again.
            rewardVideoAd = null;
        }
    }

    private static void rewardADOverToInvoke()
    {
        // Each name routes to a component on the Canvas object; any other name does nothing.
        if (m_rewardName == "paihang_tip")
        {
            GameObject obj = GameObject.Find("Canvas");
            shuerte_handlePaiHang cmp = obj.GetComponent<shuerte_handlePaiHang>();
            cmp.OnPaiHang();
            
        } else if (m_rewardName == "match_tip")
        {
            GameObject obj = GameObject.Find("Canvas");
            GM_Main cmp = obj.GetComponent<GM_Main>();
            cmp.onlyShowTipDlg();
            
        } else if (m_rewardName == "hrd_tip")
        {
            GameObject obj = GameObject.Find("Canvas");
            hrd_gm cmp = obj.GetComponent<hrd_gm>();
            cmp.onlyShowTipDlg();
        }
    }
    /// <summary>
    /// Most callbacks only toast and log their event name; only OnAdLoaded and OnRewarded change
    /// state or call out.
    /// </summary>
    private sealed class ExampleRewardVideoADListener : IRewardVideoAdListener
    {
        public void OnAdLoaded()
        {
            isLoaded = true;
            string msg = "OnAdLoaded";
            ToastPlugin.ToastHelper.ShowToast(msg, false);
            Debug.unityLogger.Log(GDT_Constants.tagForLog, msg);
        }

        public void OnVideoCached()
        {
            string msg = "OnVideoCached";
            ToastPlugin.ToastHelper.ShowToast(msg, false);
            Debug.unityLogger.Log(GDT_Constants.tagForLog, msg);
        }

        public void OnAdShown()
        {
            string msg = "OnAdShown";
            ToastPlugin.ToastHelper.ShowToast(msg, false);
            Debug.unityLogger.Log(GDT_Constants.tagForLog, msg);
        }

        public void OnAdExposured()
        {
            string msg = "OnAdExposured";
            ToastPlugin.ToastHelper.ShowToast(msg, false);
            Debug.unityLogger.Log(GDT_Constants.tagForLog, msg);
        }

        public void OnRewarded()
        {
            string msg = "OnRewarded";
            ToastPlugin.ToastHelper.ShowToast(msg, false);
            Debug.unityLogger.Log(GDT_Constants.tagForLog, msg);
            Global.g_CSJ_RewardADOverToInvoke(RewardVideo.m_rewardName);
        }

        public void OnAdClicked()
        {
            string msg = "OnAdClicked";
            ToastPlugin.ToastHelper.ShowToast(msg, false);
            Debug.unityLogger.Log(GDT_Constants.tagForLog, msg);
        }

        public void OnVideoCompleted()
        {
            string msg = "OnVideoCompleted";
            ToastPlugin.ToastHelper.ShowToast(msg, false);
            Debug.unityLogger.Log(GDT_Constants.tagForLog, msg);
        }

        public void OnAdClosed()
        {
            string msg = "OnAdClosed";
            ToastPlugin.ToastHelper.ShowToast(msg, false);
            Debug.unityLogger.Log(GDT_Constants.tagForLog, msg);
        }

        public void OnError(AdError error)
        {
            var errorCode = error.GetErrorCode();
            var errorMessage = error.GetErrorMsg();
            // Shows the same network prompt whatever the error code.
            ToastPlugin.ToastHelper.ShowToast2("请确认网络已打开，并再试一次", false);
        }
    }
}
