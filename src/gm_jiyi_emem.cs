/*
 * Runs one memory mode on a 7-by-8 grid of 56 cells. createTimu scatters m_goalNumber picture
 * blocks over random cells, fills every other cell with an empty block, and blinks the pictures
 * before enabling input. Block components report back through checkFinish, which moves to the next
 * level once no shown block is still in the JIYI_BLOCK_DISAPPEAR state. They also report through
 * checkOver, which opens the fail dialog after three wrong picks counted in m_falseNumber. Each
 * level rebuilds the board from scratch and raises the goal by one.
 */
using System.Collections.Generic;
using UnityEngine;
using DG.Tweening;
using UnityEngine.UI;
using UnityEngine.SceneManagement;

public class gm_jiyi_emem : MonoBehaviour
{
    // Start is called before the first frame update
    void Start()
    {

    }

    // Update is called once per frame
    void Update()
    {

    }

    /// <summary>
    /// Picture blocks of the current level; checkFinish scans only these.
    /// </summary>
    List<GameObject> m_blockArr = new List<GameObject>();
    /// <summary>
    /// Filler blocks on the remaining cells, kept so createTimu can destroy them when the next
    /// level is built.
    /// </summary>
    List<GameObject> m_emptyBlockArr = new List<GameObject>();

    public int m_currNumber; //当前总数
    public int m_goalNumber;    //目标数
    public int m_lifeNumber = 3; //生命数

    public int m_falseNumber;
    public bool m_bactive;

    int[] m_picIndexArr = new int[56];

    public void startGame()
    {
        GameObject go = GameObject.Find("Canvas/MyADObj");
        MyAD adui = go.GetComponent<MyAD>();
        adui.loadIntersitiAD();

        Global.g_stopBGMusic();
        Global.g_playSound("begin");

        m_goalNumber = 1;   //游戏开始的时候目标数
        m_lifeNumber = 3;
        createTimu(m_goalNumber);

        GameObject btnStart = this.gameObject.transform.Find("startBtn").gameObject;
        btnStart.SetActive(false);
    }

    /// <summary>
    /// Unlike the parameterless overload, this keeps the current life count and loads no
    /// interstitial ad.
    /// </summary>
    public void startGame(int goalNumber)
    {
        Global.g_stopBGMusic();
        Global.g_playSound("begin");

        m_goalNumber = goalNumber;   //游戏开始的时候目标数
        createTimu(m_goalNumber);

        GameObject btnStart = this.gameObject.transform.Find("startBtn").gameObject;
        btnStart.SetActive(false);
    }


