/*
 * Runs an idiom-ordering round. It reads a comma-separated idiom list from resources and takes a
 * window of idioms starting at the saved finish index. Their characters are placed as shuffled
 * blocks on a four-column grid. blockClickHandle first picks an unfinished idiom by its first
 * character, then requires its remaining characters in order, tracked by m_cyIndexInList and
 * m_currIndexInCY. When every idiom is finished, the saved index advances by the round size, so
 * the next round continues further along the list.
 */
using UnityEngine;
using System;
using System.Collections;
using System.Collections.Generic;
using UnityEngine.SceneManagement;
using UnityEngine.UI;
using DG.Tweening;

public class shuerte_gm_cy : MonoBehaviour
{
	void Start ()
	{
		// The ad SDK is set up before restart, because init at the end of restart asks the same
		// component to load an interstitial.
		GameObject.Find("Canvas/MyADObj").GetComponent<MyAD>().initADSDK();
		restart();
	}
	void Update ()
	{
	}
	void createTimu()
	{
		int size=UserData.g_cySettingSize;
		int curStep=UserData.g_cyFinishIndex;

		TextAsset txt = (TextAsset)Resources.Load(string.Format("mapData/shuerte_cy/cy"));
		string[] cyList = txt.text.Split(',');

		//根据curStep，提取成语数组
		for(int i=0;i<size;i++)
		{
			// The modulo wraps past the end of the list, e.g. with 10 entries, a finish index of 8
			// and size 4, the round takes entries 8, 9, 0 and 1.
			RAW_CY data=DBHandler.getCYData(cyList[(curStep+i)%cyList.Length]);
			m_cyList.Add(data);
		}

		//生成乱序索引
		int blockTotal=m_cyList.Count*4;
		int[] arr=new int[blockTotal];
		for(int i=0;i<blockTotal;i++)
		{
			arr[i]=i;
		}
		Global.g_randomArr(ref arr,blockTotal);

		//安排block的位置
		Vector3 firstPos=new Vector3(-210,420,0);
		int offset=142;
		int index=0;
		int iNumInRow=4;
		for (int i = 0; i < m_cyList.Count; i++)
		{
			string str=m_cyList[i].chengyu;
			for(int j=0;j<str.Length;j++)
			{
				GameObject obj = UnityEngine.Object.Instantiate((UnityEngine.Resources.Load ("prefabs/shuerte/cy_block")as GameObject));
				obj.transform.parent = GameObject.Find("Canvas/BG/timuPanel").transform;
				obj.transform.localScale=Vector3.one;
				obj.GetComponent<shuerte_Block_CY>().init(str[j].ToString());
				// Each character takes the next shuffled slot, whose column is slot%4 and row
				// slot/4; slot 6 lands at (-210+2*142, 420-142) = (74, 278).
				Vector3 pos=firstPos+new Vector3((arr[index]%iNumInRow)*offset,0-(arr[index]/iNumInRow)*offset,0);
				obj.transform.localPosition = pos;
				m_blockObjList.Add(obj);
				index++;
			}
		}
	}

