/*
 * Runs one matchstick level: Start picks the level's file from the chapter index, parses it into
 * m_rawData and calls reStart, which resets the stick counters, activates the board handler for
 * the map type and loads the question into it. Each call to checkResult counts one player action.
 * Once exactly the allowed number of sticks has been used, it compares the handler's export with
 * the stored answers, or evaluates it as an equation. A correct result runs showFinishDlg, which
 * unlocks the next level and saves. Global.g_enableInput blocks reStart, onBack and the paid tip
 * while the finish sequence plays.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.SceneManagement;
using DG.Tweening;

public class GM_Main : MonoBehaviour {

    /// <summary>
    /// Set from the name part of the level's rule string: "Add", "Del" or "Move".
    /// </summary>
    public enum RULE_TYPE { RULE_ADD=0, RULE_DEL=1, RULE_MOVE=2 };
    public class RULE {
        public RULE_TYPE ruleType;
        public int num;
    }
    /// <summary>
    /// Holds the allowed (can...) and used (curr...) stick counts for every rule; checkResult
    /// compares only the pair that matches ruleType.
    /// </summary>
    public class ActionInfo {
        public RULE_TYPE ruleType;
        public int canAddStickNum;
        public int currAddStickNum;
        public int canDelStickNum;
        public int currDelStickNum;
        public int canMoveStickNum;
        public int currMoveStickNum;
        public GameObject m_currMoveStick;
        public GameObject m_currPickupObj;
    }
    public ActionInfo m_actionInfo = new ActionInfo();

    ByteDance.Union.AdNative adNative;
    ByteDance.Union.FullScreenVideoAd fullScreenVideoAd;

    // 时间戳
    private int m_timer;
    /// <summary>
    /// Level data parsed from JSON: rule, goal, map_type, question_data, answer_data and timu_des.
    /// </summary>
    private MapHandler.MapDataStruct m_rawData;
	private MapHandler m_mapHandler;
    /// <summary>
    /// Set to zero only in Start, so it keeps counting across restarts of the same level.
    /// </summary>
    private int m_userActionNum;

    // Use this for initialization
    void Start () {
        // Must be true before reStart, which returns at once while input is disabled.
        Global.g_enableInput = true;
        Global.g_bMapEditorMode = false;

        string mapPath = getMapFileNameFromPassNum(UserData.g_currPassNum_match);
        readData(mapPath);
        reStart();

        // Fires every second from the start, so m_timer counts elapsed seconds; it hides the task
        // text and is passed to the finish dialog.
        InvokeRepeating("OnTime", 0, 1);
        m_userActionNum = 0;

        // 设置背景
        int chapterNum = (UserData.g_currPassNum_match - 1) / 100;
        if (chapterNum < 0) chapterNum = 0;
        string image_path = $"gmBG{chapterNum}";
        Sprite sp = Resources.Load<Sprite>("pic/gm_match/"+image_path);
        GameObject.Find("Canvas/BG").GetComponent<Image>().sprite = sp;

        // 初始化广告模块
        GameObject.Find("Canvas/MyADObj").GetComponent<MyAD>().initADSDK();
    }
	
	// Update
	void Update () {
	}

    private string getMapFileNameFromPassNum(int passNum)
    {
        int chapterNum = (passNum - 1) / 100;
        TextAsset asset = Resources.Load($"mapData/chapter{chapterNum}") as TextAsset;
        string txt = asset.text;
        // Splitting on both \r and \n with empty entries removed handles CRLF and LF files, so
        // indexes count only non-empty lines.
        string[] list = txt.Split(new char[] { '\r', '\n' }, System.StringSplitOptions.RemoveEmptyEntries);
        int indexInChapter = passNum % 100;
        if (indexInChapter == 0) indexInChapter = 100;
        string cvtStr = list[indexInChapter - 1];
        return $"mapData/{cvtStr.Split('-')[0]}/{cvtStr.Split('-')[1]}";
    }

	/// <summary>
	/// Shows used/allowed sticks and the icon for the current rule. For shape levels it shows the
	/// goal shape and count; for equation levels it shows txtExp instead.
	/// </summary>
	public void updateTitleInfo()
	{
		string iconStr = "";
		if (m_actionInfo.ruleType == RULE_TYPE.RULE_ADD)
		{
			GameObject.Find("Canvas/BG/titlePanel/txtActionNum").GetComponent<Text>().text = $"{m_actionInfo.currAddStickNum} / {m_actionInfo.canAddStickNum}";
            iconStr = "title_add";
		}
		else if (m_actionInfo.ruleType == RULE_TYPE.RULE_DEL)
		{
			GameObject.Find("Canvas/BG/titlePanel/txtActionNum").GetComponent<Text>().text = $"{m_actionInfo.currDelStickNum} / {m_actionInfo.canDelStickNum}";
            iconStr = "title_del";
		}
		else if (m_actionInfo.ruleType == RULE_TYPE.RULE_MOVE)
		{
			GameObject.Find("Canvas/BG/titlePanel/txtActionNum").GetComponent<Text>().text = $"{m_actionInfo.currMoveStickNum} / {m_actionInfo.canMoveStickNum}";
            iconStr = "title_move";
		}

        {
            Sprite sp = Resources.Load<Sprite>("pic/" + iconStr);
            GameObject.Find("Canvas/BG/titlePanel/imgAction").GetComponent<Image>().sprite = sp;
        }

        // 目标等式
        if (m_rawData.map_type != "Exp")
        {
            gameObject.transform.Find("BG/titlePanel/txtExp").gameObject.SetActive(false);
            // The goal is "SHAPE-count", e.g. "SQUARE-3": the first part picks the icon and the
            // second is shown as text.
            string[] goal_items = m_rawData.goal.Split('-');
            if (goal_items[0] == "SQUARE")
            {
                Sprite sp = Resources.Load<Sprite>("pic/title_square");
                GameObject.Find("Canvas/BG/titlePanel/imgGoal").GetComponent<Image>().sprite = sp;
            }
            else if (goal_items[0] == "TRI")
            {
                Sprite sp = Resources.Load<Sprite>("pic/title_tri");
                GameObject.Find("Canvas/BG/titlePanel/imgGoal").GetComponent<Image>().sprite = sp;
            }
            GameObject.Find("Canvas/BG/titlePanel/txtGoalNum").GetComponent<Text>().text = goal_items[1];
        }
        else
        {
            gameObject.transform.Find("BG/titlePanel/imgGoal").gameObject.SetActive(false);
            gameObject.transform.Find("BG/titlePanel/txtGoalNum").gameObject.SetActive(false);
            GameObject.Find("Canvas/BG/titlePanel/txtExp").SetActive(true);
        }

        // 关卡数
        GameObject.Find("Canvas/BG/bottomPanel/passNumTxt").GetComponent<Text>().text = string.Format("第 {0} 关", UserData.g_currPassNum_match);
	}

    private void updateCoin()
    {
        Text txt = gameObject.transform.Find("BG/bottomPanel/imgCoin/Text").GetComponent<Text>();
        txt.text = UserData.g_jinbiNum.ToString();
    }

	// 读取数据
	void readData(string timuFile){
		// Resources paths carry no file extension; the TextAsset text is parsed as JSON into the
		// level struct.
		TextAsset asset = Resources.Load(timuFile) as TextAsset;
		string txt = asset.text;
		m_rawData = JsonUtility.FromJson<MapHandler.MapDataStruct>(txt);
	}

    // 初始化当前操作控制信息.
	void initActionInfo()
	{
        // The rule is "Name-Count", e.g. "Move-2", which gives RULE_MOVE with 2 moves allowed. An
        // unmatched name leaves ruleType as it was.
        string[] rules = m_rawData.rule.Split('-');
		string ruleName = rules[0].Trim();
        if (ruleName== "Add")
        {
            m_actionInfo.ruleType = RULE_TYPE.RULE_ADD;
        }
        else if (ruleName == "Del")
        {
            m_actionInfo.ruleType = RULE_TYPE.RULE_DEL;
        }
        else if (ruleName == "Move")
        {
            m_actionInfo.ruleType = RULE_TYPE.RULE_MOVE;
        }

        int ruleNum = int.Parse(rules[1].Trim());
        if (m_actionInfo.ruleType == RULE_TYPE.RULE_ADD)
        {
            m_actionInfo.canAddStickNum = ruleNum;
			m_actionInfo.canDelStickNum = 0;
			m_actionInfo.canMoveStickNum = 0;
        }
        else if (m_actionInfo.ruleType == RULE_TYPE.RULE_DEL)
        {
            m_actionInfo.canAddStickNum = 0;
			m_actionInfo.canDelStickNum = ruleNum;
			m_actionInfo.canMoveStickNum = 0;
        }
        else if (m_actionInfo.ruleType == RULE_TYPE.RULE_MOVE)
        {
            // A move rule also fills the delete allowance with the same count.
            m_actionInfo.canAddStickNum = 0;
			m_actionInfo.canDelStickNum = ruleNum;
			m_actionInfo.canMoveStickNum = ruleNum;
        }

        // Used counts start at zero, so a restart begins with a fresh allowance.
        m_actionInfo.currAddStickNum = 0;
        m_actionInfo.currDelStickNum = 0;
        m_actionInfo.currMoveStickNum = 0;
        m_actionInfo.m_currMoveStick = null;

		// A stick still held from the last attempt is destroyed before the reference is cleared.
		if (m_actionInfo.m_currPickupObj != null)
		{
			Destroy(m_actionInfo.m_currPickupObj);
		}
		m_actionInfo.m_currPickupObj = null;
	}

    /// <summary>
    /// Maps map_type to the name of a handler child under timuPanel; an unmatched type returns an
    /// empty string.
    /// </summary>
    private string findHandlerName(string map_type)
	{
		string handlerName = "";
		if (map_type == "Rect2"){
			handlerName = "mapHandler_Rect2";
		} else if (map_type == "Rect3"){
			handlerName = "mapHandler_Rect3";
		}else if (map_type == "Rect4"){
			handlerName = "mapHandler_Rect4";
		}else if (map_type == "Rect5"){
			handlerName = "mapHandler_Rect5";
		}else if (map_type == "Tri2"){
			handlerName = "mapHandler_Tri2";
		}else if (map_type == "Tri3"){
			handlerName = "mapHandler_Tri3";
		}else if (map_type == "Tri4"){
			handlerName = "mapHandler_Tri4";
		}else if (map_type == "Tri5"){
			handlerName = "mapHandler_Tri5";
		}else if (map_type == "Exp"){
            // 根据当前题的
            string exp_str = m_rawData.question_data.Split('=')[0];
            // A left side of at most 3 characters (e.g. "1+2") uses mapHandler_Exp; a longer one
            // (e.g. "12+3") uses mapHandler_Exp2.
            if (exp_str.Length <= 3)
            {
                handlerName = "mapHandler_Exp";
            }
            else
            {
                handlerName = "mapHandler_Exp2";
            }
		}
		return handlerName;
	}

	// 添加题
	IEnumerator createTiMu(){
		string handlerName = findHandlerName(m_rawData.map_type);
		m_mapHandler = GameObject.Find("Canvas/BG/timuPanel/" + handlerName).GetComponent<MapHandler>();
		m_mapHandler.gameObject.SetActive (true);
		// importData runs 0.2 s after the handler is activated; true here versus false in the tip
		// dialog selects the playable board.
		yield return new WaitForSeconds(0.2f);
		m_mapHandler.importData(m_rawData.map_type, m_rawData.question_data, true);
	}

    void OnTime()
    {
        // When the count reaches 6 seconds, the task banner is hidden.
        m_timer++;
        // 去掉提示的任务文字
        if (m_timer == 6)
        {
            removeTaskTxt();
        }
    }

    public void reStart()
    {
        if (Global.g_enableInput == false)
        {
            return;
        }

        Global.g_stopBGMusic();
        Global.g_playSound("begin");

        initActionInfo ();
        // StartCoroutine runs createTiMu up to its first yield immediately, so m_mapHandler is
        // already set when displayTaskTxt reads its type.
        StartCoroutine(createTiMu());
		updateTitleInfo ();
        updateCoin();

        {
            // 飞入效果
            GameObject timuPanel = GameObject.Find("Canvas/BG/timuPanel");
            // A fly-in still running is finished first, so the panel's own place is the destination.
            timuPanel.transform.DOKill(true);
            // The panel is shifted 800 units left, then tweened back to its place over 0.8 s after
            // a 0.5 s delay.
            Vector3 des_v = timuPanel.transform.localPosition;
            Vector3 src_v = des_v + new Vector3(0 - 800, 0, 0);
            timuPanel.transform.localPosition = src_v;
            timuPanel.transform.DOLocalMove(des_v, 0.8f).SetDelay(0.5f);
        }

        // 展示任务文字
        displayTaskTxt();

        Global.g_enableInput = true;
    }

    // 检验当前关卡
    public void checkResult()
    {
        // Every call counts as an action, including ones where the stick count is not yet
        // complete.
        m_userActionNum++;
		updateTitleInfo ();
        // The answer is judged only when the used count equals the allowance exactly; fewer sticks
        // return silently.
        if (m_actionInfo.ruleType == RULE_TYPE.RULE_ADD)
        {
            // 这种情况火柴数没达到要求个数，不做判断
            if (m_actionInfo.currAddStickNum != m_actionInfo.canAddStickNum)
            {
                return;
            }
        }
        else if (m_actionInfo.ruleType == RULE_TYPE.RULE_DEL)
        {
            // 这种情况火柴数没达到要求个数，不做判断
            if (m_actionInfo.currDelStickNum != m_actionInfo.canDelStickNum)
            {
                return;
            }
        }
        else if (m_actionInfo.ruleType == RULE_TYPE.RULE_MOVE)
        {
            // 这种情况火柴数没达到要求个数，不做判断
            if (m_actionInfo.currMoveStickNum != m_actionInfo.canMoveStickNum)
            {
                return;
            }
        }

        bool bAnswer = false;
        if (m_mapHandler.m_type != MapHandler.MAP_TYPE.Exp)
        {
            // 具体的判断关卡是否完成，是需要调用Handler的接口去判断的．
            string exportString = m_mapHandler.exportMapData();
            // Shape boards pass only if the export string matches one of the stored answers
            // exactly.
            for (int i = 0; i < m_rawData.answer_data.Count; i++)
            {
                if (m_rawData.answer_data[i] == exportString)
                {
                    bAnswer = true;
                    break;
                }
            }
        }
        else
        {
            string exportString = m_mapHandler.exportMapData();
            bAnswer = verifyExp(exportString);
        }

        if (bAnswer)
        {
			StartCoroutine(showFinishDlg());
		}
		else
		{
            remaindRestart();
		}
    }

    public void remaindRestart()
    {
        // 晃动一下重来按钮
        GameObject.Find("Canvas/BG/bottomPanel/btnReStart").transform.DOKill(true);
        GameObject.Find("Canvas/BG/bottomPanel/btnReStart").transform.DOShakeScale(0.5f, 1, 10, 90);
        Global.g_playSound("false");
        Global.g_showToast("错误！请点击【重来】按钮");
    }

    /// <summary>
    /// Expects "a&lt;op&gt;b=c". For "6-2=4", the operands are 6 and 2, the result is 4 and the
    /// operator is "-", so 6-2==4 returns true. Any part that fails to parse returns false.
    /// </summary>
    private bool verifyExp(string expStr)
    {
        bool bAnswer = false;

        if (!expStr.Contains("="))
        {
            return false;
        }
        string ansNumStr = expStr.Split('=')[1];
        string preStr = expStr.Split('=')[0];
        string[] arr = preStr.Split('+', '-', '*', '/', '&');
        string aNoStr = arr[0];
        string bNoStr = arr[1];
        int left1 = 0;
        int left2 = 0;
        int right = 0;
        if (!int.TryParse(aNoStr, out left1))
        {
            return false;
        }
        if (!int.TryParse(bNoStr, out left2))
        {
            return false;
        }
        if (!int.TryParse(ansNumStr, out right))
        {
            return false;
        }

        // 获取运算符
        string sym_str = "";
        // Collects every character that is not a digit or a space, so two operators such as "+-"
        // match no case and give false.
        for (int i = 0; i < preStr.Length; i++)
        {
            if (preStr[i] >= '0' && preStr[i] <= '9')
            {
                continue;
            }

            if (preStr[i]==' '){
				continue;
			}

            sym_str += preStr[i].ToString();
        }

        if (sym_str == "+")
        {
            bAnswer = ((left1 + left2) == right);
        }
        else if (sym_str == "-")
        {
            bAnswer = ((left1 - left2) == right);
        }
        else if (sym_str == "*")
        {
            bAnswer = ((left1 * left2) == right);
        }
        else if (sym_str == "/")
        {
            // A zero divisor gives false, and division truncates, so "7/2=3" passes.
            bAnswer = (left2 != 0 && (left1 / left2) == right);
        }
        return bAnswer;
    }

    // 展示统计成绩
    public IEnumerator showFinishDlg()
    {
        // Input stays disabled for the whole 4 s sequence and is enabled again after the dialog
        // slides in.
        Global.g_enableInput = false;
        yield return new WaitForSeconds(0.5f);
        Global.g_playSound("huanhu");

        // Stopping the timer freezes m_timer at the solve time shown in the dialog.
        CancelInvoke("OnTime");

        bool bfirst = false;
        // Unlocks only when this is the highest open level: playing 12 with 12 open gives 13>12,
        // so 13 is unlocked and saved; replaying 5 with 13 open changes nothing.
        if (UserData.g_currPassNum_match + 1 > UserData.g_currEnablePassNum_match)
        {
            bfirst = true;
            UserData.g_currEnablePassNum_match = UserData.g_currPassNum_match + 1;
            UserData.writeData();
        }

        GameObject dlg = GameObject.Find("Canvas/FINISH_DLG");

        int maxActionNum = 0;
        if (m_actionInfo.ruleType == RULE_TYPE.RULE_ADD)
        {
            maxActionNum = m_actionInfo.canAddStickNum;
        }
        else if (m_actionInfo.ruleType == RULE_TYPE.RULE_DEL)
        {
            maxActionNum = m_actionInfo.canDelStickNum;
        }
        else if (m_actionInfo.ruleType == RULE_TYPE.RULE_MOVE)
        {
            // A move rule allows twice its count, e.g. Move-2 allows 4 actions before bFalseAction
            // is set.
            maxActionNum = m_actionInfo.canMoveStickNum * 2;
        }

        bool bFalseAction = false;
        if(m_userActionNum > maxActionNum)
        {
            bFalseAction = true;
        }

        yield return new WaitForSeconds(3.5f);
        dlg.GetComponent<FinishDlg>().init(bfirst, m_timer, bFalseAction);
        // The dialog starts 1500 units above the centre and slides down over 1 s.
        dlg.transform.localPosition = Vector3.zero + new Vector3(0, 1500, 0);
        dlg.transform.DOLocalMove(Vector3.zero, 1);
        Global.g_playSound("finish");
        Global.g_enableInput = true;
    }

    public void onBack()
    {
        if (Global.g_enableInput == false)
        {
            return;
        }

        Global.g_playSound("btn_click");
        SceneManager.LoadScene("match_selectLevel");
    }

    public void onMarket()
    {
        // After the market call, 50 coins are added and saved, and the coin label is refreshed.
        Global.g_marketClick();
        UserData.g_jinbiNum += 50;
        UserData.writeData();
        updateCoin();
    }

    public void displayTaskTxt()
    {
        // The task banner drops in from 200 units above over 0.2 s. Its note depends on
        // m_mapHandler, which must already be set.
        GameObject obj = gameObject.transform.Find("BG/titlePanel/imgTask").gameObject;
        obj.SetActive(true);
        Vector3 v = obj.transform.localPosition;
        obj.transform.localPosition = v + new Vector3(0, 200, 0);
        obj.transform.DOLocalMove(v, 0.2f);

        GameObject.Find("Canvas/BG/titlePanel/imgTask/txt").GetComponent<Text>().text = m_rawData.timu_des;

        if (m_mapHandler.m_type == MapHandler.MAP_TYPE.Exp)
        {
            GameObject.Find("Canvas/BG/titlePanel/imgTask/note").SetActive(true);
            GameObject.Find("Canvas/BG/titlePanel/imgTask/note").GetComponent<Text>().text = "特别注意：  除法运算符用  /  来表示";
        }
        else
        {
            GameObject.Find("Canvas/BG/titlePanel/imgTask/note").SetActive(true);
            GameObject.Find("Canvas/BG/titlePanel/imgTask/note").GetComponent<Text>().text = "特别注意：所有火柴必须用在要求形成的图形中";
        }
    }

    public void removeTaskTxt()
    {
        GameObject.Find("Canvas/BG/titlePanel/imgTask").SetActive(false);
    }

    public void showFreeTipDlg()
    {
        // The reward ad starts loading before the prompt appears; "yes" calls lookRewardAD to show
        // it and "no" does nothing.
        GameObject.Find("Canvas/MyADObj").GetComponent<MyAD>().loadRewardAD("match_tip");
        CommonUI.showMessageBoxYesOrNo("观看视频将免费获取提示，您是否同意？", lookRewardAD, cancelLookRewardAD);
    }

    void cancelLookRewardAD()
    {
    }

    void lookRewardAD()
    {
        GameObject.Find("Canvas/MyADObj").GetComponent<MyAD>().showRewardAD();
    }

    /// <summary>
    /// A paid tip costs 5 coins. The saved balance drops at once, but the label updates only when
    /// the -5 float finishes. Without enough coins, a hint panel slides up to the title's height
    /// and then slides off to the right after 4 s.
    /// </summary>
    public void showTipDlg()
	{
        if (Global.g_enableInput == false)
        {
            return;
        }

        Global.g_playSound("btn_click");

        int needCoinNum = 5;
        if (UserData.g_jinbiNum >= needCoinNum)
        {
            Global.g_playSound("money");
            UserData.g_jinbiNum -= needCoinNum;
            UserData.writeData();

            GameObject costObj = gameObject.transform.Find("BG/bottomPanel/costTxt").gameObject;
            costObj.SetActive(true);
            costObj.GetComponent<Text>().text = (0 - needCoinNum).ToString();
            costObj.transform.localPosition = new Vector3(-5, 0, 0);
            costObj.transform.DOLocalMove(costObj.transform.localPosition + new Vector3(0, 100, 0), 1).OnComplete(() =>
            {
                updateCoin();
                costObj.SetActive(false);
            });

            onlyShowTipDlg();
        }
        else
        {
            // 拉出提示
            GameObject tipObj = gameObject.transform.Find("BG/tipPanel").gameObject;
            float des_y = gameObject.transform.Find("BG/titlePanel").localPosition.y;

            // Killing earlier tweens lets a repeated tap restart the slide from the bottom.
            DOTween.Kill(tipObj.transform);
            tipObj.SetActive(true);
            tipObj.transform.localPosition = new Vector3(0, -557, 0);
            tipObj.transform.DOLocalMove(new Vector3(0, des_y, 0), 1).OnComplete(() =>
            {
                tipObj.transform.DOLocalMove(new Vector3(1000, des_y, 0), 1).SetDelay(4);
            });
        }
    }

    public void onlyShowTipDlg()
    {
        StartCoroutine(showTipDlgInternal());
    }

    IEnumerator showTipDlgInternal()
    {
        // The dialog's own handler copy shows the first stored answer, imported with false as the
        // last argument.
        GameObject dlg = GameObject.Find("Canvas/TIP_DLG");
        dlg.transform.localPosition = Vector3.zero + new Vector3(0, 1500, 0);
        dlg.transform.DOLocalMove(Vector3.zero, 0.5f);

        string handlerName = findHandlerName(m_rawData.map_type);
        MapHandler maphandler = dlg.transform.Find("timuPanel/" + handlerName).GetComponent<MapHandler>();
        maphandler.gameObject.SetActive(true);
        yield return new WaitForSeconds(0.2f);
        string timu_str = m_rawData.answer_data[0];
        maphandler.importData(m_rawData.map_type, timu_str, false);
    }

    public void closeTipDlg()
    {
        GameObject dlg = GameObject.Find("Canvas/TIP_DLG");
        // Parks the dialog 2500 units up; opening it again starts from 1500 and slides down to the
        // centre.
        Vector3 v = Vector3.zero + new Vector3(0, 2500, 0);
        dlg.transform.DOLocalMove(v, 0.5f);
    }
}