    void createTimu(int goalNumber)
    {
        // Input stays off until the blink tween below completes, and the wrong-pick count restarts
        // at zero for every level.
        m_bactive = false;
        m_falseNumber = 0;

        for (int i = 0; i < m_blockArr.Count; i++)
        {
            Destroy(m_blockArr[i]);
        }
        m_blockArr.Clear();


        for (int i = 0; i < m_emptyBlockArr.Count; i++)
        {
            Destroy(m_emptyBlockArr[i]);
        }
        m_emptyBlockArr.Clear();


        int picNum = 56;    //实际图片的数量
        int showNum = goalNumber; //需要显示图片的数量
        int width = 100;    //间距宽度
        int scrOffsetX = -300;   //图片初始位置
        int scrOffsetY = -350;   //图片初始位置
        int[] indexArr = new int[picNum];
        // Shuffled cell indices: the first goalNumber go to picture blocks and the rest to empty
        // blocks, so goalNumber must not exceed 56.
        for (int i = 0; i < picNum; i++)
        {
            indexArr[i] = i;
        }
        Global.g_randomArr(ref indexArr, picNum);

        for (int i = 0; i < showNum; i++)
        {
            int orderIndex = indexArr[i];
            GameObject blockObj = GameObject.Instantiate(Resources.Load("prefabs/jiyi/jiyi_block") as GameObject);
            blockObj.transform.parent = GameObject.Find("Canvas/GM_EMEM/timuPanel/blockPanel").transform;
            blockObj.transform.localScale = Vector3.one;
            blockObj.GetComponent<jiyi_Block>().initByEMEM(orderIndex);
            // The cell index maps to column index % 7 and row index / 7, 100 units apart, starting
            // from (-300, -350); for example index 15 lands at (-200, -150).
            blockObj.transform.localPosition = new Vector3(orderIndex % 7 * width + scrOffsetX, orderIndex / 7 * width + scrOffsetY, 0);
            m_blockArr.Add(blockObj);
            // Fading to 0 with 4 yoyo loops blinks the picture out and back twice over about 2
            // seconds and ends opaque; each block's completion sets m_bactive, so with no picture
            // blocks input would never be enabled.
            blockObj.GetComponent<jiyi_Block>().mFront.GetComponent<Image>().DOFade(0f, 0.5f).SetLoops(4, LoopType.Yoyo)
                .OnComplete(() => {
                    m_bactive = true;
                });
        }

        for (int i = showNum; i < picNum; i++)
        {
            int orderIndex = indexArr[i];
            GameObject blockObj = GameObject.Instantiate(Resources.Load("prefabs/jiyi/jiyi_block") as GameObject);
            blockObj.transform.parent = GameObject.Find("Canvas/GM_EMEM/timuPanel/blockPanel").transform;
            blockObj.transform.localScale = Vector3.one;
            blockObj.GetComponent<jiyi_Block>().initEmptyByEMEM(orderIndex);
            blockObj.transform.localPosition = new Vector3(orderIndex % 7 * width + scrOffsetX, orderIndex / 7 * width + scrOffsetY, 0);
            m_emptyBlockArr.Add(blockObj);
        }

        Text currLevelTxt = this.gameObject.transform.Find("titlePanel/currLevel_v").GetComponent<Text>();
        currLevelTxt.text = m_goalNumber.ToString() + " 个";

        Text historyLevelTxt = this.gameObject.transform.Find("titlePanel/historyLevel_v").GetComponent<Text>();
        historyLevelTxt.text = UserData.g_jiyi_emem_number.ToString() + " 个";

    }

    public void checkFinish()
    {
        for (int i = 0; i < m_blockArr.Count; i++)
        {
            // A single block still in this state means the level is not yet finished.
            if (m_blockArr[i].GetComponent<jiyi_Block>().m_state == JIYI_Block_State.JIYI_BLOCK_DISAPPEAR)
                return;
        }

        Global.g_showToast("完成，开始下一关", new Vector3(0, 0, 0));
        // The 1-second delay leaves the toast visible before the board is rebuilt.
        Invoke("NextTimu", 1);
    }

    public void checkOver()
    {
        if (m_falseNumber >= 3)
            showFailDlg();
    }

    public void NextTimu()
    {
        m_goalNumber++;
        createTimu(m_goalNumber);
    }

    public void returnSelectGame()
    {
        Global.g_playSound("btn_click");
        SceneManager.LoadScene("selectLevel_jiyi");
    }

    public void showFailDlg()
    {
        Global.g_playSound("fail");
        Global.g_enableInput = true;
        m_lifeNumber--;

        GameObject dlg = GameObject.Find("Canvas/FINISH_DLG_EMEM");
        jiyi_finishDLG_emem finishDlg = dlg.GetComponent<jiyi_finishDLG_emem>();
        // m_goalNumber - 1 is the goal of the previous level, the last one completed.
        finishDlg.init(m_goalNumber - 1, m_lifeNumber + 1); //m_lifeNumber+1是因为在游戏中已经--了
        dlg.transform.SetAsLastSibling();
        // The dialog starts 1500 units above the centre and slides down to it over 0.5 seconds.
        dlg.transform.localPosition = Vector3.zero + new Vector3(0, 1500, 0);
        dlg.transform.DOLocalMove(Vector3.zero, 0.5f);

        Global.checkMarketComment();
    }
}
