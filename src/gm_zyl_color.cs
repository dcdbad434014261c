/*
 * Runs a 60-second colour-word quiz. Each question shows a colour word drawn in the ink of a
 * different colour, with three options stacked below it, and the player scores by picking the
 * option whose colour is the colour the word names. startGame resets the counters, starts the
 * once-per-second OnTime countdown and builds the first question with createTiMu. Each option item
 * reports its colour back through check, which scores it, updates the stats text and immediately
 * builds the next question. When OnTime reaches zero it stops itself and opens the finish dialog
 * with both counts.
 */
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.SceneManagement;
using DG.Tweening;
public class gm_zyl_color : MonoBehaviour
{
    /// <summary>
    /// Working list of colour names, refilled with a new List built from Global.g_colorChi on every
    /// startGame; questions and distractors are drawn only from it.
    /// </summary>
    public List<string> m_colorChi = new List<string>();
    public string m_currQuestionColor;
    /// <summary>
    /// Option items currently on screen; createTiMu destroys and replaces all of them for each
    /// question.
    /// </summary>
    List<GameObject> m_optList = new List<GameObject>();
    int m_rightNum;
    int m_falseNum;
    /// <summary>
    /// Seconds left; set to 61 because the first OnTime tick fires at once and decrements before
    /// displaying, so the clock opens at 01:00.
    /// </summary>
    int m_timer;
    // Use this for initialization
    void Start()
    {
        GameObject.Find("Canvas/MyADObj").GetComponent<MyAD>().initADSDK();
        startGame();
    }

    // Update is called once per frame
    void Update()
    {

    }
    public void startGame() {
        Global.g_stopBGMusic();
        Global.g_playSound("begin");
        m_colorChi = new List<string>(Global.g_colorChi);
        m_rightNum = 0;
        m_falseNum = 0;
        m_timer = 61;
        GameObject.Find("Canvas/GM_COLOR/titlePanel/stats").GetComponent<Text>().text = string.Format("正确 {0}，错误 {1}", m_rightNum, m_falseNum);

        // Cancelling first keeps a restart from the finish dialog from stacking a second repeating
        // timer on top of one that may still be running.
        CancelInvoke("OnTime");
        InvokeRepeating("OnTime", 0, 1.0f);

        GameObject.Find("Canvas/MyADObj").GetComponent<MyAD>().loadIntersitiAD();

        createTiMu();
    }
    void createTiMu() {
        List<string> yourColorList = new List<string>();
        // The correct answer is the colour the question word names; otherColor1 becomes the ink of
        // the word, so the ink differs from the answer, and otherColor2 is a second distractor.
        // The three are distinct when m_colorChi holds at least three distinct names.
        m_currQuestionColor = m_colorChi[Random.Range(0, m_colorChi.Count)];
        yourColorList.Add(m_currQuestionColor);
        string otherColor1 = findDiffColor(yourColorList);
        yourColorList.Add(otherColor1);
        string otherColor2 = findDiffColor(yourColorList);
        yourColorList.Add(otherColor2);
        gameObject.transform.Find("timuPanel/blockPanel/questionTxt").GetComponent<Text>().text = m_currQuestionColor;
        gameObject.transform.Find("timuPanel/blockPanel/questionTxt").GetComponent<Text>().color = Global.g_colorTextToColor(otherColor1);
        //destroy all frame First
        for (int i = 0; i < m_optList.Count; i++) {
            Destroy(m_optList[i]);
        }
        m_optList.Clear();
        int arrCount = yourColorList.Count;
        // The index order 0..2 passed through Global.g_randomArr decides which screen slot each
        // colour gets, so the answer is not tied to one position.
        int[] randomArr = new int[arrCount];
        for (int i = 0; i < arrCount; i++) {
            randomArr[i] = i;
        }
        Global.g_randomArr(ref randomArr, arrCount);

        int midY = 0;
        // Random.Range with ints excludes the max, so whichTxt is 0 or 1: 0 gives solid colour
        // blocks, 1 gives framed words drawn in each option's colour.
        int whichTxt = Random.Range(0, 2);

        bool bTxtOpt = true;
        if (whichTxt == 0) { 
            bTxtOpt = false;
        }

        for (int i = 0; i < randomArr.Length; i++) {
            GameObject timuItem = createOptItem(yourColorList[randomArr[i]],bTxtOpt);
            // Options stack 150 units apart downward from the panel centre: y = 0, -150 and -300
            // for three options.
            timuItem.transform.localPosition = new Vector3(0, midY - 150 * i, 0);
            m_optList.Add(timuItem);
        }

        // Scaling the panel from zero to one over 0.3 s pops each new question in.
        gameObject.transform.Find("timuPanel").localScale = Vector3.zero;
        gameObject.transform.Find("timuPanel").DOScale(1.0f, 0.3f);
    }
    /// <summary>
    /// Returns a colour from m_colorChi that is not already in yourColorList, scanning in the order
    /// given by the randomised index array; if every colour is already listed it returns an empty
    /// string.
    /// </summary>
    string findDiffColor(List<string> yourColorList) {
        int arrCount = m_colorChi.Count;
        int[] randomArr = new int[arrCount];
        for (int i = 0; i < arrCount; i++)
        {
            randomArr[i] = i;
        }
        Global.g_randomArr(ref randomArr, arrCount);

        for (int i = 0; i < randomArr.Length; i++)
        {
            string curColor = m_colorChi[randomArr[i]];
            if (!yourColorList.Contains(curColor))
            {
                return curColor;
            }
        }
        return "";
    }
    GameObject createOptItem(string objColor,bool bTxtOpt) {
         GameObject obj = Object.Instantiate(Resources.Load("prefabs/zyl/zyl_color_optItem") as GameObject);

         obj.transform.parent = GameObject.Find("Canvas/GM_COLOR/timuPanel/blockPanel").transform;
         // Parenting through transform.parent keeps world scale, so localScale is reset to one
         // afterwards.
         obj.transform.localScale = Vector3.one;
         obj.GetComponent<zyl_color_optItem>().init(objColor, bTxtOpt);
        return obj;
    }

