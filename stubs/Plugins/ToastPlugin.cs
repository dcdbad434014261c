// Stand-in for ToastPlugin, the native Android toast plugin: prints the toast it shows.
using UnityEngine;

namespace ToastPlugin
{
    public static class ToastHelper
    {
        public static void ShowToast(string text, bool isLong) => Debug.Log("[toast] " + text);
        public static void ShowToast2(string text, bool isLong) => Debug.Log("[toast] " + text);
    }
}
