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
        AndroidJavaObject intentObject = new AndroidJavaObject("java.lang.String", "market://details?id=com.torrorio.cyjl");
        AndroidJavaObject url = new AndroidJavaObject("android.content.Intent", Intent.GetStatic<AndroidJavaObject>("ACTION_VIEW"), Uri.CallStatic<AndroidJavaObject>("parse", intentObject));
        currentActivity.Call("startActivity", url);
    }
    public void OnKDCYClick() { 
        Global.g_playSound("btn_click");

        AndroidJavaClass jc = new AndroidJavaClass("com.unity3d.player.UnityPlayer");
        AndroidJavaClass Intent = new AndroidJavaClass("android.content.Intent");
        AndroidJavaClass Uri = new AndroidJavaClass("android.net.Uri");
        AndroidJavaObject currentActivity = jc.GetStatic<AndroidJavaObject>("currentActivity");
        AndroidJavaObject intentObject = new AndroidJavaObject("java.lang.String", "market://details?id=com.zenlafen.kdcy");
        AndroidJavaObject url = new AndroidJavaObject("android.content.Intent", Intent.GetStatic<AndroidJavaObject>("ACTION_VIEW"), Uri.CallStatic<AndroidJavaObject>("parse", intentObject));
        currentActivity.Call("startActivity", url);
    }
    public void OnKDSCClick() { 
        Global.g_playSound("btn_click");

        AndroidJavaClass jc = new AndroidJavaClass("com.unity3d.player.UnityPlayer");
        AndroidJavaClass Intent = new AndroidJavaClass("android.content.Intent");
        AndroidJavaClass Uri = new AndroidJavaClass("android.net.Uri");
        AndroidJavaObject currentActivity = jc.GetStatic<AndroidJavaObject>("currentActivity");
        AndroidJavaObject intentObject = new AndroidJavaObject("java.lang.String", "market://details?id=com.zenlafen.scxz");
        AndroidJavaObject url = new AndroidJavaObject("android.content.Intent", Intent.GetStatic<AndroidJavaObject>("ACTION_VIEW"), Uri.CallStatic<AndroidJavaObject>("parse", intentObject));
        currentActivity.Call("startActivity", url);
    }
    public void returnClick() {
        Global.g_playSound("btn_click");
        SceneManager.LoadScene("StartScene");
    }
}
