/*
 * Fills in and animates the end-of-round dialog. shuerte_gm calls init for normal play or
 * initForCeyanMode for test play, passing the elapsed time as a seconds string. Each method shows
 * that time next to the stored best and replaces the best when it is beaten. Fireworks and a
 * record badge are scheduled through Invoke. The buttons call back into shuerte_gm to restart,
 * rebuild the board or open stats, and internalClose slides the dialog off screen.
 */
using DG.Tweening;
using UnityEngine;
using UnityEngine.UI;

public class shuerte_FinishDlg : MonoBehaviour
{
	// Use this for initialization
	void Start()
	{
	}

	// Update is called once per frame
	void Update()
	{
	}

	public void init(string timeStr)
	{
		GameObject.Find("Canvas/FINISH_DLG/e_v").GetComponent<Text>().text = timeStr + " 秒";

		// The best time is read before any update, so a new record is shown beside the previous
		// best.
		float bestTimeSaved = UserData.getCurrSizeBestTime();

		GameObject.Find("Canvas/FINISH_DLG/h_v").GetComponent<Text>().text = bestTimeSaved.ToString() + " 秒";


		// timeStr is the text built by shuerte_gm, and float.Parse throws if it is not numeric.
		float currTime = float.Parse(timeStr);
		if (currTime < bestTimeSaved)
		{
			Global.g_playSound2("huanhu");

			// Invoke looks up methods by their string name, so renaming playEffection or
			// playJiluAnimation breaks these delayed calls.
			Invoke("playEffection", 1f);

			UserData.checkWriteBestTime(currTime);
			// The badge stays hidden until playJiluAnimation shows it two seconds later.
			gameObject.transform.Find("jilu_pic").gameObject.SetActive(false);

			Invoke("playJiluAnimation", 2);
		}
		else
		{
			gameObject.transform.Find("jilu_pic").gameObject.SetActive(false);
		}
	}

	bool bcheckResultIsValid(int falseNum)
	{
		int totalBlockNum = UserData.g_settingInfoCeyan.m_sizeKind * UserData.g_settingInfoCeyan.m_sizeKind;
		// A round is void when wrong taps reach half the cells. With m_sizeKind 5 there are 25
		// cells: 12 errors give 24 and pass, while 13 errors give 26 and fail.
		if (falseNum*2 >= totalBlockNum)
		{
			return false;
		}

		return true;
	}

	public void initForCeyanMode(string timeStr, int falseNum)
	{
		float bestTimeSaved = UserData.g_bestTimeCeyan;

		GameObject.Find("Canvas/FINISH_DLG_TESTMODE/e_v").GetComponent<Text>().text = timeStr + " 秒";

		GameObject.Find("Canvas/FINISH_DLG_TESTMODE/h_v").GetComponent<Text>().text = bestTimeSaved.ToString() + " 秒";

		//先判断成绩是否有效,
		if (!bcheckResultIsValid(falseNum))
		{
			// A void round swaps the grade row for the error row, then returns before the best
			// time is compared, so it can never set a record.
			GameObject.Find("Canvas/FINISH_DLG_TESTMODE/false_v").SetActive(true);
			GameObject.Find("Canvas/FINISH_DLG_TESTMODE/falseT").SetActive(true);
			GameObject.Find("Canvas/FINISH_DLG_TESTMODE/l_v").SetActive(false);
			GameObject.Find("Canvas/FINISH_DLG_TESTMODE/lT").SetActive(false);
			GameObject.Find("Canvas/FINISH_DLG_TESTMODE/false_v").GetComponent<Text>().text = string.Format("{0}次,超过半数,成绩无效",falseNum);
			return;
		}
		else
		{
			GameObject.Find("Canvas/FINISH_DLG_TESTMODE/false_v").SetActive(false);
			GameObject.Find("Canvas/FINISH_DLG_TESTMODE/falseT").SetActive(false);
			GameObject.Find("Canvas/FINISH_DLG_TESTMODE/l_v").SetActive(true);
			GameObject.Find("Canvas/FINISH_DLG_TESTMODE/lT").SetActive(true);

			//计算并判断成绩等级
			int age = UserData.g_settingInfoCeyan.m_ageIndex;
			float currTime = float.Parse(timeStr);

			string strLevel  =  UserData.checkLevelByAge(age, currTime);
			GameObject.Find("Canvas/FINISH_DLG_TESTMODE/l_v").GetComponent<Text>().text = strLevel;

			// A failing grade gets the fail sound, sprite f2 and no fireworks. Any other grade
			// gets sprite f1 and fireworks after one second.
			if (strLevel.Contains("不及格"))
			{
				Global.g_playSound("fail");
				GameObject.Find("Canvas/FINISH_DLG_TESTMODE/imgPeople").GetComponent<Image>().sprite = Resources.Load<Sprite>(string.Format("pic/f2"));
			}
			else
			{
				Global.g_playSound("congratulate");
				GameObject.Find("Canvas/FINISH_DLG_TESTMODE/imgPeople").GetComponent<Image>().sprite = Resources.Load<Sprite>(string.Format("pic/f1"));

				Invoke("playEffection", 1f);
			}
		}

		

		// Only valid rounds get here. A new best is kept in UserData and also persisted in
		// PlayerPrefs under best_timeCeyan.
		float currTimeTmp = float.Parse(timeStr);
		if (currTimeTmp < bestTimeSaved)
		{
			UserData.g_bestTimeCeyan = currTimeTmp;
			PlayerPrefs.SetFloat("best_timeCeyan", UserData.g_bestTimeCeyan);
			gameObject.transform.Find("jilu_pic").gameObject.SetActive(false);

			Invoke("playJiluAnimation", 2);
		}
		else
		{
			gameObject.transform.Find("jilu_pic").gameObject.SetActive(false);
		}
	}

	void playJiluAnimation()
	{
		gameObject.transform.Find("jilu_pic").gameObject.SetActive(true);
		// The badge appears at (200, 500) and shrinks from 2.5 times its size to normal in 0.2
		// seconds.
		gameObject.transform.Find("jilu_pic").localPosition = new Vector3(200, 500, 0);
		gameObject.transform.Find("jilu_pic").localScale = new Vector3(2.5f, 2.5f, 2.5f);
		gameObject.transform.Find("jilu_pic").DOScale(1, 0.2f);
	}

	void playEffection()
	{
		gameObject.transform.Find("ef_firework1").GetComponent<ParticleSystem>().Play();
		gameObject.transform.Find("ef_firework2").GetComponent<ParticleSystem>().Play();
	}


	public void stopEffection()
	{
		gameObject.transform.Find("ef_firework1").GetComponent<ParticleSystem>().Stop();
		gameObject.transform.Find("ef_firework2").GetComponent<ParticleSystem>().Stop();
	}

	public void OnRestart()
	{
		internalClose();
		GameObject.Find("Canvas").GetComponent<shuerte_gm>().restart();
	}

	public void internalClose()
    {
		stopEffection();
		// Moving the dialog 2500 units up takes it out of view. The show methods in shuerte_gm
		// slide it back to the origin.
		Vector3 targetPos = Vector3.zero + new Vector3(0, 2500, 0);
		gameObject.transform.DOLocalMove(targetPos, 0.5f);
	}

	public void OnClose()
	{
		internalClose();

		GameObject.Find("Canvas").GetComponent<shuerte_gm>().init();
	}

	public void showStatsDLG()
	{
		stopEffection();

		GameObject.Find("Canvas").GetComponent<shuerte_gm>().showStatsDlg();
	}

}
