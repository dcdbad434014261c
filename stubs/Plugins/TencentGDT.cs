// Stand-in for the Tencent GDT (广点通) ad SDK: the rewarded video ad answering through its
// listener one callback a frame, its error type and the project's GDT_Constants.
using UnityEngine;

namespace Tencent.GDT
{
    public static class GDT_Constants
    {
        public const string tagForLog = "GDT";
        public const string rewardVideoPosId = "YOUR_GDT_REWARD_VIDEO_POS_ID";
    }

    public interface IRewardVideoAdListener
    {
        void OnAdLoaded();
        void OnVideoCached();
        void OnAdShown();
        void OnAdExposured();
        void OnRewarded();
        void OnAdClicked();
        void OnVideoCompleted();
        void OnAdClosed();
        void OnError(AdError error);
    }

    public sealed class AdError
    {
        readonly int code;
        readonly string msg;
        public AdError(int code, string msg) { this.code = code; this.msg = msg; }
        public int GetErrorCode() => code;
        public string GetErrorMsg() => msg;
    }

    public sealed class RewardVideoAd
    {
        readonly string posId;
        IRewardVideoAdListener listener;
        bool muted, loaded;

        public RewardVideoAd(string posId) { this.posId = posId; }
        public void SetListener(IRewardVideoAdListener listener) { this.listener = listener; }
        public void SetVideoMuted(bool muted) { this.muted = muted; }
        public string GetECPMLevel() => "";

        public void LoadAd()
        {
            // Loading always succeeds here with no request; OnError is reached only through ShowAD
            // when no ad is loaded.
            AdFrames.Run(() => { loaded = true; listener.OnAdLoaded(); }, listener.OnVideoCached);
        }

        public void ShowAD()
        {
            if (!loaded)
            {
                AdFrames.Run(() => listener.OnError(new AdError(5002, "ad not loaded or already shown")));
                return;
            }
            loaded = false;
            Debug.Log("[ad] reward video " + posId + " shown" + (muted ? " (muted)" : ""));
            AdFrames.Run(listener.OnAdShown, listener.OnAdExposured, listener.OnVideoCompleted, listener.OnRewarded, listener.OnAdClosed);
        }
    }
}
