// Stand-in for the Umeng (友盟) analytics SDK: keeps and prints the app key and channel it starts with.
using UnityEngine;

namespace Umeng
{
    public static class Analytics
    {
        public static string appKey, channelId;

        public static void StartWithAppKeyAndChannelId(string appKey, string channelId)
        {
            Analytics.appKey = appKey;
            Analytics.channelId = channelId;
            Debug.Log("[umeng] analytics started, channel " + channelId);
        }
    }
}
