/*
 * Runs a Schulte-grid round. It builds an N-by-N board of block prefabs with the numbers 1 to N²
 * scattered at random, times the player tapping them in order, and hands the finishing time to the
 * result dialog. restart rebuilds the board through init, then either plays a four-step countdown
 * that reveals the numbers and starts the timer, or waits for a first tap to do so.
 * m_currNeedNumber drives the round: 0 means not started, otherwise it holds the next value to
 * tap. Grid size and options come from UserData, with the normal or test (CEYAN) mode chosen in
 * Global.
 */
using DG.Tweening;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;

using System;
using System.IO;

public class shuerte_gm : MonoBehaviour
{
	public int m_timer = 0;

	const int maxKind = 10;

	public List<GameObject> m_initBlocksList;		//所有初始生成的棋盘

	/// <summary>
	/// blockClickHandle treats a tap while this is 0 as the start tap, not as a guess.
	/// </summary>
	public int m_currNeedNumber = 0;
	/// <summary>
	/// This value goes to the test-mode result dialog as the error count that can void the round,
	/// and init resets it.
	/// </summary>
	public int m_falseNumber = 0;

	// Use this for initialization
	void Start()
	{
		GameObject.Find("Canvas/MyADObj").GetComponent<MyAD>().initADSDK();


		restart();
	}

	// Update is called once per frame
	void Update()
	{
	}


	int getSizeKind()
    {
		int kind = 0;
		if (Global.g_schulteGameMode == Schulte_GameMode.SCHULTE_GAME_CEYAN)
		{
			kind = UserData.g_settingInfoCeyan.m_sizeKind;
		}
		else
		{
			kind = UserData.g_settingInfo.m_sizeKind;
		}

		return kind;
	}

	/// <summary>
	/// Returns the cell size for each grid width. The board spans about 696 units, so a wider grid
	/// gets a smaller step. A size outside the listed constants returns 0, which puts every block
	/// at the same corner point.
	/// </summary>
	int getStepLength(int sizeKind)
    {
		int stepLength = 0;
		if (sizeKind == MySizeKind.SIZE_THREE)
		{
			stepLength = 232;
		}
		else if (sizeKind == MySizeKind.SIZE_FOUR)
		{
			stepLength = 174;
		}
		else if (sizeKind == MySizeKind.SIZE_FIVE)
		{
			stepLength = 139;
		}
		else if (sizeKind == MySizeKind.SIZE_SIX)
		{
			stepLength = 116;

		}
		else if (sizeKind == MySizeKind.SIZE_SEVEN)
		{
			stepLength = 99;

		}
		else if (sizeKind == MySizeKind.SIZE_EIGHT)
		{
			stepLength = 87;

		}
		else if (sizeKind == MySizeKind.SIZE_NINE)
		{
			stepLength = 78;

		}
		else if (sizeKind == MySizeKind.SIZE_TEN)
		{
			stepLength = 70;

		}

		return stepLength;
	}

	//生成N个初始坐标,同时生成N个块,随机数字标记,最后创建所有的块
	void createTimu()
	{
		int sizeKind = getSizeKind();

		int stepLength = getStepLength(sizeKind);

		// Old blocks are destroyed first so that restarts and size changes don't leave the
		// previous board behind.
		for (int i = 0; i < m_initBlocksList.Count; i++)
		{
			GameObject.Destroy(m_initBlocksList[i]);
		}
		m_initBlocksList.Clear();

		//生成块
		//从从上到下,从左到右
		for (int i = 0; i < sizeKind; i++)
		{
			for (int j = 0; j < sizeKind; j++)
			{

				GameObject tmpObj = GameObject.Instantiate(Resources.Load("prefabs/shuerte/shuerte_block")) as GameObject;
				tmpObj.transform.parent = GameObject.Find("Canvas/BG/timuPanel/blockPanel").transform;
				tmpObj.transform.localScale = Vector3.one;

				//初始化数据
				tmpObj.GetComponent<shuerte_Block>().init(sizeKind,stepLength);
				placeBoxByIndex(tmpObj,  j,  i, stepLength);

				m_initBlocksList.Add(tmpObj);
			}
		}

		int nLength = m_initBlocksList.Count;

		int[] xuhaoArr = new int[nLength];
		//随机乱序[0-n-1]
		for (int i = 0; i < nLength; i++)
		{
			xuhaoArr[i] = i;
		}
		// xuhaoArr becomes a random permutation of list indices. The value at position i picks the
		// block that receives number i + 1.
		Global.g_randomArr(ref xuhaoArr, nLength);

		//设置初始值
		for (int i = 0; i < m_initBlocksList.Count; i++)
		{
			//第一次绘制
			m_initBlocksList[xuhaoArr[i]].GetComponent<shuerte_Block>().drawBlock(true);
			// For example, with N = 3, if xuhaoArr[0] is 5, the block at row 1, column 2 gets
			// number 1.
			m_initBlocksList[xuhaoArr[i]].GetComponent<shuerte_Block>().setNumber(i + 1,false);
		}



		// The panel is half transparent during setup. Both start routines turn it gray when play
		// begins.
		GameObject.Find("Canvas/BG/timuPanel/blockPanel").GetComponent<Image>().color = new Color(1, 1, 1, 0.5f);
	}


