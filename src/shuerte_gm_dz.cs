/*
 * Runs a two-player Schulte race on one screen. Each player gets a 5x5 grid of blocks numbered in
 * shuffled positions, with player 1's grid rotated 180 degrees. restart rebuilds both grids and
 * shows the ready dialog. Once both players press ready, beginStart hides the dialog, starts the
 * shared timer and reveals the blocks. blockClickHandle tells the players apart by the panel
 * holding the clicked block and advances that player's expected number on a correct tap. The first
 * to reach 25 sets m_winIndex and opens the finish dialog.
 */
using UnityEngine;
using System;
using System.Collections;
using System.Collections.Generic;
using UnityEngine.SceneManagement;
using UnityEngine.UI;
using DG.Tweening;

public class shuerte_gm_dz : MonoBehaviour
{
	public int m_timer;

	/// <summary>
	/// Upper bound for the size kind in addSizeClick.
	/// </summary>
	const int maxKind = 10;

	public List<GameObject> m_initBlocksListPlayer1;
	public List<GameObject> m_initBlocksListPlayer2;

	/// <summary>
	/// Next number each player must tap; 0 after init until beginStart sets it to 1, while
	/// createTimu numbers blocks from 1 upward.
	/// </summary>
	public int m_currNeedNumberPlayer1=0;
	public int m_currNeedNumberPlayer2=0;

	/// <summary>
	/// Set by the ready buttons; beginStart runs once both are true.
	/// </summary>
	bool m_player1Ready=false;
	bool m_player2Ready=false;

