// Stand-in for the Umeng (友盟) analytics SDK: prints the channel it starts with.
using UnityEngine;

namespace Umeng
{
    public static class Analytics
    {
        public static void StartWithAppKeyAndChannelId(string appKey, string channelId)
        {
            Debug.Log("[umeng] analytics started, channel " + channelId);
        }
    }
}