	//仅仅根据左上角的原点位置和当前格子的position计算出摆放格子的坐标,并且将格子摆放到界面上
	void placeBoxByIndex(GameObject blockObj, int posIndexX, int posIndexY,int stepLen)
	{
		// stepLen / 2 is integer division, so an odd step such as 139 gives an offset of 69. With
		// step 232 the first cell centre is (-232, 232), and cell (2, 1) lands at (232, 0).
		Vector3 beginPos = new Vector3(-348f, 348f) + new Vector3(stepLen / 2, 0 - stepLen / 2, 0); //        计算得到左上角格子的坐标

		Vector3 targetLocalPos = beginPos + new Vector3(posIndexX * stepLen, 0 - posIndexY * stepLen, 0);

		blockObj.transform.localPosition = targetLocalPos;

	}

	//生成棋盘,生成标题
	public void init()
	{
		// Both counters are reset before the rebuild so that the next tap starts a fresh round.
		m_falseNumber = 0;

		m_currNeedNumber = 0;

		// Test mode hides the stats button and locks the size buttons. The start routines
		// re-enable the size buttons only in normal mode.
		if (Global.g_schulteGameMode == Schulte_GameMode.SCHULTE_GAME_CEYAN)
		{
			GameObject.Find("Canvas/BG/bottomPanel/btnStats").SetActive(false);

			GameObject.Find("Canvas/BG/bottomPanel/addBtn").GetComponent<Button>().interactable = false;
			GameObject.Find("Canvas/BG/bottomPanel/subBtn").GetComponent<Button>().interactable = false;
		}

		createTimu();
		initTipTxt();
		// Stops any timer left from the previous round. It starts again on the first tap or after
		// the countdown.
		GameObject.Find("Canvas/BG/titlePanel/timer").GetComponent<TimeCounter>().OnStop();

		GameObject.Find("Canvas/MyADObj").GetComponent<MyAD>().loadIntersitiAD();
	}

	public void restart()
	{
		// Any open result dialog is dismissed before the new board is built.
		GameObject.Find("Canvas/FINISH_DLG").GetComponent<shuerte_FinishDlg>().internalClose();

		Global.g_enableInput = true;

		init();

		//如果是非倒数模式倒计时模式
		if (Global.g_enableInput)
		{
			Global.g_stopBGMusic();

			// Input stays off during the countdown, and the restart, add and sub buttons are
			// locked until the round begins.
			Global.g_enableInput = false;

			GameObject.Find("Canvas/BG/bottomPanel/btnReStart").GetComponent<Button>().interactable = false;
			GameObject.Find("Canvas/BG/bottomPanel/addBtn").GetComponent<Button>().interactable = false;
			GameObject.Find("Canvas/BG/bottomPanel/subBtn").GetComponent<Button>().interactable = false;

			// The countdown setting is read from the normal settings, even in test mode.
			if (UserData.g_settingInfo.m_countDown == 1)
			{
				StartCoroutine(startAnimation());
			}
			else
			{
				// Without the countdown, the board is shown with its numbers hidden, and the first
				// tap on any block starts the round in blockClickHandle.
				startAnimation2();
			}
		}
	}

	void initTipTxt()
	{
		int kind = 0;

		if (Global.g_schulteGameMode == Schulte_GameMode.SCHULTE_GAME_CEYAN)
		{
			kind = UserData.g_settingInfoCeyan.m_sizeKind;
		}
		else
		{
			kind = UserData.g_settingInfo.m_sizeKind;
		}

		GameObject.Find("Canvas/BG/titlePanel/timer").GetComponent<Text>().text = "00:00:00";
		GameObject.Find("Canvas/BG/titlePanel/tipNum").GetComponent<Text>().text = getBlockDisplayText(m_currNeedNumber);
		GameObject.Find("Canvas/BG/bottomPanel/tipStr").GetComponent<Text>().text = string.Format("方格{0}X{1}", kind, kind);
	}

