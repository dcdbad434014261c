/*
 * Holds the ad switches fetched from the server in a static ServerParaStruct, which
 * g_getParaFromServer fills from a JSON file. Run it as a coroutine to completion before reading
 * g_serverPara.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.Networking;
using Newtonsoft.Json;

public class ServerParaStruct
{
    public bool rewardAds_enable;
    public bool splashAds_enable;
    public bool splashAds_enable_vivo;
}
public class ServerPara : MonoBehaviour
{
    public static ServerParaStruct g_serverPara = new ServerParaStruct();

    void Start()
    {
        
    }

    void Update()
    {
        
    }

    public static IEnumerator g_getParaFromServer()
    {
        // Defaults are set first, so a failed request leaves all three switches enabled.
        g_serverPara.rewardAds_enable = true;
        g_serverPara.splashAds_enable = true;
        g_serverPara.splashAds_enable_vivo = true;

        UnityWebRequest webRequest = UnityWebRequest.Get("http://203.0.113.10/app_para/shuerte_para.json");

        yield return webRequest.SendWebRequest();

        if (webRequest.isHttpError || webRequest.isNetworkError)
        {
            Debug.Log(webRequest.error);
        }
        else
        {
            Debug.Log(webRequest.downloadHandler.text);
            // Replaces the whole object, so any field missing from the JSON comes out false.
            g_serverPara = JsonUtility.FromJson<ServerParaStruct>(webRequest.downloadHandler.text);
            
        }
        webRequest.Dispose();
    }
}
