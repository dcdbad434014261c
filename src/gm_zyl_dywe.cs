/*
 * Runs a 60-second odd-one-out round. Each question scatters several groups of identical
 * shape-and-colour items on a 4-by-7 grid, plus one type marked bOnlyOne that is not among the
 * repeated types. loadData reads the current level's group counts and shape names from text
 * resources. createTimu builds a pool of every shape in each of four colours, picks the repeated
 * types and the odd type through findYou1, findYou2 or findYou3, instantiates the items and hands
 * them to placeShape. Each answer arrives through handleCheck, which scores it, refreshes the
 * stats and builds the next question, while OnTime counts down and ends the round with the finish
 * dialog.
 */
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.SceneManagement;
using DG.Tweening;
public class gm_zyl_dywe : MonoBehaviour
{
    /// <summary>
    /// Item objects of the current question; createTimu destroys and clears them before building
    /// the next one.
    /// </summary>
    List<GameObject> m_shapeArr = new List<GameObject>();
    /// <summary>
    /// Current level's raw lines: numData holds '-'-separated groups of comma-separated counts, and
    /// chi holds comma-separated shape names.
    /// </summary>
    string m_rawNumData = "";
    string m_rawChiData = "";
    int m_rightNum;
    int m_falseNum;
    /// <summary>
    /// Seconds left; starts at 61 because the first OnTime tick runs immediately and decrements
    /// before display, showing 01:00.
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

