/*
 * Start-screen controller. On the first entry of a run it loads user data, creates a persistent
 * audio manager, starts the start music and initialises analytics. It then sets Global.g_bRunning,
 * so later returns to this scene only resume the music. Every entry replays the title and button
 * intro tweens, resets the ad counter and initialises the ad SDK. Button handlers play a click
 * sound and either load level-select scenes, open prefab windows, or call Android activities
 * through the Java bridge.
 */
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;
using UnityEngine.U2D;
using DG.Tweening;

public class StartScene : MonoBehaviour
{    
    void Awake()
    {        
        // Awake runs before Start, so the data is read before the flag below becomes true.
        if (!Global.g_bRunning)
        {
            UserData.readData();
        }
        Debug.Log("Awake");
    }

    // Use this for initialization
    void Start()
    {
        
        if (!Global.g_bRunning)
        {
            if (Global.g_audioManager == null)
            {
                Global.g_audioManager = Instantiate(Resources.Load("prefabs/MyAudioManager")) as GameObject;
                // DontDestroyOnLoad keeps the audio manager alive across scene loads, and the null
                // check stops a second one from being created.
                DontDestroyOnLoad(Global.g_audioManager);
            }

            Global.g_playBGMusic("start", 1.0f);

            //友盟统计SDK初始化
            Umeng.Analytics.StartWithAppKeyAndChannelId("YOUR_UMENG_APP_KEY", "huawei");            
        }
        else
        {
            Global.g_resumeBGMusic();
        }

        Global.g_bRunning = true;
        // Reset on every entry to this scene, not only the first.
        Global.g_adShowCounter = 0;

        GameObject titleObj = GameObject.Find("Canvas/BG/titleImg").gameObject;
        Vector3 oriPos = titleObj.transform.localPosition;
        // The title starts 1000 units above its place and slides back over 0.5 s.
        Vector3 afterPos = oriPos + new Vector3(0, 1000, 0);

        titleObj.transform.localPosition = afterPos;

        titleObj.transform.DOLocalMove(oriPos, 0.5f);
        // After a 1 s delay, once the slide has ended, it bobs between y and y + 40 forever. From
        // y 200 it rises to 240 and returns, a 2 s cycle.
        titleObj.transform.DOLocalMoveY(oriPos.y + 40, 1.0f).SetLoops(-1, LoopType.Yoyo).SetEase(Ease.Linear).SetDelay(1.0f);

        GameObject btnPanelObj = GameObject.Find("Canvas/BG/btnPanel").gameObject;
        oriPos = btnPanelObj.transform.localPosition;
        afterPos = oriPos + new Vector3(800, 0, 0);

        btnPanelObj.transform.localPosition = afterPos;

        // The panel enters from 800 units to the right, starting 0.3 s in.
        btnPanelObj.transform.DOLocalMove(oriPos, 0.5f).SetEase(Ease.InFlash).SetDelay(0.3f);

        //广告平台
        GameObject myADObj = GameObject.Find("Canvas/MyADObj");
        MyAD myAD = myADObj.GetComponent<MyAD>();
        // Runs on every entry, not only the first.
        myAD.initADSDK();
    }

    public void onShuerteClick()
    {
        Global.g_playSound("btn_click"); ;
        SceneManager.LoadScene("selectLevel_shuerte");
    }
    public void duizhanClick()
    {
        Global.g_playSound("btn_click"); ;
        Global.g_schulteGameMode = Schulte_GameMode.SCHULTE_GAME_DUIZHAN;
        SceneManager.LoadScene("gm_duizhan");
    }

    void Update()
    {
        // Unity reports the Android back key as Escape. Each press opens another confirm box.
        if (Input.GetKeyDown(KeyCode.Escape))
        {
            CommonUI.showMessageBoxYesOrNo("确定退出应用？", quitApp, cancelQuit);
        }
    }

    private void cancelQuit()
    {

    }

