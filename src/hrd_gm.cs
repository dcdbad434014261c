/*
 * Drives the sliding-block puzzle scene. Start picks the puzzle by mode: a fixed entry of
 * Global.g_timuList in pass mode, or a generated one in quick mode. It hands that puzzle to the
 * hrd_blockPanel on m_panelObj through onRestartInternal, which also resets the move counter and
 * restarts the one-second clock in OnTime. Hints either cost coins in showTipDlg, which then opens
 * the TIP_DLG dialog to replay the answer, or are offered through a rewarded ad in showFreeTipDlg.
 * Several handlers return early while Global.g_enableInput is false.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using DG.Tweening;
using UnityEngine.UI;
using UnityEngine.SceneManagement;
using System.Runtime.InteropServices;
using System.IO;
using System.Text;
using ByteDance.Union;
using DG.Tweening.Core;
using DG.Tweening.Plugins;

public class hrd_gm : MonoBehaviour
{
    private AdNative adNative;  //穿山甲广告服务
    private FullScreenVideoAd fullScreenVideoAd; //全屏视频对象

    public GameObject m_panelObj;
    /// <summary>
    /// Puzzle for pass mode; hrd_tipDlg reads this field and m_timuItemQuickMode to replay the
    /// answer.
    /// </summary>
    public TIMU_ITEM m_timuItemPassMode;
    public TIMU_ITEM m_timuItemQuickMode; //这一局的物体数据

    int m_userActionNum; //操作次数
    public int m_timer; //计时
    // Start is called before the first frame update
    void Start()
    {
        // Set before onRestartInternal, whose guard would otherwise skip setting up the board.
        Global.g_enableInput = true;
        
        if (Global.g_hrdGameMode == HRD_GameMode.HRD_GAME_PASSMODE)
        {
            // passNum is 1-based, so level 1 reads index 0.
            m_timuItemPassMode = Global.g_timuList[UserData.g_currPassInfo.passNum-1];
            onRestartInternal(true, true);

            GameObject btnNewTimuObj = GameObject.Find("Canvas/BG/bottomPanel/btnNewTimu");
            btnNewTimuObj.SetActive(false);

            Text passNumTxtObj = GameObject.Find("Canvas/BG/bottomPanel/passNumTxt").GetComponent<Text>();
            passNumTxtObj.text = "第 " + UserData.g_currPassInfo.passNum + " 关";

        }
        else if (Global.g_hrdGameMode == HRD_GameMode.HRD_GAME_QUICKMODE)
        {
            onRestartInternal(true, true);
            GameObject btnNewTimuObj = GameObject.Find("Canvas/BG/bottomPanel/btnNewTimu");
            btnNewTimuObj.SetActive(true);

            Text passNumTxtObj = GameObject.Find("Canvas/BG/bottomPanel/passNumTxt").GetComponent<Text>();
            passNumTxtObj.text = "随机题目";
        }

        GameObject.Find("Canvas/MyADObj").GetComponent<MyAD>().initADSDK();
    }


    void Update()
    {
    }

    public void exportAnswerStepsInfo()
    {
        // The panel's export is wrapped in braces to form one JSON object.
        string json = "{\r\n";
        json += m_panelObj.GetComponent<hrd_blockPanel>().exportTimu();
        json += "}";

        //选择生成的文件名，必须是.json后缀
        OpenFileName saveFileDialog = new OpenFileName();
        saveFileDialog.structSize = Marshal.SizeOf(saveFileDialog);
        saveFileDialog.filter = "json文件(*.json)" + "\0*.json" + "\0\0";
        // The blank buffers give the dialog room for a path of up to 256 characters and a title of
        // up to 64.
        saveFileDialog.file = new string(new char[256]); ;
        saveFileDialog.maxFile = saveFileDialog.file.Length;
        saveFileDialog.fileTitle = new string(new char[64]);
        saveFileDialog.maxFileTitle = saveFileDialog.fileTitle.Length;
        saveFileDialog.initialDir = Application.dataPath;
        saveFileDialog.title = "保存数据文件";
        saveFileDialog.defExt = "json";
        saveFileDialog.flags = 0x00080000 | 0x00001000 | 0x00000800 | 0x00000200 | 0x00000008;
        // Nothing is written if the dialog is cancelled; FileMode.Create replaces an existing file
        // of the same name.
        if (LocalDialog.GetSaveFileName(saveFileDialog))
        {
            FileStream fs = new FileStream(saveFileDialog.file, FileMode.Create);
            byte[] data = Encoding.UTF8.GetBytes(json);
            fs.Write(data, 0, data.Length);
            fs.Close();
        }
    }

    public void showFreeTipDlg()
    {
        GameObject go = GameObject.Find("Canvas/MyADObj");
        MyAD adui = go.GetComponent<MyAD>();
        // The ad is loaded before the question appears, and lookRewardAD only shows it if the
        // player agrees; declining does nothing.
        adui.loadRewardAD("hrd_tip");

        CommonUI.showMessageBoxYesOrNo("观看视频将免费获取提示，您是否同意？", lookRewardAD, cancelLookRewardAD);
    }
    private void cancelLookRewardAD()
    {
    }

    private void lookRewardAD()
    {
        GameObject go = GameObject.Find("Canvas/MyADObj");
        MyAD adui = go.GetComponent<MyAD>();

        adui.showRewardAD();
    }

    public void showTipDlg()
    {
        if (!Global.g_enableInput)
            return;

        Global.g_playSound("btn_click");

        int tipCost = 5;
        // A hint costs 5 coins; with fewer, no coins are taken and the tip panel slides in
        // instead.
        if (UserData.g_jinbiNum >= tipCost)
        {
            Global.g_playSound("money");
            UserData.g_jinbiNum -= tipCost;            
            UserData.writeData();

            GameObject costObj = this.gameObject.transform.Find("BG/bottomPanel/costTxt").gameObject;
            costObj.SetActive(true);
            costObj.GetComponent<Text>().text = (0 - tipCost).ToString();
            costObj.transform.localPosition = new Vector3(-5, 0, 0);
            // The -5 label floats up 100 units over one second; the on-screen coin count is
            // refreshed only when that ends, although the saved total has already dropped.
            costObj.transform.DOLocalMove(costObj.transform.localPosition + new Vector3(0, 100, 0), 1).OnComplete(() =>
            {
                updateCoin();
                costObj.SetActive(false);
            });


            onlyShowTipDlg();

        }
        else
        {
            GameObject tipObj = this.gameObject.transform.Find("BG/tipPanel").gameObject;
            float topY = this.gameObject.transform.Find("BG/titlePanel/btnBack").position.y;

            // Stops any earlier slide so that repeated taps restart the animation from the bottom.
            tipObj.transform.DOKill();

            tipObj.SetActive(true);
            tipObj.transform.localPosition = new Vector3(0, -557, 0);
            // DOMove uses world positions: the panel rises to the back button's height, then four
            // seconds later moves to x = 10.
            tipObj.transform.DOMove(new Vector3(0, topY, 0), 1).OnComplete(() =>
            {
                tipObj.transform.DOMove(new Vector3(10, topY, 0), 1).SetDelay(4);
            });
        }
    }

    //完全显示tipDlg界面
    public void onlyShowTipDlg()
    {
        StartCoroutine(showTipDlgInternal());
    }

    IEnumerator showTipDlgInternal()
    {
        GameObject tipDlgObj = GameObject.Find("Canvas/TIP_DLG");
        tipDlgObj.transform.localPosition = Vector3.zero + new Vector3(0, 1500, 0);
        tipDlgObj.transform.DOLocalMove(Vector3.zero, 0.5f);
        // Waiting the length of the slide makes the replay start only once the dialog is in place.
        yield return new WaitForSeconds(0.5f);
        tipDlgObj.GetComponent<hrd_tipDlg>().playAnswer();
    }

    private void updateCoin()
    {
        Text coinTxt = this.gameObject.transform.Find("BG/bottomPanel/imgCoin/Text").GetComponent<Text>();
        coinTxt.text = UserData.g_jinbiNum.ToString();
    }

    public void cancelOnTime()
    {
        CancelInvoke("OnTime");
    }

    public void onBack()
    {
        if (!Global.g_enableInput)
            return;

        Global.g_playSound("btn_click");
        SceneManager.LoadScene("selectLevel_hrd");
    }

    public void updateMoveNum(int plusNum)
    {
        m_userActionNum += plusNum;
        GameObject go = GameObject.Find("Canvas/BG/titlePanel/moveNum");
        Text text = go.GetComponent<Text>();
        text.text = string.Format("行动次数：{0}", m_userActionNum);
    }
    void onRestartInternal(bool bNewTimu, bool bCreateBlocks = false)
    {
        if (!Global.g_enableInput)
            return;

        Global.g_stopBGMusic();
        Global.g_playSound("begin");

        // Cancelling first keeps a restart from running two timers, which would count twice per
        // second.
        CancelInvoke("OnTime");
        InvokeRepeating("OnTime", 0, 1);

        m_userActionNum = 0;
        m_timer = 0;
        // Adding 0 only refreshes the label after the reset.
        updateMoveNum(0);

        updateCoin();

        // bNewTimu matters only in quick mode; pass mode always reloads the same entry, so
        // onRestart and onNewTimu behave the same there.
        if (Global.g_hrdGameMode == HRD_GameMode.HRD_GAME_PASSMODE)
            m_panelObj.GetComponent<hrd_blockPanel>().readyTimu(m_timuItemPassMode, bCreateBlocks);
        else if (Global.g_hrdGameMode == HRD_GameMode.HRD_GAME_QUICKMODE)
        {
            if (bNewTimu)
            {
                m_timuItemQuickMode = m_panelObj.GetComponent<hrd_blockPanel>().readyTimuAutoGen(Global.g_timuInfo_quickMode.kind, Global.g_timuInfo_quickMode.disorderNum, bCreateBlocks);
            }
            else
            {
                m_panelObj.GetComponent<hrd_blockPanel>().readyTimu(m_timuItemQuickMode, bCreateBlocks);
            }
        }
            
    }

    public void onRestart()
    {
        onRestartInternal(false);
    }

    public void onNewTimu()
    {
        onRestartInternal(true);
    }

    void OnTime()
    {
        // The timer is incremented before it is displayed, so the first call shows 00:00:01.
        this.m_timer++;
        int h, m, s;
        h = m_timer / 3600;
        // Splits the seconds into hours, minutes and seconds; for example 3725 gives 1, 2 and 5,
        // shown as 01:02:05.
        m = (this.m_timer - h * 3600) / 60;
        s = this.m_timer - h * 3600 - m * 60;
        GameObject go = GameObject.Find("Canvas/BG/titlePanel/timer");
        Text text = go.GetComponent<Text>();
        text.text = string.Format("{0:D2}:{1:D2}:{2:D2}", h, m, s);
    }

    public void showHelpDlg()
    {
        if (!Global.g_enableInput)
            return;

        Global.g_playSound("btn_click");

        GameObject go = GameObject.Find("Canvas/HELP_DLG");
        hrd_helpDlg helpDlg = go.GetComponent<hrd_helpDlg>();
        // Three help pages are shown.
        helpDlg.Init(3);
        go.transform.localPosition = Vector3.zero + new Vector3(0, 1500, 0);
        go.transform.DOLocalMove(Vector3.zero, 0.5f);
    }

    public void onMarket()
    {
        Global.g_marketClick();
        // Each call adds 50 coins and saves them.
        UserData.g_jinbiNum += 50;
        UserData.writeData();
        updateCoin();
    }

}
