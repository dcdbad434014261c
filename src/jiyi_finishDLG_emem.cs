/*
 * Runs the result dialog for the target-tile mode. init compares this run's count with the saved
 * best: a higher count plays cheers, fires fireworks after one second, saves the record and drops
 * in a record badge after two seconds. The restart and revive buttons slide the dialog off screen
 * and restart the round through the mode controller.
 */
using UnityEngine;
using UnityEngine.UI;
using DG.Tweening;

public class jiyi_finishDLG_emem : MonoBehaviour {
    
    // Start is called before the first frame update
    void Start() {
        
    }

    // Update is called once per frame
    void Update() {
        
    }

    public void init(int number, int lifeNumber) {
        // Called before the saved best for this mode is read below.
        UserData.getCurrSizeBestTime();

        transform.Find("e_v").GetComponent<Text>().text = number.ToString() + " 个";
        // Filled in before the record is saved, so it still shows the previous best when a new one
        // is set.
        transform.Find("historyT_v").GetComponent<Text>().text = UserData.g_jiyi_emem_number.ToString() + " 个";

        // Only a strictly higher count is a new record; equal to the best counts as no record.
        if (number > UserData.g_jiyi_emem_number) {
            // new huanhu
            transform.Find("imgPeople").GetComponent<Image>().sprite = Resources.Load<Sprite>("pic/f1");
            Global.g_playSound2("huanhu");
            Invoke("playEffection", 1);
            UserData.jiyiEMEM_SaveRecord(number);

            transform.Find("jilu_pic").gameObject.SetActive(false);
            Invoke("playJiluAnimation", 2f);
        } else {
            transform.Find("imgPeople").GetComponent<Image>().sprite = Resources.Load<Sprite>("pic/f2");
            transform.Find("jilu_pic").gameObject.SetActive(false);
        }
        // The revive button shows the remaining lives and is disabled when none are left.
        transform.Find("continueBtn/btntxt").GetComponent<Text>().text = string.Format("降级复活 （{0}）", lifeNumber);
        if (lifeNumber == 0) {
            transform.Find("continueBtn").GetComponent<Button>().interactable = false;
        } else {
            transform.Find("continueBtn").GetComponent<Button>().interactable = true;
        }
    }

    public void onRestart() {
        stopEffection();
        // Hiding means sliding the dialog 2500 units up over 0.5 s; it is not deactivated.
        Vector3 vec = Vector3.zero + new Vector3(0, 2500, 0);
        gameObject.transform.DOLocalMove(vec, 0.5f, false);

        GameObject.Find("Canvas/GM_EMEM").GetComponent<gm_jiyi_emem>().startGame();
    }
    public void onContinue() {
        stopEffection();
        Vector3 vec = Vector3.zero + new Vector3(0, 2500, 0);
        gameObject.transform.DOLocalMove(vec, 0.5f, false);

        // Reviving restarts one level lower, but never below 1. For example, goal 4 restarts at 3,
        // and goal 1 gives 0, which is clamped back to 1.
        int level =  GameObject.Find("Canvas/GM_EMEM").GetComponent<gm_jiyi_emem>().m_goalNumber - 1;
        if (level < 1) {
            level = 1;
        }
        GameObject.Find("Canvas/GM_EMEM").GetComponent<gm_jiyi_emem>().startGame(level);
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

    /// <summary>
    /// Called on both exits so fireworks from a record do not keep playing after the dialog hides.
    /// </summary>
    public void stopEffection() {
        transform.Find("ef_firework1").GetComponent<ParticleSystem>().Stop();
        transform.Find("ef_firework2").GetComponent<ParticleSystem>().Stop();
    }
}