	void Start ()
	{
		//画出N*N个用来遮住原始显示的块
		restart();
	}
	void Update ()
	{
	}
	void createTimu()
	{
		//create new
		int size = 5;
		int blockSize=110;
		//delete
		for(int i=0;i<m_initBlocksListPlayer1.Count;i++)
		{
			UnityEngine.Object.Destroy(m_initBlocksListPlayer1[i]);
		}
		m_initBlocksListPlayer1.Clear();
		for(int i=0;i<m_initBlocksListPlayer2.Count;i++)
		{
			UnityEngine.Object.Destroy(m_initBlocksListPlayer2[i]);
		}
		m_initBlocksListPlayer2.Clear();
		//create
		for(int i=0;i<size;i++)
		{
			for(int j=0;j<size;j++)
			{
				GameObject obj = UnityEngine.Object.Instantiate((UnityEngine.Resources.Load ("prefabs/shuerte/shuerte_block")as GameObject));
				obj.transform.parent = GameObject.Find("Canvas/BG/playerPanel1/blockPanel").transform;
				obj.transform.localScale=Vector3.one;
				// Player 1's blocks are turned 180 degrees, so that grid faces the opposite edge
				// of the screen from player 2's.
				obj.transform.localRotation=Quaternion.Euler(0, 0, 180);
				obj.GetComponent<shuerte_Block>().init(-1,blockSize);
				// Centres of a 5x5 grid of 110-unit cells from corner (-280,270): cell (0,0) is at
				// (-225,215) and cell (4,4) at (215,-225).
				Vector3 pos=new Vector3(-280,270)+new Vector3(blockSize/2,0-blockSize/2,0)+new Vector3(j*blockSize,0-i*blockSize,0);
				obj.transform.localPosition = pos;
				m_initBlocksListPlayer1.Add(obj);
			}
		}
		//获取当前数组情况
		int numCount=m_initBlocksListPlayer1.Count;
		int[] list=new int[numCount];
		for(int i=0;i<numCount;i++)
		{
			list[i]=i;
		}
		//搅乱顺序
		Global.g_randomArr(ref list,numCount);
		// list[i] is the block that receives number i+1, so the numbers 1 to 25 land in random
		// cells.
		for(int i=0;i<m_initBlocksListPlayer1.Count;i++)
		{
			m_initBlocksListPlayer1[list[i]].GetComponent<shuerte_Block>().drawBlock(true);
			m_initBlocksListPlayer1[list[i]].GetComponent<shuerte_Block>().setNumber(i+1,false);
		}




		//delete
		for(int i=0;i<m_initBlocksListPlayer2.Count;i++)
		{
			UnityEngine.Object.Destroy(m_initBlocksListPlayer2[i]);
		}
		m_initBlocksListPlayer2.Clear();
		//create
		for(int i=0;i<size;i++)
		{
			for(int j=0;j<size;j++)
			{
				GameObject obj = UnityEngine.Object.Instantiate((UnityEngine.Resources.Load ("prefabs/shuerte/shuerte_block")as GameObject));
				obj.transform.parent = GameObject.Find("Canvas/BG/playerPanel2/blockPanel").transform;
				obj.transform.localScale=Vector3.one;
				obj.GetComponent<shuerte_Block>().init(-1,blockSize);
				// Same layout as player 1 but from y 280, so cell (0,0) is at (-225,225).
				Vector3 pos=new Vector3(-280,280)+new Vector3(blockSize/2,0-blockSize/2,0)+new Vector3(j*blockSize,0-i*blockSize,0);
				obj.transform.localPosition = pos;
				m_initBlocksListPlayer2.Add(obj);
			}
		}
		numCount=m_initBlocksListPlayer2.Count;
		int[] list2=new int[numCount];
		for(int i=0;i<numCount;i++)
		{
			list2[i]=i;
		}
		//搅乱顺序
		Global.g_randomArr(ref list2,numCount);
		for(int i=0;i<m_initBlocksListPlayer2.Count;i++)
		{
			m_initBlocksListPlayer2[list2[i]].GetComponent<shuerte_Block>().drawBlock(true);
			m_initBlocksListPlayer2[list2[i]].GetComponent<shuerte_Block>().setNumber(i+1,false);
		}
	}
	public void 	init()
	{
		m_currNeedNumberPlayer1=0;
		m_currNeedNumberPlayer2=0;

		m_player1Ready=false;
		m_player2Ready=false;

		// -1 means no winner yet; player 2 can only win while it still holds.
		m_winIndex=-1;

		createTimu();

	}
	public void restart()
	{
		Global.g_stopBGMusic();
		
		Global.g_enableInput=true;
		init();

		// The ready dialog and both buttons are put back and reset to white, undoing the slide-out
		// in beginStart and the green tint from the ready clicks.
		GameObject.Find("Canvas/READY_DLG").transform.localPosition=new Vector3(0,0,0);
		GameObject.Find("Canvas/READY_DLG/player1Ready").transform.localPosition=new Vector3(0,320,0);
		GameObject.Find("Canvas/READY_DLG/player2Ready").transform.localPosition=new Vector3(0,-320,0);
		GameObject.Find("Canvas/READY_DLG/player1Ready").GetComponent<Image>().color=new Color32(255,255,255,255);
		GameObject.Find("Canvas/READY_DLG/player2Ready").GetComponent<Image>().color=new Color32(255,255,255,255);

		GameObject.Find("Canvas/BG/toolPanel/timer1").GetComponent<Text>().text="";
		GameObject.Find("Canvas/BG/toolPanel/timer2").GetComponent<Text>().text="";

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
	
	void OnTime()
	{
	}
	int m_winIndex=-1;//1是player1胜利，2是player2胜利
	public void blockClickHandle(GameObject obj)
	{
		shuerte_Block block=obj.GetComponent<shuerte_Block>();
		int number=block.m_number;

		int multi = 5;//5*5,7*7
		// The clicked block sits in blockPanel under playerPanel1 or playerPanel2, so its
		// grandparent's name identifies the player.
		if(obj.transform.parent.parent.gameObject.name=="playerPanel1")
		{//player1 提示
			if(number==m_currNeedNumberPlayer1)
			{
				block.onOk(Schulte_GameMode.SCHULTE_GAME_DUIZHAN);
				// Reaching 25 is checked before incrementing, so the correct tap on 25 itself ends
				// the game; player 1's dialog opens after half a second, player 2's at once.
				if(m_currNeedNumberPlayer1>= multi*multi)
				{
					GameObject.Find("Canvas/BG/toolPanel/timer1").GetComponent<TimeCounter2>().OnStop();

					m_winIndex=1;//player1赢

					Invoke("showFinishDlg",0.5f);
				}
				else
				{
					m_currNeedNumberPlayer1++;
				}
			}
			else
			{
				block.onFalse();
			}
		}
		else if(obj.transform.parent.parent.gameObject.name=="playerPanel2")
		{//player2 提示
			if(number==m_currNeedNumberPlayer2)
			{
				block.onOk(Schulte_GameMode.SCHULTE_GAME_DUIZHAN);
				// Player 2 only wins if player 1 has not already set m_winIndex.
				if(m_currNeedNumberPlayer2 >=multi*multi && m_winIndex==-1)
				{
					// Both players share timer1, so either win stops it.
					GameObject.Find("Canvas/BG/toolPanel/timer1").GetComponent<TimeCounter2>().OnStop();

					m_winIndex=2;//player2赢

					showFinishDlg();
				}
				else
				{
					m_currNeedNumberPlayer2++;
				}
			}
			else
			{
				block.onFalse();

			}
		}
	}
	
	void saveFinishData(string txtSpendTime)
	{
		//save
		int Hour = System.DateTime.Now.Hour;
		int Min = System.DateTime.Now.Minute;
		int Second = System.DateTime.Now.Second;
		int Year = System.DateTime.Now.Year;
		int Month = System.DateTime.Now.Month;
		int Day = System.DateTime.Now.Day;
		// Builds one zero-padded line of the form yyyy/MM/dd HH:mm:ss|spent time.
		string txt=string.Format("{0:D4}/{1:D2}/{2:D2} {3:D2}:{4:D2}:{5:D2}",Year,Month,Day,Hour,Min,Second)+"|"+txtSpendTime;
		
		string FILENAME = "statsData";
		// The file name prefix depends on the execution mode and the size kind is appended, so
		// each combination keeps its own JSON file under persistentDataPath.
		if(UserData.g_settingInfo.m_execMode==MyExecMode.DAOLIU_MODE)
		{
			FILENAME="statsData_1_";
		}
		else if(UserData.g_settingInfo.m_execMode==MyExecMode.MATCH_WORD_MODE)
		{
			FILENAME="statsData_2_";
		}
		string path=Application.persistentDataPath+string.Format("/{0}{1}.json",FILENAME,UserData.g_settingInfo.m_sizeKind);

		
		System.IO.StreamWriter sw;
		// Creates the file on first use and appends one line per call after that.
		if (!System.IO.File.Exists(path))
		{
			sw = System.IO.File.CreateText(path);
		}
		else
		{
			sw =System.IO.File.AppendText(path);
		}
		
		sw.WriteLine(txt);
		sw.Close();
		
		//同时保存exer_num
		UserData.g_exerNum++;
		PlayerPrefs.SetInt("exer_num",UserData.g_exerNum);
	}

	void showFinishDlg()
	{
		Global.g_playSound("finish");

		Global.g_enableInput=true;

		GameObject obj = GameObject.Find("Canvas/FINISH_DLG");
		obj.transform.localPosition=Vector3.zero;
		obj.transform.SetAsLastSibling();

		// The winner gets the win label and picture f, the loser the lose label and f2; with
		// m_winIndex -1 both labels keep their previous content.
		if(m_winIndex==1)
		{
			GameObject.Find("Canvas/FINISH_DLG/player1Finish/Text").GetComponent<Text>().text="胜利";
			GameObject.Find("Canvas/FINISH_DLG/player1Finish/Image").GetComponent<Image>().sprite=Resources.Load<Sprite>("pic/f");

			GameObject.Find("Canvas/FINISH_DLG/player2Finish/Text").GetComponent<Text>().text="失败";
			GameObject.Find("Canvas/FINISH_DLG/player2Finish/Image").GetComponent<Image>().sprite=Resources.Load<Sprite>("pic/f2");
		}
		else if(m_winIndex==2)
		{
			GameObject.Find("Canvas/FINISH_DLG/player1Finish/Text").GetComponent<Text>().text="失败";
			GameObject.Find("Canvas/FINISH_DLG/player1Finish/Image").GetComponent<Image>().sprite=Resources.Load<Sprite>("pic/f2");

			GameObject.Find("Canvas/FINISH_DLG/player2Finish/Text").GetComponent<Text>().text="胜利";
			GameObject.Find("Canvas/FINISH_DLG/player2Finish/Image").GetComponent<Image>().sprite=Resources.Load<Sprite>("pic/f");
		}
		// The dialog shows the shared timer's text at the moment of finishing.
		GameObject.Find("Canvas/FINISH_DLG/toolPanel/Text").GetComponent<Text>().text=GameObject.Find("Canvas/BG/toolPanel/timer1").GetComponent<Text>().text;


		// The panels' laid-out positions are recorded, pushed 900 units up and down, then tweened
		// back over half a second.
		Vector3 firstPos1 = GameObject.Find("Canvas/FINISH_DLG/player1Finish").transform.localPosition;
		Vector3 firstPos2 = GameObject.Find("Canvas/FINISH_DLG/player2Finish").transform.localPosition;
	
		GameObject.Find("Canvas/FINISH_DLG/player1Finish").transform.localPosition += new Vector3(0,900,0);
		GameObject.Find("Canvas/FINISH_DLG/player2Finish").transform.localPosition += new Vector3(0,-900,0);
		
		GameObject.Find("Canvas/FINISH_DLG/player1Finish").transform.DOLocalMove(firstPos1, 0.5f);
		GameObject.Find("Canvas/FINISH_DLG/player2Finish").transform.DOLocalMove(firstPos2, 0.5f);


		
	}
	public void	showStatsDlg()
	{
		
		GameObject obj=GameObject.Find("Canvas/Stats_DLG");
		// The dialog is created on first use and named so later Find calls reuse it.
		if(null==obj)
		{
			obj = UnityEngine.Object.Instantiate((UnityEngine.Resources.Load ("prefabs/Stats_DLG")as GameObject));
			obj.transform.parent=GameObject.Find("Canvas").transform;
			obj.transform.localScale=Vector3.one;
			obj.name="Stats_DLG";
		}
		obj.GetComponent<shuerte_StatsDLG>().show();
		
		obj.transform.SetAsLastSibling();
		obj.transform.localPosition = Vector3.zero + new Vector3(0,1500,0);
		obj.transform.DOLocalMove(Vector3.zero, 0.5f);
	}
	public void	addSizeClick()
	{
		if(Global.g_enableInput==false )return;
		
		// The changed size kind is saved and init rebuilds the grids, but createTimu always builds
		// 5x5.
		if(UserData.g_settingInfo.m_sizeKind >= maxKind)
		{
			Global.g_showToast("真没有了，老大",new Vector3(0,-3,0));
			return;
		}
		UserData.g_settingInfo.m_sizeKind++;
		
		UserData.saveSizeKindOption();
		init();
	}
	
	public void	subSizeClick()
	{
		if(Global.g_enableInput==false )return;
		
		if(UserData.g_settingInfo.m_sizeKind <= MySizeKind.SIZE_THREE)
		{
			Global.g_showToast("真没有了，老大",new Vector3(0,-3,0));
			return;
		}
		UserData.g_settingInfo.m_sizeKind--;
		
		UserData.saveSizeKindOption();
		init();
	}
	public void	showHelpDlg()
	{
		if(Global.g_enableInput==false)return;
		
		Global.g_playSound("btn_click");
		GameObject obj=GameObject.Find("Canvas/HELP_DLG");
		obj.GetComponent<shuerte_helpDlg>().Init(2);
		
		obj.transform.SetAsLastSibling();
		obj.transform.localPosition = Vector3.zero + new Vector3(0,1500,0);
		obj.transform.DOLocalMove(Vector3.zero, 0.5f);
	}
	public void	showSetDlg()
	{
		if(Global.g_enableInput==false)return;
		
		Global.g_playSound("btn_click");

		GameObject obj=GameObject.Find("Canvas/SET_DLG");
		obj.GetComponent<shuerte_SetDlg>().Init();
		
		obj.transform.SetAsLastSibling();
		obj.transform.localPosition = Vector3.zero + new Vector3(0,1500,0);
		obj.transform.DOLocalMove(Vector3.zero, 0.5f);
	}
	string getBlockDisplayText(int number)
	{
		// 0 is shown as an empty block.
		if(number==0)
			return "";
		
		string str="ABCDEFGHIJKLMNOPQRSTUVWXYZ";
		string out_txt="";
		// Letters replace numbers only in CUIBO mode with the size kind at most SIZE_FIVE and
		// block kind 1; number 3 becomes "C".
		if(Global.g_schulteGameMode==Schulte_GameMode.SCHULTE_GAME_CUIBO && UserData.g_settingInfo.m_sizeKind<=MySizeKind.SIZE_FIVE && UserData.g_settingInfo.m_blockKind==1)
		{
			out_txt=string.Format("{0}",str[number-1].ToString());
		}
		else
		{
			out_txt=string.Format("{0}",number);
		}
		return out_txt;
	}
	public void Player1ReadyClick()
	{
		Global.g_playSound("btn_click");
		// Each button counts once and its green tint marks it as pressed; whichever press
		// completes the pair starts beginStart.
		if(!m_player1Ready)
		{
			m_player1Ready=true;
			GameObject.Find("Canvas/READY_DLG/player1Ready").GetComponent<Image>().color=new Color32(144,198,134,255);
		}
		if(m_player1Ready && m_player2Ready)
		{
			StartCoroutine(beginStart());
		}
	}
	public void Player2ReadyClick()
	{
		Global.g_playSound("btn_click");
		if(!m_player2Ready)
		{
			m_player2Ready=true;
			GameObject.Find("Canvas/READY_DLG/player2Ready").GetComponent<Image>().color=new Color32(144,198,134,255);
		}
		if(m_player1Ready && m_player2Ready)
		{
			StartCoroutine(beginStart());
		}
	}
	IEnumerator beginStart()
	{
		// After half a second the ready buttons slide 1500 units off-screen over one second, then
		// the game begins.
		yield return new WaitForSeconds(0.5f);
		
		GameObject.Find("Canvas/READY_DLG/player1Ready").transform.DOLocalMoveY(1500,1.0f);
		GameObject.Find("Canvas/READY_DLG/player2Ready").transform.DOLocalMoveY(-1500,1.0f);


		yield return new WaitForSeconds(1.0f);
		Global.g_playSound("begin");

		GameObject.Find("Canvas/BG/toolPanel/timer1").GetComponent<TimeCounter2>().StartCount(true);

		// Only now do the blocks get drawBlock(false) and displayNumber(true), after createTimu
		// built them with drawBlock(true) and setNumber(i+1, false).
		for(int i=0;i<m_initBlocksListPlayer1.Count;i++)
		{
			m_initBlocksListPlayer1[i].GetComponent<shuerte_Block>().drawBlock(false);
			m_initBlocksListPlayer1[i].GetComponent<shuerte_Block>().displayNumber(true);
		}


		for(int i=0;i<m_initBlocksListPlayer2.Count;i++)
		{
			m_initBlocksListPlayer2[i].GetComponent<shuerte_Block>().drawBlock(false);
			m_initBlocksListPlayer2[i].GetComponent<shuerte_Block>().displayNumber(true);
		}


		// The expected numbers become 1 only after both grids are revealed and the timer has
		// started.
		m_currNeedNumberPlayer1=1;
		m_currNeedNumberPlayer2=1;
		
	}

	void yesHandler()
	{
		SceneManager.LoadScene("selectLevel_shuerte");
	}
	void noHandler()
	{
		GameObject.Find("Canvas/BG/toolPanel/timer1").GetComponent<TimeCounter2>().OnContinue();
	}

	
	public void returnClick()
	{
		Global.g_playSound("btn_click");
		// The timer is paused while the confirm box is up; noHandler resumes it and yesHandler
		// leaves for the level select scene.
		GameObject.Find("Canvas/BG/toolPanel/timer1").GetComponent<TimeCounter2>().OnStop();
		CommonUI.showMessageBoxYesOrNo("你是否要退出对战？",yesHandler,noHandler);
	}
	public void returnSureClick()
	{
		Global.g_playSound("btn_click");
		SceneManager.LoadScene("selectLevel_shuerte");
	}
	public void restartClick()
	{
		Global.g_playSound("btn_click");
		// The finish dialog is moved away before restart rebuilds the board and brings back the
		// ready dialog.
		GameObject.Find("Canvas/FINISH_DLG").transform.localPosition=Global.FAR_AWAY;
		restart();
	}

}
