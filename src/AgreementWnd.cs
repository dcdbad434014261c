/*
 * Shows the agreement or privacy page in an embedded web view, with the top panel fitted to the
 * screen and the bottom panel resized by the same offset. Callers create the window prefab and
 * then call one of the show methods; closing plays a click and destroys the whole window.
 */
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.SceneManagement;

public class AgreementWnd : MonoBehaviour
{
    // Start is called before the first frame update
    void Start()
    {
        Global.g_adjustMenuByScreen(gameObject.transform.Find("rect/top_Panel"));

        //TopPanel并未将Height拓展 所以将所其内容（两个按钮）下移一半 增大value避免影响到符号显示
        int deltaHeight = Global.g_getAdjustMenuByScreen();
        // The panel moves by half the offset and grows by the whole offset; with a centred pivot,
        // one edge stays fixed and the other extends.
        gameObject.transform.Find("rect/bottom_Panel").localPosition += new Vector3(0, deltaHeight / 2, 0);
        gameObject.transform.Find("rect/bottom_Panel").gameObject.GetComponent<RectTransform>().sizeDelta += new Vector2(0, deltaHeight);
    }

    // Update is called once per frame
    void Update()
    {
        
    }

    public void onClose()
    {
        Global.g_playSound("btn_click");
        Destroy(this.gameObject);
    }

    public void showAgreementWeb()
    {
        gameObject.transform.Find("rect/UniWebView").GetComponent<UniWebView>().Load("http://www.app-site.example/agreement.html");
        gameObject.transform.Find("rect/UniWebView").GetComponent<UniWebView>().Show();
    }
    public void showPrivacyWeb()
    {
        gameObject.transform.Find("rect/UniWebView").GetComponent<UniWebView>().Load("http://www.app-site.example/privacy_shuerte.html");
        gameObject.transform.Find("rect/UniWebView").GetComponent<UniWebView>().Show();
    }
}