    void loadData() {
        TextAsset gameData = Resources.Load(string.Format("mapData/zyl_dywe/numData")) as TextAsset;
        // Splitting on both CR and LF with empty entries removed lets the files use either line
        // ending. Lines are then indexed by level, with level 1 on the first line, so the level
        // must not exceed the line count.
        string[] strLines = gameData.text.Split(new char[] { '\r', '\n' }, System.StringSplitOptions.RemoveEmptyEntries);
        m_rawNumData = strLines[UserData.g_zyl_dywe_level - 1];

        TextAsset gameData2 = Resources.Load(string.Format("mapData/zyl_dywe/chi")) as TextAsset;
        string[] strLines2 = gameData2.text.Split(new char[] { '\r', '\n' }, System.StringSplitOptions.RemoveEmptyEntries);
        m_rawChiData = strLines2[UserData.g_zyl_dywe_level - 1];
    }
    public void startGame() {
        Global.g_stopBGMusic();
        Global.g_playSound("begin");
        loadData();
        m_rightNum = 0;
        m_falseNum = 0;
        m_timer = 61;
        GameObject.Find("Canvas/GM_DYWE/titlePanel/stats").GetComponent<Text>().text = string.Format("正确 {0}，错误 {1}",m_rightNum, m_falseNum);
       
        // Cancelling before InvokeRepeating keeps a restart from running two countdowns at once.
        CancelInvoke("OnTime");
        InvokeRepeating("OnTime", 0, 1.0f);

        createTimu();

        GameObject.Find("Canvas/MyADObj").GetComponent<MyAD>().loadIntersitiAD();
    }
    public void createTimu()
    {

        //free
        for (int i = 0; i < m_shapeArr.Count; i++)
        {
            Destroy(m_shapeArr[i]);
        }
        m_shapeArr.Clear();

        //find Data
        string[] strArr = m_rawNumData.Split(new char[] { '-' });
        // One count group is chosen at random per question, e.g. "2,3,1" out of "2,3,1-4,1".
        int whichData = Random.Range(0, strArr.Length);
        string shapeStr = strArr[whichData];
        Debug.Log("dataStr -- " + shapeStr);
        Debug.Log("chiStr --" + m_rawChiData);


       // Shape names for this level; each is combined with each of the four colour names below.
       List<string> shape = new List<string>(m_rawChiData.Split(new char[] { ',' }));
       List<string> colorNameV = new List<string>() { "red", "green", "blue", "yellow" };

        List<zyl_dywe_item_stru> itemArr = new List<zyl_dywe_item_stru>();

        for (int i = 0; i < shape.Count; i++) {
            for (int j = 0; j < colorNameV.Count; j++)
            {
                zyl_dywe_item_stru item = new zyl_dywe_item_stru();
                item.shapeName = shape[i];
                item.colorName = colorNameV[j];
                item.bOnlyOne = false;
                itemArr.Add(item);
            }
        }

        // Pool size is shapes times 4, e.g. 3 shapes give 12 items; indices 0..n-1 passed through
        // Global.g_randomArr decide which pool items become repeated types.
        int bigArrLegth = shape.Count * colorNameV.Count;
        int[] randomArr = new int[bigArrLegth];
        for (int i = 0; i < bigArrLegth; i++) {
            randomArr[i] = i;
        }
        Global.g_randomArr(ref randomArr, bigArrLegth);

        List<zyl_dywe_item_stru> typeItemList = new List<zyl_dywe_item_stru>();

        string[] typeItemArr = shapeStr.Split(new char[] { ',' });
        // Every count but the last gets a distinct pool item as a repeated type, and the last
        // count belongs to the odd item appended below; e.g. "2,3,1" picks two types here. A group
        // must not have more counts than the pool has items.
        for (int i = 0; i < typeItemArr.Length - 1; i++) {
            typeItemList.Add(itemArr[randomArr[i]]);
        }

        // Picks the odd item's rule: 1 (2 in 5) shares the first type's colour, 2 (2 in 5) shares
        // its shape, and 3 (1 in 5) may be any unused combination.
        int typeAdd = new int[] { 1, 1, 2, 2, 3 }[Random.Range(0, 5)];

        zyl_dywe_item_stru oneItem = new zyl_dywe_item_stru();
        if (typeAdd == 1)
        {
            oneItem = findYou1(typeItemList, itemArr);
        }
        else if (typeAdd == 2)
        {
            oneItem = findYou2(typeItemList, itemArr);
        }
        else
        {
            oneItem = findYou3(typeItemList, itemArr);
        }
        // findYou1 and findYou2 return the "null" sentinel when every pool item of that colour or
        // shape is already used; findYou3 is then tried with no constraint.
        if (oneItem.shapeName == "null") {
            oneItem = findYou3(typeItemList, itemArr);
        }

        oneItem.bOnlyOne = true;
        typeItemList.Add(oneItem);
        // typeItemArr[i] copies of typeItemList[i] are created, so counts and types line up by
        // index: "2,3,1" yields 2+3+1 = 6 items. int.Parse throws on a non-numeric count.
        for (int i = 0; i < typeItemArr.Length; i++) {
            int typeCount = int.Parse(typeItemArr[i]);
            for (int j = 0; j < typeCount; j++) {
                GameObject dywe_item = Object.Instantiate(Resources.Load("prefabs/zyl/dwye_Item") as GameObject);
                dywe_item.transform.parent = GameObject.Find("Canvas/GM_DYWE/timuPanel/blockPanel").transform;
                dywe_item.transform.localScale = Vector3.one;
                dywe_item.GetComponent<zyl_dywe_item>().init(typeItemList[i]);
                m_shapeArr.Add(dywe_item);
            }
        }
        placeShape();
    }
    void placeShape() {
        // The grid has 28 cells, 4 columns by 7 rows, and each item takes a different cell from
        // the randomised index order, so a question may hold at most 28 items.
        int totalCount = 28;
        int[] offsetArr = new int[totalCount];
        for (int i = 0; i < totalCount; i++) {
            offsetArr[i] = i;
        }
        Global.g_randomArr(ref offsetArr, totalCount);
        int startX = -240;
        int startY = 480;
        int col = 4;
        int offset = 160;
        for (int i = 0; i < m_shapeArr.Count; i++) {
            // Cell k sits at x = -240 + 160*(k % 4) and y = 480 - 160*(k / 4); e.g. k = 6 gives
            // (80, 320), and the last cell, 27, gives (240, -480).
            m_shapeArr[i].transform.localPosition = new Vector3(startX + offset * (offsetArr[i] % col), startY - offset * (offsetArr[i] / col),0);
            m_shapeArr[i].transform.localScale = Vector3.zero;
            m_shapeArr[i].transform.DOScale(1.0f, 0.3f);
        }
    }

