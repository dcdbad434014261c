/*
 * Result dialog for a dywe round. init fills the count and level labels, then branches on whether
 * at least 15 answers were right. A pass plays sounds and fireworks, then either ends the series
 * at level 50 or advances UserData to the next level. A fail offers a restart instead. Restart and
 * continue both fly the dialog off upward, destroy it and start a new round on the GM_DYWE game
 * component.
 */
using UnityEngine;
using UnityEngine.UI;
using DG.Tweening;

public class zyl_dywe_finishDLG : MonoBehaviour
{
    // Use this for initialization
    void Start()
    {
    }

    // Update is called once per frame
    void Update()
    {
    }

    public void init(int rightNum)
    {
        const int passRankNum = 15;
        gameObject.transform.Find("e_v").GetComponent<Text>().text = rightNum.ToString() + " 个";
        // The level label is written before zylDYWE_NextLevel runs, so a pass still shows the
        // level just played.
        gameObject.transform.Find("info").GetComponent<Text>().text = string.Format("当前关卡：{0}", UserData.g_zyl_dywe_level);
        if (rightNum >= passRankNum)
        {
            Global.g_playSound("finish");
            gameObject.transform.Find("imgPeople").GetComponent<Image>().sprite = Resources.Load<Sprite>("pic/f1");
            Global.g_playSound2("huanhu");
            // Invoke finds the method by its name string, so these strings must be kept in step
            // with playEffection and playJiluAnimation.
            Invoke("playEffection", 1f);

            if (UserData.g_zyl_dywe_level >= 50)
            {
                CommonUI.showMessageBoxSure("恭喜你，独一无二的关卡已经全部被你解决。你的注意力和观察力惊人！", new MessageBoxHandler(Global.noHandle));
                gameObject.transform.Find("pass_pic").gameObject.SetActive(false);
                Invoke("playJiluAnimation", 2f);
                gameObject.transform.Find("backBtn").gameObject.SetActive(true);
            } else
            {
                UserData.zylDYWE_NextLevel();
                // pass_pic is hidden now. playJiluAnimation brings it back 2 seconds later at 2.5
                // times its size, shrinking it to normal in 0.2 seconds.
                gameObject.transform.Find("pass_pic").gameObject.SetActive(false);
                Invoke("playJiluAnimation", 2f);

                gameObject.transform.Find("continueBtn").gameObject.SetActive(true);
            }
        } else
        {
            Global.g_playSound("fail");
            gameObject.transform.Find("imgPeople").GetComponent<Image>().sprite = Resources.Load<Sprite>("pic/f2");
            gameObject.transform.Find("pass_pic").gameObject.SetActive(false);
            gameObject.transform.Find("restartBtn").gameObject.SetActive(true);
        }
    }

    public void onRestart()
    {
        stopEffection();

        Vector3 position = Vector3.zero + new Vector3(0, 2500, 0);
        // The new round starts only in the tween's completion callback, after the 0.5 second move
        // to y 2500. Destroy takes effect at the end of the frame, so the call after it still
        // runs.
        gameObject.transform.DOLocalMove(position, 0.5f).OnComplete(() => {
            Destroy(gameObject);
            GameObject.Find("Canvas/GM_DYWE").GetComponent<gm_zyl_dywe>().startGame();
        });
    }

    public void onContinue()
    {
        stopEffection();

        Vector3 position = Vector3.zero + new Vector3(0, 2500, 0);
        gameObject.transform.DOLocalMove(position, 0.5f).OnComplete(() => {
            Destroy(gameObject);
            GameObject.Find("Canvas/GM_DYWE").GetComponent<gm_zyl_dywe>().startGame();
        });
    }

    void playJiluAnimation()
    {
        gameObject.transform.Find("pass_pic").gameObject.SetActive(true);
        gameObject.transform.Find("pass_pic").localPosition = new Vector3(200, 500, 0);
        gameObject.transform.Find("pass_pic").localScale = new Vector3(2.5f, 2.5f, 2.5f);
        gameObject.transform.Find("pass_pic").DOScale(1f, 0.2f);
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

    public void backBtnClick()
    {
        Global.g_playSound("btn_click");
        UnityEngine.SceneManagement.SceneManager.LoadScene("selectLevel_zyl");
    }

}