    public void check(string color) {
        // The clicked option's colour is compared with the colour the question word names, not
        // with the ink the word was drawn in.
        bool isRight = color == m_currQuestionColor;
        gameObject.transform.Find("checkImg").gameObject.SetActive(true);
        if (isRight)
        {
            m_rightNum++;
            Global.g_playSound("right");
            GameObject.Find("Canvas/GM_COLOR/checkImg").GetComponent<Image>().sprite = Resources.Load<Sprite>("pic/dywe/i_right");
        }
        else {
            m_falseNum++;
            Global.g_playSound("false2");
            GameObject.Find("Canvas/GM_COLOR/checkImg").GetComponent<Image>().sprite = Resources.Load<Sprite>("pic/dywe/i_false");
           
        }
        GameObject.Find("Canvas/GM_COLOR/checkImg").transform.localScale = Vector3.zero;
        // The tick or cross image pops in over 0.3 s and hides itself when the tween completes;
        // the next question is built right away without waiting for it.
        GameObject.Find("Canvas/GM_COLOR/checkImg").transform.DOScale(1.0f, 0.3f).OnComplete(() => { 
            gameObject.transform.Find("checkImg").gameObject.SetActive(false);
        });
        GameObject.Find("Canvas/GM_COLOR/titlePanel/stats").GetComponent<Text>().text = string.Format("正确 {0}，错误 {1}", m_rightNum, m_falseNum);
        createTiMu();
    }
    void OnTime() {
        m_timer--;
        //show Timer
        int minute = m_timer / 60;
        // Splits the remaining seconds into mm:ss, e.g. 60 gives 01:00 and 59 gives 00:59.
        int second = m_timer - minute * 60;
        GameObject timerObj = GameObject.Find("Canvas/BG/titlePanel/timer");
        GameObject.Find("Canvas/GM_COLOR/titlePanel/timer").GetComponent<Text>().text = string.Format("{0:D2}:{1:D2}", minute, second);

        // At 5 seconds left a clock sound plays; at 0 the repeating tick is cancelled so the
        // finish dialog is shown once.
        if (m_timer == 5)
        {
            Global.g_playSound2("dclock");
        }
        else if (m_timer == 0)
        {
            CancelInvoke("OnTime");
            showFinishDLG();
        }

    }
    void showFinishDLG() {
       // The dialog pops in from zero scale and receives both counts for scoring.
       GameObject dlgObj = Global.g_createPrefabWnd("zyl/FINISH_DLG_COLOR");
        dlgObj.GetComponent<zyl_color_finishDLG>().init(m_rightNum, m_falseNum);
        dlgObj.transform.localScale = Vector3.zero;
        dlgObj.transform.DOScale(1.0f, 0.3f);
        Global.checkMarketComment();
    }
    public void backBtnClick() {
        Global.g_playSound("btn_click");
        SceneManager.LoadScene("selectLevel_zyl");
    }

}