    public void showAgreement()
    {
        GameObject obj = Global.g_createPrefabWnd("AgreementWnd");
        AgreementWnd wnd = obj.GetComponent<AgreementWnd>();
        wnd.showAgreementWeb();
    }

    public void showPrivacy()
    {
        GameObject obj = Global.g_createPrefabWnd("PrivacyWnd");
        AgreementWnd wnd = obj.GetComponent<AgreementWnd>();
        // The privacy window uses the same AgreementWnd component but calls its privacy method.
        wnd.showPrivacyWeb();
    }

    public void showAlertWin()
    {
        Global.g_createPrefabWnd("AlertWin");
    }

    public void closeAgreement()
    {
        GameObject agreementObj = GameObject.Find("Canvas/Agreement");
        Vector3 hidePos = new Vector3(0, 2500, 0);
        // The panel is only moved up to y 2500, not deactivated or destroyed.
        agreementObj.transform.DOLocalMove(hidePos, 0.4f);
    }

    public void quitApp()
    {
        AndroidJavaClass jc = new AndroidJavaClass("com.unity3d.player.UnityPlayer");
        AndroidJavaObject jo = jc.GetStatic<AndroidJavaObject>("currentActivity");
        // moveTaskToBack sends the activity to the background instead of ending the process.
        jo.Call<bool>("moveTaskToBack", true);
    }

    public void showStatsDlg()
    {
        GameObject statsObj = Global.g_createPrefabWnd("Stats_DLG");
        Global.g_playSound("btn_click"); ;
        shuerte_StatsDLG dlg = statsObj.GetComponent<shuerte_StatsDLG>();
        dlg.show();
    }

    public void OnMarket()
    {        
        Global.g_marketClick();
    }

    public void OnSendMe()
    {
        Global.g_createPrefabWnd("prefabs/SendMe_DLG", "SendMe_DLG");
    }

    public void OnStartJiYi()
    {
        Global.g_playSound("btn_click"); ;
        SceneManager.LoadScene("selectLevel_jiyi");
    }

    public void OnStartZYL()
    {
        Global.g_playSound("btn_click"); ;
        SceneManager.LoadScene("selectLevel_zyl");
    }

    public void OnStartLuoji()
    {
        Global.g_playSound("btn_click"); ;
        SceneManager.LoadScene("selectLevel_luoji");
    }

    public void OnStartYuYan()
    {
        Global.g_playSound("btn_click"); ;
        SceneManager.LoadScene("selectLevel_yuyan");
    }

    public void OnStartSC()
    {
        Global.g_playSound("btn_click"); ;
        AndroidJavaClass UnityPlayer = new AndroidJavaClass("com.unity3d.player.UnityPlayer");
        AndroidJavaClass Intent = new AndroidJavaClass("android.content.Intent");
        AndroidJavaClass Uri = new AndroidJavaClass("android.net.Uri");

        AndroidJavaObject currentActivity = UnityPlayer.GetStatic<AndroidJavaObject>("currentActivity");
        AndroidJavaObject uriJava = new AndroidJavaObject("java.lang.String", "market://details?id=" + "com.zenlafen.scxz");//应用市场包名  
        // Builds an ACTION_VIEW intent for a market: URI, so the store app opens that package's
        // page.
        AndroidJavaObject intentObject = new AndroidJavaObject("android.content.Intent", new object[] { Intent.GetStatic<AndroidJavaObject>("ACTION_VIEW"), Uri.CallStatic<AndroidJavaObject>("parse", uriJava) });
        currentActivity.Call("startActivity", intentObject);
    }

    public void OnTestClick()
    {
        
    }

    public void OnShowMineWnd()
    {
        Global.g_createPrefabWnd("mineWindow");
        Global.g_playSound("btn_click"); ;
    }

    public void OnShowAboutWnd()
    {
        Global.g_createPrefabWnd("AboutWnd");
        Global.g_playSound("btn_click"); ;
    }

    public void OnShowMoreWnd()
    {
        Global.g_createPrefabWnd("moreDLG");
        Global.g_playSound("btn_click"); ;
    }


}