	public void cancelOnTime()
	{
		CancelInvoke("OnTime");
	}

	public void onBack()
	{
		Global.g_playSound("btn_click");

		if (Global.g_schulteGameMode == Schulte_GameMode.SCHULTE_GAME_NORMAL)
		{
			SceneManager.LoadScene("setting");
			return;
		}

		SceneManager.LoadScene("selectLevel_shuerte");

	}

	void OnTime()
	{
	}

	public void updateCurrTip()
	{
		GameObject.Find("Canvas/BG/titlePanel/tipNum").GetComponent<Text>().text = getBlockDisplayText(m_currNeedNumber);
	}

	//0=start 1=取消倒计时,1=显示四个方格,2=显示数字,3=开始
	IEnumerator startAnimation()
	{
		Transform obj = GameObject.Find("Canvas/BG/timuPanel/mText").transform;
		Color color = obj.GetComponent<Image>().color;

		GameObject.Find("Canvas/BG/titlePanel/tipImg").transform.localPosition += new Vector3(-1500, 0, 0);
		GameObject.Find("Canvas/BG/titlePanel/tipImg").transform.DOLocalMoveX(0, 0.3f);
		// Four one-second steps show sprites tt1 to tt4. Each sprite scales up to 3 and fades out
		// during its last half second. Steps 0 to 2 beep, and step 3 plays the start sound and
		// slides the hint image away.
		for (int i = 0; i < 4; i++)
		{
			if (i == 3)
			{
				GameObject.Find("Canvas/BG/titlePanel/tipImg").transform.DOLocalMoveX(1500, 0.3f);
				Global.g_playSound("begin");
			}
			else
			{
				Global.g_playSound("bbb");
			}


			obj.transform.localScale = Vector3.zero;
			obj.GetComponent<Image>().color = new Color(color.r, color.g, color.b, 1);
			obj.GetComponent<Image>().sprite = Resources.Load<Sprite>(string.Format("pic/gm_shuerte/tt{0}", ( i + 1)));

			obj.transform.DOScale(3, 1);

			obj.GetComponent<Image>().DOFade(0, 0.5f).SetDelay(0.5f);

			yield return new WaitForSeconds(1);
		}

		obj.transform.localScale = Vector3.zero;

		GameObject.Find("Canvas/BG/timuPanel/blockPanel").GetComponent<Image>().color = Color.gray;

		for (int i = 0; i < m_initBlocksList.Count; i++)
		{
			m_initBlocksList[i].GetComponent<shuerte_Block>().drawBlock(false);
			m_initBlocksList[i].GetComponent<shuerte_Block>().displayNumber(true);

		}

		Global.g_enableInput = true;

		GameObject.Find("Canvas/BG/bottomPanel/btnReStart").GetComponent<Button>().interactable = true;

		if (Global.g_schulteGameMode == Schulte_GameMode.SCHULTE_GAME_NORMAL)
		{
			GameObject.Find("Canvas/BG/bottomPanel/addBtn").GetComponent<Button>().interactable = true;
			GameObject.Find("Canvas/BG/bottomPanel/subBtn").GetComponent<Button>().interactable = true;
		}
		

		GameObject.Find("Canvas/BG/titlePanel/timer").GetComponent<TimeCounter>().StartCount(true);

		// m_currNeedNumber is set to 1 only after the countdown, so the first tap counts as a real
		// guess rather than the start tap.
		m_currNeedNumber = 1;
		updateCurrTip();
	}

	//不显示布局,不显示布局数字
	void startAnimation2()
	{
		GameObject.Find("Canvas/BG/timuPanel/blockPanel").GetComponent<Image>().color = Color.gray;

		for (int i = 0; i < m_initBlocksList.Count; i++)
		{
			m_initBlocksList[i].GetComponent<shuerte_Block>().drawBlock(false);

		}

		Global.g_enableInput = true;

		// Restart stays locked until the first tap starts the timer.
		GameObject.Find("Canvas/BG/bottomPanel/btnReStart").GetComponent<Button>().interactable = false;

		GameObject.Find("Canvas/BG/titlePanel/tipStr").GetComponent<Text>().text = "点击任意方格开始";

		updateCurrTip();
	}

