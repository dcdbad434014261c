/*
 * Runs one poem round. The poem for UserData.g_currPassPoemShuerte is laid out character by
 * character in a tip panel, and each non-punctuation character also gets a clickable block at a
 * reordered grid cell in the timu panel. restart builds the board, then blocks input for one
 * second in startAnimation before showing the first target character and starting the timer.
 * blockClickHandle compares a clicked block's text with the expected character and passes the
 * result to the block. showFinishDlg may unlock the next poem, then opens the poem detail window.
 */
using ReuseScroller;
using DG.Tweening;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.EventSystems;
using UnityEngine.UI;
using UnityEngine.SceneManagement;

public class shuerte_gm_poem : MonoBehaviour
{
    public List<GameObject> m_tipObjList = new List<GameObject>();
    /// <summary>
    /// Non-punctuation characters in poem order; m_currValidStrIndex selects the one the player
    /// must click next.
    /// </summary>
    public List<string> m_validStrList = new List<string> ();
    public int m_currTipStrIndex;
    public int m_currValidStrIndex;

    private RAW_POEM m_poem;
    public bool m_bFinshed;

    void Start()
    {
        var adObj = GameObject.Find("Canvas/MyADObj");
        adObj.GetComponent<MyAD>().initADSDK();
        restart();
    }

    void Update()
    {
    }

    
    /// <summary>
    /// Counts characters bIsSymobl does not treat as punctuation, which equals the number of blocks
    /// createTimu creates.
    /// </summary>
    private int getValidBlockNum(string[] lines)
    {
        int count = 0;
        for (int i = 0; i < lines.Length; i++)
        {
            for (int j = 0; j < lines[i].Length; j++)
            {
                if (!bIsSymobl(lines[i][j].ToString()))
                {
                    count++;
                }
            }
        }
        return count;
    }

    private int getMaxLineNum(string[] lines)
    {
        int maxLineNum = 0;
        for (int i = 0; i < lines.Length; i++)
        {
            if(lines[i].Length>maxLineNum)
            {
                maxLineNum = lines[i].Length;
            }
        }
        return maxLineNum;
    }
    private void createTimu()
    {
        // 创建古诗.
        m_poem = DBHandler.getPoem(UserData.g_currPassPoemShuerte);
        GameObject.Find("Canvas/BG/tipPanel/title").GetComponent<Text>().text = m_poem.title;
        GameObject.Find("Canvas/BG/tipPanel/author").GetComponent<Text>().text = string.Format("{0}【{1}】",m_poem.author, m_poem.age);

        // 创建提示面板.

        string[] lines = m_poem.content.Split(new char[] { '|' });

        Vector3 tipStartPos = new Vector3(-300, 90);
        int stepX = 50;
        // Lines longer than six characters use 40-unit spacing instead of 50; the start position
        // is the same in both cases.
        if(getMaxLineNum(lines)<=6)
        {
            tipStartPos = new Vector3(-300, 90);
            stepX = 50;
        }
        else
        {
            tipStartPos = new Vector3(-300, 90);
            stepX = 40;
        }

        // 创建题目面板.
        Vector3 timuStartPos = new Vector3(0, 0);
        int timuStepX = 0;
        int timuBlockNumPerLine = 0;
        int timuValidBlockNum = getValidBlockNum(lines);
        // Grid width follows the block count: up to 30 blocks use 5 per row at 120 units, up to 42
        // use 6 at 100, more use 8 at 80, starting 15 units further left.
        if (timuValidBlockNum <= 30)
        {
            timuStartPos = new Vector3(-300, 350);
            timuStepX = 120;
            timuBlockNumPerLine = 5;
        }
        else if (timuValidBlockNum <= 42)
        {
            timuStartPos = new Vector3(-300, 350);
            timuStepX = 100;
            timuBlockNumPerLine = 6;
        }
        else
        {
            timuStartPos = new Vector3(-315, 350);
            timuStepX = 80;
            timuBlockNumPerLine = 8;
        }

        int totalBlockNum = timuValidBlockNum;

        // num starts as 0..totalBlockNum-1 and is reordered by Global.g_randomArr; the k-th valid
        // character is placed in cell num[k].
        int[] num = new int[totalBlockNum];
        for (int i = 0; i < totalBlockNum; i++)
        {
            num[i] = i;
        }
        Global.g_randomArr(ref num, totalBlockNum);

        int flagCol = 0;
        int finalIndex = 0;
        for (int i = 0; i < lines.Length; i++)
        {
            if (i % 2 == 0)
            {
                flagCol = 0;
            }


            for (int j = 0; j < lines[i].Length; j++)
            {
                GameObject gm_tip = GameObject.Instantiate(Resources.Load("prefabs/shuerte/p_t") as GameObject);
                gm_tip.transform.parent = GameObject.Find("Canvas/BG/tipPanel/contentPanel").transform;
                gm_tip.transform.localScale = Vector3.one;
                gm_tip.GetComponent<Text>().text = lines[i][j].ToString();
                Vector3 pos = tipStartPos + new Vector3(stepX/2, 0 - stepX / 2, 0) + new Vector3(flagCol * stepX, 0 - i/2 * stepX, 0);
                gm_tip.transform.localPosition = pos;
                m_tipObjList.Add(gm_tip);

                if (!bIsSymobl(gm_tip.GetComponent<Text>().text))
                {
                    string txt = gm_tip.GetComponent<Text>().text;
                    m_validStrList.Add(txt);

                    GameObject gm_block = GameObject.Instantiate(Resources.Load("prefabs/shuerte/p_block") as GameObject);
                    gm_block.transform.parent = GameObject.Find("Canvas/BG/timuPanel").transform;
                    gm_block.transform.localScale = Vector3.one;
                    gm_block.GetComponent<shuerte_Block_Poem>().init(txt, timuBlockNumPerLine, timuStepX);
                    // Cell c maps to column c % perLine and row c / perLine; e.g. cell 7 with 5
                    // per row and step 120 lands at x = -300+60+240 = 0, y = 350-60-120 = 170.
                    pos = timuStartPos + new Vector3(timuStepX / 2, 0 - timuStepX / 2, 0) + new Vector3(num[finalIndex] % timuBlockNumPerLine * timuStepX, 0 - num[finalIndex]/ timuBlockNumPerLine * timuStepX, 0);
                    gm_block.transform.localPosition = pos;

                    // Advances only for blocks, so num[finalIndex] pairs with this character's
                    // position in m_validStrList.
                    finalIndex++;
                }
                flagCol++;
            }
        }

    }
    public void init()
    {
        createTimu();

        GameObject myADObj = GameObject.Find("Canvas/MyADObj");
        myADObj.GetComponent<MyAD>().loadIntersitiAD();
    }