    /// <summary>
    /// Returns the first pool item, in pool order (shape by shape, colours red, green, blue,
    /// yellow), that has the first repeated type's colour but is not already in typeItemList.
    /// Otherwise it returns an item whose shapeName is "null". typeItemList must not be empty.
    /// </summary>
    zyl_dywe_item_stru findYou1(List<zyl_dywe_item_stru> typeItemList, List<zyl_dywe_item_stru> chi) {
        zyl_dywe_item_stru retItem = new zyl_dywe_item_stru();
        retItem.shapeName = "null";
        string colorName = typeItemList[0].colorName;
        for (int i = 0; i < chi.Count; i++) {
            if (chi[i].colorName == colorName)
            {
                bool bHasIn = false;
                for (int k = 0; k < typeItemList.Count; k++) {
                    if (chi[i].colorName == typeItemList[k].colorName && chi[i].shapeName == typeItemList[k].shapeName) {
                        bHasIn = true;
                        break;
                    }
                }
                if (!bHasIn)
                {
                    return chi[i];
                }
            }
        }
        return retItem;
    }
    /// <summary>
    /// Same search as findYou1, but it matches the first repeated type's shape instead of its
    /// colour.
    /// </summary>
    zyl_dywe_item_stru findYou2(List<zyl_dywe_item_stru> typeItemList, List<zyl_dywe_item_stru> chi)
    {
        zyl_dywe_item_stru retItem = new zyl_dywe_item_stru();
        retItem.shapeName = "null";
        string shapeName = typeItemList[0].shapeName;
        for (int i = 0; i < chi.Count; i++)
        {
            if (chi[i].shapeName == shapeName)
            {
                bool bHasIn = false;
                for (int k = 0; k < typeItemList.Count; k++)
                {
                    if (chi[i].colorName == typeItemList[k].colorName && chi[i].shapeName == typeItemList[k].shapeName)
                    {
                        bHasIn = true;
                        break;
                    }
                }
                if (!bHasIn)
                {
                    return chi[i];
                }
            }
        }
        return retItem;
    }
    /// <summary>
    /// Returns the first pool item not already in typeItemList, with no colour or shape constraint;
    /// it gives "null" only when every combination is used.
    /// </summary>
    zyl_dywe_item_stru findYou3(List<zyl_dywe_item_stru> typeItemList, List<zyl_dywe_item_stru> chi)
    {
        zyl_dywe_item_stru retItem = new zyl_dywe_item_stru();
        retItem.shapeName = "null";
        for (int i = 0; i < chi.Count; i++)
        {
            bool bHasIn = false;
            for (int k = 0; k < typeItemList.Count; k++)
            {
                if (chi[i].colorName == typeItemList[k].colorName && chi[i].shapeName == typeItemList[k].shapeName)
                {
                    bHasIn = true;
                    break;
                }
            }
            if (!bHasIn)
            {
                return chi[i];
            }
        }
        return retItem;
    }
    /// <summary>
    /// bOK is the outcome judged by the caller; the tick or cross pops in and hides itself, and the
    /// next question is built straight away.
    /// </summary>
    public void handleCheck(bool bOK) {
        gameObject.transform.Find("checkImg").gameObject.SetActive(true);
        if (bOK)
        {
            m_rightNum++;
            Global.g_playSound("right");
            GameObject.Find("Canvas/GM_DYWE/checkImg").GetComponent<Image>().sprite = Resources.Load<Sprite>("pic/dywe/i_right");
        }
        else
        {
            m_falseNum++;
            Global.g_playSound("false2");
            GameObject.Find("Canvas/GM_DYWE/checkImg").GetComponent<Image>().sprite = Resources.Load<Sprite>("pic/dywe/i_false");
        }
        GameObject.Find("Canvas/GM_DYWE/checkImg").transform.localScale = Vector3.zero;
        GameObject.Find("Canvas/GM_DYWE/checkImg").transform.DOScale(1.0f, 0.3f).OnComplete(() => {
            gameObject.transform.Find("checkImg").gameObject.SetActive(false);
        });
        GameObject.Find("Canvas/GM_DYWE/titlePanel/stats").GetComponent<Text>().text = string.Format("正确 {0}，错误 {1}", m_rightNum, m_falseNum);
        createTimu();
    }
    void OnTime() {
        m_timer--;
        //show Timer
        int minute = m_timer / 60;
        // Splits the remaining seconds into mm:ss, e.g. 59 seconds shows 00:59.
        int second = m_timer - minute * 60;
        GameObject timerObj = GameObject.Find("Canvas/BG/titlePanel/timer");
        GameObject.Find("Canvas/GM_DYWE/titlePanel/timer").GetComponent<Text>().text = string.Format("{0:D2}:{1:D2}", minute, second);

        // A clock sound plays at 5 seconds left; at 0 the tick is cancelled so the finish dialog
        // opens once.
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
       GameObject dlgObj = Global.g_createPrefabWnd("zyl/FINISH_DLG_DYWE");
        // Only the correct count is passed to this dialog.
        dlgObj.GetComponent<zyl_dywe_finishDLG>().init(m_rightNum);
        dlgObj.transform.localScale = Vector3.zero;
        dlgObj.transform.DOScale(1.0f, 0.3f);
        Global.checkMarketComment();
    }
    /// <summary>
    /// Sets the correct count to 20 and opens the finish dialog without playing a round.
    /// </summary>
    public void testClick() {
        m_rightNum = 20;
        showFinishDLG();
    }
    public void backBtnClick() {
        Global.g_playSound("btn_click");
        SceneManager.LoadScene("selectLevel_zyl");
    }

}