	public void blockClickHandle(GameObject obj)
	{
		// This is the start tap: it reveals all numbers and starts the timer without checking
		// which block was tapped.
		if (m_currNeedNumber == 0)
		{
			for (int i = 0; i < m_initBlocksList.Count; i++)
			{
				m_initBlocksList[i].GetComponent<shuerte_Block>().displayNumber(true);
			}

			m_currNeedNumber = 1;
			GameObject.Find("Canvas/BG/titlePanel/tipStr").GetComponent<Text>().text = "当前寻找";
			GameObject.Find("Canvas/BG/titlePanel/timer").GetComponent<TimeCounter>().StartCount(true);
			GameObject.Find("Canvas/BG/bottomPanel/btnReStart").GetComponent<Button>().interactable = true;
			if (Global.g_schulteGameMode == Schulte_GameMode.SCHULTE_GAME_NORMAL)
			{
				GameObject.Find("Canvas/BG/bottomPanel/addBtn").GetComponent<Button>().interactable = true;
				GameObject.Find("Canvas/BG/bottomPanel/subBtn").GetComponent<Button>().interactable = true;
			}
			updateCurrTip();
			return;
		}

		int sizeKind = 0;
		if (Global.g_schulteGameMode == Schulte_GameMode.SCHULTE_GAME_CEYAN)
		{
			sizeKind = UserData.g_settingInfoCeyan.m_sizeKind;
		}
		else
		{
			sizeKind = UserData.g_settingInfo.m_sizeKind;
		}

		shuerte_Block blockScript = obj.GetComponent<shuerte_Block>();

		if (blockScript.m_number == m_currNeedNumber)
		{
			blockScript.onOk(Global.g_schulteGameMode);

			// Reaching N² (for example 25 on a 5-by-5 board) ends the round. The mode-specific
			// dialog opens by name through Invoke after 0.5 seconds, and m_currNeedNumber stays at
			// N².
			if (m_currNeedNumber >= (sizeKind*sizeKind))
			{
				GameObject.Find("Canvas/BG/titlePanel/timer").GetComponent<TimeCounter>().OnStop();

				if (Global.g_schulteGameMode == Schulte_GameMode.SCHULTE_GAME_NORMAL)
				{
					Invoke("showFinishDlg", 0.5f);
					
				}
				else if (Global.g_schulteGameMode == Schulte_GameMode.SCHULTE_GAME_CEYAN)
				{
					Invoke("showFinishDlgForTestMode", 0.5f);
				}
				
				return;
			}


			m_currNeedNumber = m_currNeedNumber + 1;
			updateCurrTip();


			// In DAOLIU mode every correct tap reshuffles the block positions. In MATCH_WORD mode
			// the numbers are hidden once, right after 1 is found. Both checks read the normal
			// settings and apply only in normal play.
			if (UserData.g_settingInfo.m_execMode == MyExecMode.DAOLIU_MODE && Global.g_schulteGameMode == Schulte_GameMode.SCHULTE_GAME_NORMAL)
			{
				rePlace();

				return;
			}
			else if(UserData.g_settingInfo.m_execMode == MyExecMode.MATCH_WORD_MODE && Global.g_schulteGameMode == Schulte_GameMode.SCHULTE_GAME_NORMAL)
            {
				if (m_currNeedNumber == 2)
				{
					hideBoxDisplay();
					return;
				}
			}

	
		}
		else
		{

			// A wrong tap leaves m_currNeedNumber unchanged, and the block's onFalse decides how
			// the error is shown.
			blockScript.onFalse();

		}

	}

	//1-第一个点击掩盖数字
	void hideBoxDisplay()
    {
		for (int i = 0; i < m_initBlocksList.Count; i++)
		{
			m_initBlocksList[i].GetComponent<shuerte_Block>().displayNumber(false);
		}
	}

	/// <summary>
	/// Moves blocks, not numbers. Each cell, taken in row-major order, receives a randomly chosen
	/// block, so every block keeps its number and list index while its position changes.
	/// </summary>
	void rePlace()
	{
		int length = m_initBlocksList.Count;


		int[] xuhaoArr = new int[length];

		//随机乱序[0-n-1]
		for (int i = 0; i < length; i++)
		{
			xuhaoArr[i] = i;
		}
		Global.g_randomArr(ref xuhaoArr, length);

		int sizeKind = 0; 
		sizeKind = getSizeKind();

		int stepLength = getStepLength(sizeKind);

		//生成块
		//从从上到下,从左到右
		int boxIndex = 0;
		for (int y = 0; y < sizeKind; y++)
		{
			for (int x = 0; x < sizeKind; x++)
			{
				int index = xuhaoArr[boxIndex++];
				placeBoxByIndex(m_initBlocksList[index], x, y, stepLength);

			}
		}
	}