	void OnTime()
	{
	}
	public void	init()
	{
		//destroy
		for(int i=0;i<m_blockObjList.Count;i++)
		{
			UnityEngine.Object.Destroy(m_blockObjList[i]);
		}

		// Dropdown option 0 stands for size 4; OnChangeSize applies the inverse by adding 4.
		transform.Find("BG/titlePanel/sizeSelect").GetComponent<Dropdown>().value = UserData.g_cySettingSize-4;

		m_blockObjList.Clear();
		m_cyList.Clear();
		m_currIndexInCY=0;
		m_cyIndexInList=-1;

		createTimu();

		GameObject.Find("Canvas/MyADObj").GetComponent<MyAD>().loadIntersitiAD();
	}
	IEnumerator startAnimation()
	{
		yield return new WaitForSeconds(1.0f);
		Global.g_enableInput=true;

		updateTipTxt();
		GameObject.Find("Canvas/BG/titlePanel/timer").GetComponent<TimeCounter>().StartCount(false);
	}
	public void restart()
	{
		Global.g_enableInput=true;

		//init
		init();

		// Input stays blocked until startAnimation re-enables it one second later and starts the
		// timer.
		if(Global.g_enableInput)
		{
			Global.g_stopBGMusic();

			Global.g_enableInput=false;
			StartCoroutine(startAnimation());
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
	
	public void updateTipTxt()
	{
		string tipStr="";
		if(m_cyIndexInList==-1)
		{
			// With no idiom chosen, the tip lists the first character of every unfinished idiom:
			// two left give "X/Y/", trimmed to "X/Y". When all are finished the tip stays empty.
			for(int i=0;i<m_cyList.Count;i++)
			{
				if(m_cyList[i].bFinished)continue;
				tipStr+=m_cyList[i].chengyu[0].ToString();
				tipStr+="/";
			}

			if(tipStr.Length>0)
			{
				tipStr=tipStr.Substring(0,tipStr.Length-1);
				tipStr="下一个："+tipStr;
			}
		}
		else
		{
			if(m_currIndexInCY<4 && m_cyIndexInList<m_cyList.Count)
			{
				string nextTipStr=m_cyList[m_cyIndexInList].chengyu[m_currIndexInCY].ToString();
				tipStr="下一个："+nextTipStr;
			}
		}

		GameObject.Find("Canvas/BG/tipPanel/tipStr").GetComponent<Text>().text=tipStr;
	}
	
	bool checkFinish()
	{
		for(int i=0;i<m_cyList.Count;i++)
		{
			if(m_cyList[i].bFinished==false)
			{
				return false;
			}
		}
		return true;
	}
	
	public void blockClickHandle(GameObject obj)
	{
		shuerte_Block_CY block=obj.GetComponent<shuerte_Block_CY>();
		if(m_cyIndexInList==-1)
		{
			//查找最合适的索引
			bool bFound=false;
			for(int i=0;i<m_cyList.Count;i++)
			{
				if(m_cyList[i].bFinished)continue;
				// The first unfinished idiom in list order whose first character matches is
				// chosen, so with duplicate first characters the earlier idiom wins.
				if(m_cyList[i].chengyu[0].ToString()==block.m_txt)
				{
					block.onOk();
					bFound=true;
					m_currIndexInCY++;
					m_cyIndexInList=i;

					updateTipTxt();
					break;
				}
			}
			if(!bFound)
			{
				block.onFalse();
			}
		}
		else
		{
			string curCharStr=m_cyList[m_cyIndexInList].chengyu[m_currIndexInCY].ToString();
			if(block.m_txt==curCharStr)
			{
				block.onOk();
				m_currIndexInCY++;
				// After the fourth correct character the idiom is marked finished and both indices
				// reset, so the next click may start any remaining idiom.
				if(m_currIndexInCY==4)
				{
					m_cyList[m_cyIndexInList].bFinished=true;

					m_cyIndexInList=-1;
					m_currIndexInCY=0;
					if(checkFinish())
					{
						showFinishDlg();
					}
				}
				updateTipTxt();
			}
			else
			{
				block.onFalse();
			}
		}
	}
	public void showFinishDlg()
	{
		Global.g_playSound("finish");

		Global.g_enableInput=true;

		// Advancing by the round size makes the next createTimu start after the idioms just
		// solved, and persisting it carries this across sessions.
		UserData.g_cyFinishIndex+=m_cyList.Count;
		PlayerPrefs.SetInt("cyFinishIndex_CYShuerte",UserData.g_cyFinishIndex);
		GameObject.Find("Canvas/BG/titlePanel/timer").GetComponent<TimeCounter>().OnStop();

		GameObject obj = GameObject.Find("Canvas/finishDLG");
		obj.GetComponent<shuerte_cy_FinishDlg>().init();
		obj.transform.SetAsLastSibling();
		obj.transform.localPosition = Vector3.zero + new Vector3(0,1500,0);
		obj.transform.DOLocalMove(Vector3.zero, 0.5f);

		Global.checkMarketComment();
	}
	public void showSetDlg()
	{
		if(Global.g_enableInput==false)return;
		
		Global.g_playSound("btn_click");
		
		GameObject obj=GameObject.Find("Canvas/SET_DLG");
		obj.GetComponent<shuerte_SetDlg>().Init();
		
		obj.transform.SetAsLastSibling();
		obj.transform.localPosition = Vector3.zero + new Vector3(0,1500,0);
		obj.transform.DOLocalMove(Vector3.zero, 0.5f);
	}
	public bool bIsSymobl(string txt)
	{
		if(txt=="。" || txt=="！"||txt=="？"||txt=="，"||txt=="；")
		{
			return true;
		}
		return false;
	}

	public List<RAW_CY> m_cyList = new List<RAW_CY>();
	public int m_cyIndexInList=-1;//在成语数据中的索引
	public int m_currIndexInCY=0;//在当前处理的这个成语中的字符索引
	List<GameObject> m_blockObjList = new List<GameObject>();

	public void OnChangeSize()
	{
		// Ignored until a round has been built; then the new size is saved and the round rebuilt.
		if(m_cyList.Count>0)
		{
			UserData.g_cySettingSize = transform.Find("BG/titlePanel/sizeSelect").GetComponent<Dropdown>().value+4;
			PlayerPrefs.SetInt("cySettingSize",UserData.g_cySettingSize);
			
			restart();
		}
	}
}
