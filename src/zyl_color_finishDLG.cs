/*
 * End-of-round dialog for the colour quiz. init shows the counts, the stored best and this round's
 * score, and celebrates and saves a new best. onRestart slides the dialog away and restarts the
 * round on gm_zyl_color.
 */
using UnityEngine;

using UnityEngine.UI;
using UnityEngine.SceneManagement;
using DG.Tweening;

public class zyl_color_finishDLG : MonoBehaviour
{
	// Use this for initialization
	void Start() { 
	}
	
	// Update is called once per frame
	void Update() {
	
	}
    public void init(int rightNum, int falseNum) {
        gameObject.transform.Find("rT/r_v").GetComponent<Text>().text = rightNum.ToString() + " 个";
        gameObject.transform.Find("eT/e_v").GetComponent<Text>().text = falseNum.ToString() + " 个";

        // Each wrong answer costs two points: 10 right and 3 wrong score 10 - 6 = 4, and the score
        // can go negative.
        int finalScore = rightNum - falseNum * 2;

       
        // The best is displayed before any update, so it shows the previous record.
        gameObject.transform.Find("hisScore/v").GetComponent<Text>().text = UserData.g_zyl_color_score.ToString() + " 分";
        gameObject.transform.Find("score/v").GetComponent<Text>().text = (rightNum - falseNum * 2).ToString() + " 分";
        // Only a strictly higher score counts as a new best. Fireworks start after 1 s, the score
        // is written through UserData.checkAndWriteForZYL_COLOR, and the record badge stays hidden
        // until playJiluAnimation shows it after 2 s.
        if (finalScore > UserData.g_zyl_color_score)
        {
            Global.g_playSound2("huanhu");
            Invoke("playEffection", 1);
            UserData.checkAndWriteForZYL_COLOR(finalScore);

            gameObject.transform.Find("jilu_pic").gameObject.SetActive(false);
            Invoke("playJiluAnimation", 2);
        }
        else {
            gameObject.transform.Find("jilu_pic").gameObject.SetActive(false);
        }
 
    }
    public void onRestart() {
        stopEffection();
        Vector3 pos = Vector3.zero + new Vector3(0, 2500, 0);
        // The dialog slides 2500 units up over 0.5 s; only when that finishes is it destroyed and
        // a new round started.
        gameObject.transform.DOLocalMove(pos, 0.5f, false).OnComplete(()=> {
            Destroy(gameObject);
            GameObject.Find("Canvas/GM_COLOR").GetComponent<gm_zyl_color>().startGame();
        });
    }
    void playJiluAnimation()
    {
        gameObject.transform.Find("jilu_pic").gameObject.SetActive(true);
        // The badge appears at (200, 500) at 2.5 times its size and shrinks to normal over 0.2 s.
        gameObject.transform.Find("jilu_pic").localPosition = new Vector3(200, 500, 0);
        gameObject.transform.Find("jilu_pic").localScale = new Vector3(2.5f, 2.5f, 2.5f);
        gameObject.transform.Find("jilu_pic").DOScale(1.0f, 0.2f);
    }
    void playEffection() {
        gameObject.transform.Find("ef_firework1").GetComponent<ParticleSystem>().Play();
        gameObject.transform.Find("ef_firework2").GetComponent<ParticleSystem>().Play();
    }
    public void stopEffection() {
        gameObject.transform.Find("ef_firework1").GetComponent<ParticleSystem>().Stop();
        gameObject.transform.Find("ef_firework2").GetComponent<ParticleSystem>().Stop();
    }
    public void backBtnClick() {
        Global.g_playSound("btn_click");
        SceneManager.LoadScene("selectLevel_zyl");
    }

}