	void saveFinishData(string txtSpendTime)
	{
		int hour = System.DateTime.Now.Hour;
		int min = System.DateTime.Now.Minute;
		int second = System.DateTime.Now.Second;

		int year = System.DateTime.Now.Year;
		int month = System.DateTime.Now.Month;
		int day = System.DateTime.Now.Day;


		// Each record is one line: a zero-padded year/month/day hour:minute:second timestamp, a
		// bar, then the spent time string.
		string currTime = string.Format("{0:D4}/{1:D2}/{2:D2} {3:D2}:{4:D2}:{5:D2}",year,month,day, hour, min, second) + "|" + txtSpendTime;

		string statsFileName = "statsData";
		if(UserData.g_settingInfo.m_execMode == MyExecMode.DAOLIU_MODE)
        {
			statsFileName = "statsData_1_";
        }
		else if (UserData.g_settingInfo.m_execMode == MyExecMode.MATCH_WORD_MODE)
		{
			statsFileName = "statsData_2_";
		}

		// The file name carries the mode prefix and the grid size, so DAOLIU mode at size 5 writes
		// statsData_1_5.json. An existing file is appended to and a missing one is created.
		string statsDataFilePath = Application.persistentDataPath + string.Format("/{0}{1}.json",statsFileName, UserData.g_settingInfo.m_sizeKind);


		StreamWriter sw;

		if (File.Exists(statsDataFilePath))
		{
			sw = File.AppendText(statsDataFilePath);

		}
		else
		{
			sw = File.CreateText(statsDataFilePath);
		}

		sw.WriteLine(currTime);
		sw.Close();


		// The total exercise count is persisted under exer_num after each normal-mode finish.
		UserData.g_exerNum++;
		PlayerPrefs.SetInt("exer_num", UserData.g_exerNum);
	}

	void showFinishDlg()
	{
		Global.g_playSound("finish");

		Global.g_enableInput = true;

		GameObject finishDlg = GameObject.Find("Canvas/FINISH_DLG");

		float currSpendTime = GameObject.Find("Canvas/BG/titlePanel/timer").GetComponent<TimeCounter>().m_timeSpend;

		// Takes the whole seconds from m_timeSpend formatted to three decimals and appends
		// TimeCounter.milSecond() after a dot. For example, 12.3456 gives "12" before the dot.
		// shuerte_FinishDlg parses this string back to a float, so it must stay numeric.
		string oldTime = String.Format("{0:F3}", currSpendTime).Split('.')[0] + "." + GameObject.Find("Canvas/BG/titlePanel/timer").GetComponent<TimeCounter>().milSecond();

		// Only normal play saves stats; showFinishDlgForTestMode writes nothing to disk.
		saveFinishData(oldTime);

		finishDlg.GetComponent<shuerte_FinishDlg>().init(oldTime);
		finishDlg.transform.SetAsLastSibling();

		// With the countdown on, the dialog slides down from 1500 units above; otherwise it snaps
		// straight into place.
		if (UserData.g_settingInfo.m_countDown == 1)
		{
			finishDlg.transform.localPosition = Vector3.zero + new Vector3(0, 1500, 0);
			finishDlg.transform.DOLocalMove(Vector3.zero, 0.5f);
		}
		else
		{
			finishDlg.transform.localPosition = Vector3.zero;
		}

		Global.checkMarketComment();
	}

	void showFinishDlgForTestMode()
	{
		Global.g_enableInput = true;

		GameObject finishDlg = GameObject.Find("Canvas/FINISH_DLG_TESTMODE");

		float currSpendTime = GameObject.Find("Canvas/BG/titlePanel/timer").GetComponent<TimeCounter>().m_timeSpend;

		string oldTime = String.Format("{0:F3}", currSpendTime).Split('.')[0] + "." + GameObject.Find("Canvas/BG/titlePanel/timer").GetComponent<TimeCounter>().milSecond();

		finishDlg.GetComponent<shuerte_FinishDlg>().initForCeyanMode(oldTime, m_falseNumber);
		finishDlg.transform.SetAsLastSibling();

		if (UserData.g_settingInfo.m_countDown == 1)
		{
			finishDlg.transform.localPosition = Vector3.zero + new Vector3(0, 1500, 0);
			finishDlg.transform.DOLocalMove(Vector3.zero, 0.5f);
		}
		else
		{
			finishDlg.transform.localPosition = Vector3.zero;
		}

		Global.checkMarketComment();
	}

