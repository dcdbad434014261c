// Stand-in for the ByteDance Union (Pangle, 穿山甲) ad SDK: the ad service, full-screen video
// (interstitial) and splash ads. Loads succeed and the ads print what they show.
using UnityEngine;

namespace ByteDance.Union
{
    public static class SDK
    {
        public static AdNative CreateAdNative()
        {
            Debug.Log("[ad] ByteDance Union SDK started");
            return new AdNative();
        }
    }

    public sealed class AdSlot
    {
        public readonly string CodeId;
        public AdSlot(string codeId) { CodeId = codeId; }
    }

    public interface IFullScreenVideoAdListener
    {
        void OnError(int code, string message);
        void OnFullScreenVideoAdLoad(FullScreenVideoAd ad);
    }

    public interface ISplashAdListener
    {
        void OnError(int code, string message);
        void OnSplashAdLoad(SplashAd ad);
    }

    public interface ISplashAdInteractionListener
    {
        void OnAdDismiss();
    }

    public sealed class AdNative
    {
        internal AdNative() { }

        public void LoadFullScreenVideoAd(AdSlot slot, IFullScreenVideoAdListener listener)
        {
            // In this stub every load succeeds without any request, so OnError is never called,
            // unlike the SDK, whose loads can fail.
            AdFrames.Run(() => listener.OnFullScreenVideoAdLoad(new FullScreenVideoAd(slot.CodeId)));
        }

        public void LoadSplashAd(AdSlot slot, ISplashAdListener listener)
        {
            AdFrames.Run(() => listener.OnSplashAdLoad(new SplashAd(slot.CodeId)));
        }
    }

    public sealed class FullScreenVideoAd
    {
        readonly string codeId;
        bool shown;
        internal FullScreenVideoAd(string codeId) { this.codeId = codeId; }

        public void ShowFullScreenVideoAd()
        {
            if (shown) return;
            shown = true;
            Debug.Log("[ad] full-screen video " + codeId + " shown");
        }
    }

    public sealed class SplashAd
    {
        readonly string codeId;
        internal SplashAd(string codeId) { this.codeId = codeId; }

        public void ShowSplashAd(ISplashAdInteractionListener listener)
        {
            Debug.Log("[ad] splash " + codeId + " shown");
            AdFrames.Run(listener.OnAdDismiss);
        }
    }
}
