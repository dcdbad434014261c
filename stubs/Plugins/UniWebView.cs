// Stand-in for the UniWebView plugin (an in-app web view component): keeps the loaded URL and
// prints it when shown.
using UnityEngine;

public class UniWebView : MonoBehaviour
{
    public string url = "";

    public void Load(string url) { this.url = url; }

    public void Show()
    {
        Debug.Log("[webview] " + url);
    }
}
