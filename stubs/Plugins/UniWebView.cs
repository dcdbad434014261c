// Stand-in for the UniWebView plugin (an in-app web view component): keeps the loaded URL and
// prints it when shown.
using UnityEngine;

public class UniWebView : MonoBehaviour
{
    public string url = "";
    public bool shown;

    public void Load(string url) { this.url = url; }

    public void Show()
    {
        shown = true;
        Debug.Log("[webview] " + url);
    }
}
