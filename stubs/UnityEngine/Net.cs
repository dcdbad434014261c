// Stand-in for UnityEngine.Networking (UnityWebRequest), WWW and WWWForm, UnityEngine.SceneManagement,
// UnityEngine.EventSystems and UnityEngine.U2D. Requests are real HTTP, sent to the address that the
// host map setting gives for the host the code names; they complete at once.
using System;
using System.Collections.Generic;
using System.Net;
using System.Text;

namespace UnityEngine
{
    public class WWWForm
    {
        internal readonly List<KeyValuePair<string, string>> m_fields = new List<KeyValuePair<string, string>>();
        public void AddField(string name, string value) => m_fields.Add(new KeyValuePair<string, string>(name, value));
        public void AddField(string name, int value) => AddField(name, value.ToString());
        internal string Encoded() => string.Join("&", m_fields.ConvertAll(f => Uri.EscapeDataString(f.Key) + "=" + Uri.EscapeDataString(f.Value ?? "")));
    }

    public class WWW : CustomYieldInstruction, IDisposable
    {
        public string text { get; } = "";
        public string error { get; }
        public bool isDone => true;
        public override bool keepWaiting => false;
        /// <summary>
        /// The request runs to its end inside this constructor, so isDone is true at once; Unity's
        /// WWW sends in the background and finishes over later frames.
        /// </summary>
        public WWW(string url, WWWForm form = null)
        {
            (text, error) = Http.Send(url, form?.Encoded());
        }
        public void Dispose() { }
    }

    internal static class Http
    {
        public static (string text, string error) Send(string url, string form)
        {
            var to = EngineSettings.MapUrl(url);
            try
            {
                using (var c = new WebClient { Encoding = Encoding.UTF8 })
                {
                    if (form == null) return (c.DownloadString(to), null);
                    c.Headers[HttpRequestHeader.ContentType] = "application/x-www-form-urlencoded";
                    return (c.UploadString(to, form), null);
                }
            }
            catch (WebException e)
            {
                var msg = e.Response is HttpWebResponse r ? "HTTP/1.1 " + (int)r.StatusCode + " " + r.StatusDescription : "Cannot connect to destination host";
                Engine.Print("[http] " + url + " -> " + to + ": " + msg);
                return ("", msg);
            }
        }
    }
}

namespace UnityEngine.Networking
{
    public class DownloadHandler { public string text { get; internal set; } = ""; }
    public class UnityWebRequestAsyncOperation : AsyncOperation { }
    public class UnityWebRequest : IDisposable
    {
        readonly string m_url;
        public DownloadHandler downloadHandler { get; } = new DownloadHandler();
        public string error { get; private set; }
        public bool isNetworkError => error != null && !error.StartsWith("HTTP");
        public bool isHttpError => error != null && error.StartsWith("HTTP");
        UnityWebRequest(string url) { m_url = url; }
        public static UnityWebRequest Get(string url) => new UnityWebRequest(url);
        /// <summary>
        /// Sends synchronously and fills downloadHandler and error before returning; in Unity the
        /// request runs in the background and the operation completes on a later frame.
        /// </summary>
        public UnityWebRequestAsyncOperation SendWebRequest()
        {
            var (text, err) = Http.Send(m_url, null);
            downloadHandler.text = text;
            error = err;
            return new UnityWebRequestAsyncOperation();
        }
        public void Dispose() { }
    }
}

namespace UnityEngine.SceneManagement
{
    public static class SceneManager
    {
        public static void LoadScene(string name) => Engine.LoadScene(name);
    }
}

namespace UnityEngine.EventSystems
{
    public class EventSystem : MonoBehaviour { }
}

namespace UnityEngine.U2D
{
    public class SpriteAtlas : Object { }
}