    public void restart()
    {
        // Input is enabled before init and checked afterwards, so the intro starts only if init
        // left it enabled; it then stays off until startAnimation turns it back on.
        Global.g_enableInput = true;

        init();


        if (Global.g_enableInput)
        {
            Global.g_stopBGMusic();
            Global.g_enableInput = false;
            StartCoroutine(startAnimation());
        }
    }

    private void initTipTxt()
    {
        if (Global.g_schulteGameMode == Schulte_GameMode.SCHULTE_GAME_CEYAN)
        {
            SettingInfo settingInfoCeyan = UserData.g_settingInfoCeyan;
        }
        else
        {
            SettingInfo setting = UserData.g_settingInfo;
        }
    }

    public void cancelOnTime()
    {
        CancelInvoke("OnTime");
    }

    public void onBack()
    {
        Global.g_playSound("btn_click");
        SceneManager.LoadScene("selectLevel_shuerte");

    }

    private void OnTime()
    {
    }


    IEnumerator startAnimation()
    {
        yield return new WaitForSeconds(1f);
        Global.g_enableInput = true;
        updateTipTxt();
        GameObject.Find("Canvas/BG/titlePanel/timer").GetComponent<TimeCounter>().StartCount(false);
    }


    public void blockClickHandle(GameObject obj)
    {

        shuerte_Block_Poem block = obj.GetComponent<shuerte_Block_Poem>();

        // Matching is by text, so any block carrying the expected character counts as correct,
        // even one for the same character elsewhere in the poem.
        if (m_validStrList[m_currValidStrIndex] == block.m_txt)
        {
            block.onOk(Global.g_schulteGameMode);
        }
        else
        {

            block.onFalse();
        }
    }


    public void showFinishDlg()
    {
        Global.g_playSound("finish");
        Global.g_enableInput = true;

        // Unlocks only when the finished poem is the highest unlocked one and below 462, saving at
        // once; replaying an older poem unlocks nothing.
        if (UserData.g_currPassPoemShuerte == UserData.g_enablePassPoemShuerte)
        {
            if(UserData.g_currPassPoemShuerte< 462)
            {
                UserData.g_enablePassPoemShuerte += 1;
                PlayerPrefs.SetInt("enablePass_PoemShuerte", UserData.g_enablePassPoemShuerte);
            }
        }

        GameObject gm_cy = Global.g_createPrefabWnd("prefabs/shuerte/poemDetailWin", "poemDetailWin");
        gm_cy.GetComponent<PoemDetailWin>().showPoem(m_poem);
        gm_cy.transform.SetAsLastSibling();
        gm_cy.transform.localPosition = Vector3.zero + new Vector3(0f, 1500f, 0f);
        gm_cy.transform.DOLocalMove(Vector3.zero, 0.5f);

        Global.checkMarketComment();
    }

    public void showSetDlg()
    {
        if (!Global.g_enableInput)
        {
            return;
        }
        Global.g_playSound("btn_click");
        GameObject setDlg = GameObject.Find("Canvas/SET_DLG");
        setDlg.GetComponent<shuerte_SetDlg>().Init();
        setDlg.transform.SetAsLastSibling();
        setDlg.transform.localPosition = Vector3.zero + new Vector3(0f, 1500f, 0f);
        setDlg.transform.DOLocalMove(Vector3.zero, 0.5f);

    }
    public bool bIsSymobl(string txt)
    {
        // Only these five full-width marks count as punctuation; any other character, such as a
        // space or full-width colon, becomes a block.
        if(
            txt == "。"
            || txt == "！"
            || txt == "？"
            || txt == "，"
            || txt == "；"
            )
        {
            return true;
        }
        return false;
    }
    public void updateTipTxt()
    {

        GameObject gm = GameObject.Find("Canvas/BG/tipPanel/tipTxt");
        gm.GetComponent<Text>().text = m_validStrList[m_currValidStrIndex];
    }
    public void updateTipStr(List<GameObject> tipStrList)
    {
        for (int i = 0; i < tipStrList.Count; i++)
        {
            tipStrList[i].GetComponent<Text>().color = Color.black;
        }
    }


}
