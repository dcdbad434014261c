/*
 * Loading screen that reads saved user data in Awake, then either asks for consent on the first
 * run or goes straight on. Accepting, or any later run, requests permissions and waits for the
 * server parameters. It then starts the ad SDK, and a second later loads either the splash ad or
 * the start scene. Declining quits.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.SceneManagement;

public class MyLoading : MonoBehaviour
{
    private IEnumerator Start()
    {
        if (UserData.g_bFirstRun)
        {
            yield return new WaitForSeconds(0.5f);
            StartCoroutine(ShowConfirmationDialog());   //显示第一次提示Dlg
        }
        else
        {
            StartCoroutine(Global.g_requestPermission());
            StartCoroutine(showADSAndToGame());         //显示广告，进入游戏
        }
    }

    void Awake()
    {
        UserData.readData();    //读取配置文件
    }

    IEnumerator showADSAndToGame()
    {
        yield return StartCoroutine(ServerPara.g_getParaFromServer());  //从服务器获取配置
        //显示开屏广告  ---之后进入游戏
        GameObject.Find("Canvas/MyADObj").GetComponent<MyAD>().initADSDK();
        // loadSplash reads g_serverPara, so it has to run after the fetch above has finished,
        // which the yield guarantees.
        Invoke("loadSplash", 1.0f);
    }
    IEnumerator ShowConfirmationDialog() //签订隐私协议
    {
        GameObject dialog = Global.g_createPrefabWnd("AlertWin");
        AlertWin dialogC = dialog.GetComponent<AlertWin>();
        // Polls once per frame, and only the dialog's buttons change result, so the loop ends only
        // after the player chooses.
        while(dialogC.result == dialogC.NONE)
        {
            Debug.Log("Builder.ShowConfirmationDialog() - Yielding");
            yield return null;
        }
        if (dialogC.result == dialogC.YES)
        {
            UserData.modifyFirstRunFlag();
            StartCoroutine(Global.g_requestPermission());
            StartCoroutine(showADSAndToGame());
        }
        else if(dialogC.result == dialogC.CANCEL)
        {
            Application.Quit();
        }
        Destroy(dialogC.gameObject);
    }

    private void loadSplash()
    {
        Debug.Log("--- loadSplash");
        if (ServerPara.g_serverPara.splashAds_enable)
        {
            GameObject.Find("Canvas/MyADObj").GetComponent<MyAD>().loadSplashAD();
        }
        else
        {
            SceneManager.LoadScene("StartScene");
        }
    }

    // Update is called once per frame
    void Update()
    {

    }

    /// <summary>
    /// Loads the start scene directly, the same as the branch of loadSplash that runs when splash
    /// ads are disabled.
    /// </summary>
    public void InvokeStartScene()
    {
        SceneManager.LoadScene("StartScene");
    }
}