	//显示成绩统计
	public void showStatsDlg()
	{
		GameObject dlgObj = GameObject.Find("Canvas/Stats_DLG");

		// The dialog is created from the prefab on first use and renamed so the next Find reuses
		// it instead of creating another.
		if (dlgObj == null)
		{
			dlgObj = GameObject.Instantiate(Resources.Load("prefabs/Stats_DLG")) as GameObject;
			dlgObj.transform.parent = GameObject.Find("Canvas").transform;
			dlgObj.transform.localScale = Vector3.one;
			dlgObj.name = "Stats_DLG";
		}

		dlgObj.GetComponent<shuerte_StatsDLG>().show();
		dlgObj.transform.SetAsLastSibling();
		dlgObj.transform.localPosition = Vector3.zero + new Vector3(0, 1500, 0);
		dlgObj.transform.DOLocalMove(Vector3.zero, 0.5f);
	}



	//增加难度###################################################################
	public void addSizeClick()
    {
		if (!Global.g_enableInput)
		{
			return;
		}

		// The size buttons change only the normal settings, bounded by maxKind above and
		// SIZE_THREE below. Each change is saved and rebuilds the board through init without a
		// countdown, leaving m_currNeedNumber at 0 so the next block tap starts the round.
		if (UserData.g_settingInfo.m_sizeKind >= maxKind)
		{
			Global.g_showToast("真没有了，老大", new Vector3(0, -3, 0));
			return;
		}

		UserData.g_settingInfo.m_sizeKind = UserData.g_settingInfo.m_sizeKind + 1;
		UserData.saveSizeKindOption();

		init();
	}

	//减少难度
	public void subSizeClick()
	{
		if (!Global.g_enableInput)
		{
			return;
		}

		if (UserData.g_settingInfo.m_sizeKind <= MySizeKind.SIZE_THREE)
		{
			Global.g_showToast("真没有了，老大", new Vector3(0, -3, 0));
			return;
		}

		UserData.g_settingInfo.m_sizeKind = UserData.g_settingInfo.m_sizeKind - 1;
		UserData.saveSizeKindOption();

		init();
	}

	//游戏帮助
	public void showHelpDlg()
	{
		if (!Global.g_enableInput)
		{
			return;
		}

		Global.g_playSound("btn_click");

		GameObject dlgObj = GameObject.Find("Canvas/HELP_DLG");

		dlgObj.GetComponent<shuerte_helpDlg>().Init(2);
		dlgObj.transform.SetAsLastSibling();
		dlgObj.transform.localPosition = Vector3.zero + new Vector3(0, 1500, 0);
		dlgObj.transform.DOLocalMove(Vector3.zero, 0.5f);

	}

	//游戏设置
	public void showSetDlg()
	{
		if (!Global.g_enableInput)
		{
			return;
		}

		Global.g_playSound("btn_click");

		GameObject dlgObj = GameObject.Find("Canvas/SET_DLG");

		dlgObj.GetComponent<shuerte_SetDlg>().Init();
		dlgObj.transform.SetAsLastSibling();
		dlgObj.transform.localPosition = Vector3.zero + new Vector3(0, 1500, 0);
		dlgObj.transform.DOLocalMove(Vector3.zero, 0.5f);
	}

	string getBlockDisplayText(int number)
    {
		// 0 means no round is running, so the tip is left blank.
		if (number == 0)
		{
			return "";
		}

		string strArr = "ABCDEFGHIJKLMNOPQRSTUVWXYZ";
		string strBlock = "";

		// Letters replace numbers only in normal play with m_blockKind 1 and a size up to
		// SIZE_FIVE. Number 1 shows A and number 25 shows Y.
		if (Global.g_schulteGameMode == Schulte_GameMode.SCHULTE_GAME_NORMAL && UserData.g_settingInfo.m_sizeKind <= MySizeKind.SIZE_FIVE && UserData.g_settingInfo.m_blockKind == 1)
		{
			strBlock = string.Format("{0}", strArr[number - 1]);
		}
		else
		{
			strBlock = string.Format("{0}", number);
		}

		return strBlock;
	}

	//错误警告
	public void warning()
    {
		for (int i = 0; i < m_initBlocksList.Count; i++)
		{
			m_initBlocksList[i].GetComponent<shuerte_Block>().waring();
		}
	}

}
