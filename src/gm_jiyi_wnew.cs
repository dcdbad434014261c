/*
 * Runs the find-the-new-picture memory mode. startGame shuffles the 56 picture indices once into
 * m_picIndexArr, and that order is kept for the whole run. Each level shows the first m_goalNumber
 * pictures of that order on freshly shuffled cells, so every level adds exactly one picture the
 * player has not yet seen; that picture is recorded in m_goalPicIndex. showFinishDlg ends the run,
 * taking a life and reporting m_goalNumber - 1 as the last level completed.
 */
using System.Collections.Generic;
using UnityEngine;
using DG.Tweening;
using UnityEngine.UI;
using UnityEngine.SceneManagement;

public class gm_jiyi_wnew : MonoBehaviour
{
    // Start is called before the first frame update
    void Start()
    {
        
    }

    // Update is called once per frame
    void Update()
    {
        
    }

    List<GameObject> m_blockArr = new List<GameObject>();

    public int m_currNumber; //当前总数
    public int m_goalNumber;    //目标数
    public int m_goalPicIndex; //目标的实际图片值
    public int m_lifeNumber = 3; //生命数

    public bool m_bactive;

    /// <summary>
    /// Picture order for the whole run, filled once in startGame; createTimu reads it but never
    /// reshuffles it.
    /// </summary>
    int[] m_picIndexArr = new int[56];

    public void startGame()
    {
        Global.g_stopBGMusic();
        Global.g_playSound("begin");

        m_goalNumber = 1;   //游戏开始的时候目标数
        m_lifeNumber = 3;

        int picNum = 56;    //实际图片的数量
        for (int i = 0; i < picNum; i++)
        {
            m_picIndexArr[i] = i;
        }
        Global.g_randomArr(ref m_picIndexArr, picNum);
        createTimu(m_goalNumber);

        GameObject go = GameObject.Find("Canvas/MyADObj");
        MyAD adui = go.GetComponent<MyAD>();
        adui.loadIntersitiAD();
    }

    void createTimu(int goalNumber)
    {
        // Input is enabled at once; there is no blink phase here.
        m_bactive = true;

        for (int i = 0; i < m_blockArr.Count; i++)
        {
            Destroy(m_blockArr[i]);
        }
        m_blockArr.Clear();

        int picNum = 56;    //实际图片的数量
        int showNum = goalNumber; //需要显示图片的数量
        int width = 100;    //间距宽度
        int scrOffsetX = -300;   //图片初始位置
        int scrOffsetY = -350;   //图片初始位置
        int[] indexArr = new int[picNum];
        for (int i = 0; i < picNum; i++)
        {
            indexArr[i] = i;
        }
        // Cell positions, unlike pictures, are reshuffled every level, so earlier pictures move
        // around.
        Global.g_randomArr(ref indexArr, picNum);

        for (int i = 0; i < showNum; i++)
        {
            int picIndex = m_picIndexArr[i];
            int orderIndex = indexArr[i];
            GameObject blockObj = GameObject.Instantiate(Resources.Load("prefabs/jiyi/jiyi_block") as GameObject);
            blockObj.transform.parent = GameObject.Find("Canvas/GM_WNEW/timuPanel/blockPanel").transform;
            blockObj.transform.localScale = Vector3.one;
            blockObj.GetComponent<jiyi_Block>().initByWNEW(picIndex, orderIndex);
            // Column orderIndex % 7, row orderIndex / 7, 100 units apart from (-300, -350);
            // goalNumber must stay at most 56, the length of both arrays.
            blockObj.transform.localPosition = new Vector3(orderIndex % 7 * width + scrOffsetX, orderIndex / 7 * width + scrOffsetY, 0);
            m_blockArr.Add(blockObj);
            // Overwritten on each pass, so it ends as the last picture shown: at level 3 it is
            // m_picIndexArr[2], the one added this level.
            m_goalPicIndex = picIndex;
        }

        Text currLevelTxt = this.gameObject.transform.Find("titlePanel/currLevel_v").GetComponent<Text>();
        currLevelTxt.text = m_goalNumber.ToString() + " 个";

        Text historyLevelTxt = this.gameObject.transform.Find("titlePanel/historyLevel_v").GetComponent<Text>();
        historyLevelTxt.text = UserData.g_jiyi_wnew_number.ToString() + " 个";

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

    public void showFinishDlg()
    {
        Global.g_enableInput = true;
        m_lifeNumber--;

        GameObject dlg = GameObject.Find("Canvas/FINISH_DLG_WNEW");
        jiyi_finishDLG_wnew finishDlg = dlg.GetComponent<jiyi_finishDLG_wnew>();
        finishDlg.init(m_goalNumber-1, m_lifeNumber + 1); //m_lifeNumber+1是因为在游戏中已经--了
        dlg.transform.SetAsLastSibling();
        dlg.transform.localPosition = Vector3.zero + new Vector3(0, 1500, 0);
        dlg.transform.DOLocalMove(Vector3.zero, 0.5f);

        Global.checkMarketComment();
    }
}
