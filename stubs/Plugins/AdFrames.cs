// Helper of the ad SDK stand-ins (ByteDance.Union, Tencent.GDT): runs their answers one a frame,
// as the SDKs answer asynchronously, on an object of their own that survives scene loads.
using System;
using System.Collections;
using UnityEngine;

internal class AdFrames : MonoBehaviour
{
    static AdFrames s_runner;

    internal static void Run(params Action[] steps)
    {
        if (s_runner == null)
        {
            s_runner = new GameObject("AdSDK").AddComponent<AdFrames>();
            DontDestroyOnLoad(s_runner.gameObject);
        }
        s_runner.StartCoroutine(s_runner.Steps(steps));
    }

    IEnumerator Steps(Action[] steps)
    {
        foreach (var step in steps)
        {
            yield return null;
            step();
        }
    }
}
