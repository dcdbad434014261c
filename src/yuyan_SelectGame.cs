/*
 * Menu scene whose three buttons each open a store details page on Android through an ACTION_VIEW
 * intent, and whose return button goes back to the start scene.
 */
using UnityEngine;
using UnityEngine.SceneManagement;

public class yuyan_SelectGame : MonoBehaviour
{
    // Use this for initialization
    void Start()
    {

    }

    // Update is called once per frame
    void Update()
    {

    }

    public void OnCyjlBtn() {
        Global.g_playSound("btn_click");

        AndroidJavaClass jc = new AndroidJavaClass("com.unity3d.player.UnityPlayer");
        AndroidJavaClass Intent = new AndroidJavaClass("android.content.Intent");
        AndroidJavaClass Uri = new AndroidJavaClass("android.net.Uri");
        AndroidJavaObject currentActivity = jc.GetStatic<AndroidJavaObject>("currentActivity");
        AndroidJavaObject uriJava = new AndroidJavaObject("java.lang.String", "market://details?id=com.torrorio.cyjl");
        AndroidJavaObject intentObject = new AndroidJavaObject("android.content.Intent", Intent.GetStatic<AndroidJavaObject>("ACTION_VIEW"), Uri.CallStatic<AndroidJavaObject>("parse", uriJava));
        currentActivity.Call("startActivity", intentObject);
    }
    /// <summary>
    /// Same intent sequence as OnCyjlBtn, with a different store id.
    /// </summary>
    public void OnKDCYClick() { 
        Global.g_playSound("btn_click");

        AndroidJavaClass jc = new AndroidJavaClass("com.unity3d.player.UnityPlayer");
        AndroidJavaClass Intent = new AndroidJavaClass("android.content.Intent");
        AndroidJavaClass Uri = new AndroidJavaClass("android.net.Uri");
        AndroidJavaObject currentActivity = jc.GetStatic<AndroidJavaObject>("currentActivity");
        AndroidJavaObject uriJava = new AndroidJavaObject("java.lang.String", "market://details?id=com.zenlafen.kdcy");
        AndroidJavaObject intentObject = new AndroidJavaObject("android.content.Intent", Intent.GetStatic<AndroidJavaObject>("ACTION_VIEW"), Uri.CallStatic<AndroidJavaObject>("parse", uriJava));
        currentActivity.Call("startActivity", intentObject);
    }
    /// <summary>
    /// Same intent sequence as OnCyjlBtn, with a different store id.
    /// </summary>
    public void OnKDSCClick() { 
        Global.g_playSound("btn_click");

        AndroidJavaClass jc = new AndroidJavaClass("com.unity3d.player.UnityPlayer");
        AndroidJavaClass Intent = new AndroidJavaClass("android.content.Intent");
        AndroidJavaClass Uri = new AndroidJavaClass("android.net.Uri");
        AndroidJavaObject currentActivity = jc.GetStatic<AndroidJavaObject>("currentActivity");
        AndroidJavaObject uriJava = new AndroidJavaObject("java.lang.String", "market://details?id=com.zenlafen.scxz");
        AndroidJavaObject intentObject = new AndroidJavaObject("android.content.Intent", Intent.GetStatic<AndroidJavaObject>("ACTION_VIEW"), Uri.CallStatic<AndroidJavaObject>("parse", uriJava));
        currentActivity.Call("startActivity", intentObject);
    }
    /// <summary>
    /// Returns to StartScene.
    /// </summary>
    public void returnClick() {
        Global.g_playSound("btn_click");
        SceneManager.LoadScene("StartScene");
    }
}
