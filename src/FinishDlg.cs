/*
 * Shows the level-complete dialog: init awards coins, fills the score texts and schedules the
 * effects, while nextTimu and reStartTimu reload the match scene.
 */
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.SceneManagement;
using DG.Tweening;

public class FinishDlg : MonoBehaviour
{
	public bool m_bFalseAction;
	public int m_finishTimeSeconds;
	
	// Use this for initialization
	void Start () 
	{
	}
	
	// Update is called once per frame
	void Update () 
	{
	}
	
	/// <summary>
	/// Coins are 1, plus 1 for finishing within 60 seconds, plus 1 with no false action, and the
	/// bonuses count only on a first clear. For example, a first clear in 45 s with no mistakes
	/// gives 3, and a repeat gives 1. The total is saved before the texts are filled.
	/// </summary>
	public void init(bool bFirst,int finishTimeSeconds,bool bFalseAction)
	{
		m_bFalseAction = bFalseAction;
		m_finishTimeSeconds = finishTimeSeconds;
		
		int bounsTimeNum = 0;
		int noFalseActionNum = m_bFalseAction?0:1;
		
		if(m_finishTimeSeconds <= 60)
		{
			bounsTimeNum = 1;
		}
		
		if(!bFirst) 
		{
			bounsTimeNum = 0;
			noFalseActionNum = 0;
		}
		int totalAddJinbiNum = 1 + bounsTimeNum + noFalseActionNum;	
		int backupJingBiNum = UserData.g_jinbiNum;
		UserData.g_jinbiNum += totalAddJinbiNum;
		UserData.writeData();
		
		
		if(!bFirst) 
		{
			gameObject.transform.Find("v_v").GetComponent<Text>().text = string.Format("{0} (首次才计分)",0);
			gameObject.transform.Find("s_v").GetComponent<Text>().text = string.Format("{0} (首次才计分)",0);
		}
		else
		{
			gameObject.transform.Find("v_v").GetComponent<Text>().text = string.Format("{0} (一分钟以内)",bounsTimeNum);
			gameObject.transform.Find("s_v").GetComponent<Text>().text = string.Format("{0} (一次性完成)",noFalseActionNum);
		}
		
		gameObject.transform.Find("a_v").GetComponent<Text>().text = string.Format("{0} + {1} = {2}",backupJingBiNum,totalAddJinbiNum,UserData.g_jinbiNum);
		// Splits the level number into groups of 100: 101 shows "2 - 1" and 100 shows "1 - 100".
		gameObject.transform.Find("passNumTxt").GetComponent<Text>().text = string.Format("{0} - {1}", (UserData.g_currPassNum_match-1)/100+1, (UserData.g_currPassNum_match-1)%100+1);
		// The completion picture appears after 1.2 s, and fireworks start at 1 s and repeat every
		// 8 s.
		Invoke("playGuoGuanAnimation",1.2f);
		InvokeRepeating("playEffection",1f,8f);
	}
	
	private void playEffection()
    {
        gameObject.transform.Find("ef_firework").GetComponent<ParticleSystem>().Play();
	}
	
	public void nextTimu()
	{
		// The level number is advanced before the scene reloads, so the next load uses it.
		UserData.g_currPassNum_match += 1;

		SceneManager.LoadScene("match_gm");
	}
	
	public void reStartTimu()
	{
		SceneManager.LoadScene("match_gm");
	}
	
    private void playGuoGuanAnimation()
    {
        gameObject.transform.Find("wanc_pic").gameObject.SetActive(true);
        gameObject.transform.Find("wanc_pic").GetComponent<Image>().sprite = Resources.Load<Sprite>("pic/gm_hrd/wanc0");

        gameObject.transform.Find("wanc_pic").localPosition = new Vector3(160f, 320f, 0f);
        gameObject.transform.Find("wanc_pic").localScale = new Vector3(2.5f, 2.5f, 2.5f);
        // The picture starts at 2.5 times scale and shrinks to 0.7 over 0.2 s.
        gameObject.transform.Find("wanc_pic").DOScale(0.7f, 0.2f);
    }
}
