/*
 * Runs the dialogs for the numbered-tile mode. init shows the result, handles a new record the
 * same way as the other modes, and starts a five-second countdown. The countdown moves on to the
 * next question by itself unless onNextTimu is called first. initFailDlg fills the fail view. Its
 * revive button reactivates the current round without restarting it.
 */
using UnityEngine;
using UnityEngine.UI;
using DG.Tweening;

public class jiyi_finishDLG_szkj : MonoBehaviour {
    
    /// <summary>
    /// Seconds elapsed in the countdown; init resets it to 0.
    /// </summary>
    private int m_timer;
    // Start is called before the first frame update
    void Start() {
        
    }

    // Update is called once per frame
    void Update() {
        
    }

    public void init(int number, int lifeNumber) {
        // Called before the saved best for this mode is compared below.
        UserData.getCurrSizeBestTime();
        transform.Find("e_v").GetComponent<Text>().text = number.ToString() + " 个";
        transform.Find("lifeNumT").GetComponent<Text>().text = string.Format("获得 1 次复活机会（{0}）", lifeNumber);

        if (number > UserData.g_jiyi_szcc_number) {
            Global.g_playSound2("huanhu");
            Invoke("playEffection", 1);
            UserData.jiyiSZCC_SaveRecord(number);

            transform.Find("jilu_pic").gameObject.SetActive(false);
            Invoke("playJiluAnimation", 2f);
        } else {
            transform.Find("jilu_pic").gameObject.SetActive(false);
        }

        m_timer = 0;

        // Cancelling first stops a second init from running two countdowns at once.
        CancelInvoke("OnTime");
        // With zero delay, the first tick runs right away and shows 4. Later ticks show 3, 2, 1
        // and then 0, which ends the countdown after about four more seconds.
        InvokeRepeating("OnTime", 0f, 1f);
    }

    /// <summary>
    /// Only fills in the fail view; unlike init, it starts no countdown and checks no record.
    /// </summary>
    public void initFailDlg(int number, int lifeNumber) {
        transform.Find("e_v").GetComponent<Text>().text = number.ToString() + " 个";
        transform.Find("continueBtn/btntxt").GetComponent<Text>().text = string.Format("原地复活 （{0}）", lifeNumber);

        if (lifeNumber == 0) {
            transform.Find("continueBtn").GetComponent<Button>().interactable = false;
        } else {
            transform.Find("continueBtn").GetComponent<Button>().interactable = true;
        }
    }

    void OnTime() {
        m_timer++;
        // The label is found by name anywhere in the scene, not under this dialog.
        GameObject.Find("timeT").GetComponent<Text>().text = (5 - m_timer).ToString();
        if ((5 - m_timer) == 0) {
            onNextTimu();
        }
    }

    /// <summary>
    /// Shared by the countdown and the button. Cancelling the repeat here stops the timer from
    /// firing again after the dialog has hidden.
    /// </summary>
    public void onNextTimu() {
        CancelInvoke("OnTime");

        stopEffection();
        Vector3 vec = Vector3.zero + new Vector3(0, 2500, 0);
        gameObject.transform.DOLocalMove(vec, 0.5f, false);

        GameObject.Find("Canvas/GM_SZKJ").GetComponent<gm_jiyi_szkj>().NextTimu();
    }

    public void onRestart() {

        Vector3 vec = Vector3.zero + new Vector3(0, 2500, 0);
        gameObject.transform.DOLocalMove(vec, 0.5f, false);

        GameObject.Find("Canvas/GM_SZKJ").GetComponent<gm_jiyi_szkj>().startGame();
    }
    
    /// <summary>
    /// Reactivates the round that the wrong tap stopped, so play resumes in place with the same
    /// expected number.
    /// </summary>
    public void onContinue() {

        Vector3 vec = Vector3.zero + new Vector3(0, 2500, 0);
        gameObject.transform.DOLocalMove(vec, 0.5f, false);

        GameObject.Find("Canvas/GM_SZKJ").GetComponent<gm_jiyi_szkj>().m_bactive = true;
    }

    void playJiluAnimation() {
        transform.Find("jilu_pic").gameObject.SetActive(true);
        // The badge starts offset and at 2.5× scale, then shrinks to normal size in 0.2 s.
        gameObject.transform.Find("jilu_pic").localPosition = new Vector3(200f, 500f, 0f);
        gameObject.transform.Find("jilu_pic").localScale = new Vector3(2.5f, 2.5f, 2.5f);
        gameObject.transform.Find("jilu_pic").DOScale(1.0f, 0.2f);
    }

    void playEffection() {
        transform.Find("ef_firework1").GetComponent<ParticleSystem>().Play();
        transform.Find("ef_firework2").GetComponent<ParticleSystem>().Play();
    }

    public void stopEffection() {
        transform.Find("ef_firework1").GetComponent<ParticleSystem>().Stop();
        transform.Find("ef_firework2").GetComponent<ParticleSystem>().Stop();
    }
}
