/*
 * Fills in and animates the result dialog for a solved puzzle. hrd_blockPanel calls init with a
 * pass status once the board has turned green, then slides the dialog into view. init reads the
 * elapsed time from the parent hrd_gm, awards and saves coins based on a time limit that depends
 * on the board size, and fills named child Text objects. In pass mode it stamps one of three
 * completion pictures and may relabel the next button; in quick mode it shows the best time and
 * may store a new one. The button handlers either reload a scene or hide the dialog and restart
 * through hrd_gm.
 */
using UnityEngine;
using UnityEngine.UI;
using DG.Tweening;
using UnityEngine.SceneManagement;

public class hrd_FinishDlg : MonoBehaviour
{
    //完成用时
    public int m_finishTimeSeconds;
    /// <summary>
    /// Stays -1 until init runs. nextTimu reads it to choose between the next pass and the
    /// level-select scene.
    /// </summary>
    private int m_status = -1;

    // Start is called before the first frame update
    void Start()
    {

    }

    // Update is called once per frame
    void Update()
    {

    }

    public void init(int status)
    {
        m_status = status;

        // The elapsed time is read when the dialog opens, so hrd_gm must be this object's parent.
        m_finishTimeSeconds = this.gameObject.transform.parent.GetComponent<hrd_gm>().m_timer;

        //拼盘阶数
        int kind = MySizeKind.SIZE_THREE;

        if (Global.g_hrdGameMode == HRD_GameMode.HRD_GAME_PASSMODE)
        {
            kind = this.gameObject.transform.parent.GetComponent<hrd_gm>().m_timuItemPassMode.kind;
        }
        else if (Global.g_hrdGameMode == HRD_GameMode.HRD_GAME_QUICKMODE)
        {
            kind = this.gameObject.transform.parent.GetComponent<hrd_gm>().m_timuItemQuickMode.kind;
        }
        
        int preGetA = 2;    //初始奖励
        int getV = 2;       //用时奖励

        // goodScore is the limit for the "good" bonus, and half of it is the limit for the
        // "excellent" bonus. It grows from 60 s for size three by 120 s per size after four: 60,
        // 180, 300, 420, 540, 660. Any other kind keeps 60.
        int goodScore = 60;  //良好的用时上限（秒）
        if (kind == MySizeKind.SIZE_THREE)
        {
            goodScore = 60;
        }
        else if (kind == MySizeKind.SIZE_FOUR)
        {
            goodScore = 60 * 3;
        }
        else if (kind == MySizeKind.SIZE_FIVE)
        {
            goodScore = 60 * 3 + 60 * 2;
        }
        else if (kind == MySizeKind.SIZE_SIX)
        {
            goodScore = 60 * 3 + 60 * 2 + 60 * 2;
        }
        else if (kind == MySizeKind.SIZE_SEVEN)
        {
            goodScore = 60 * 3 + 60 * 2 + 60 * 2 + 60 * 2;
        }
        else if (kind == MySizeKind.SIZE_EIGHT)
        {
            goodScore = 60 * 3 + 60 * 2 + 60 * 2 + 60 * 2 + 60 * 2;
        }

        // Example: a 4x4 board solved in 100 s has goodScore 180 and half 90. Since 100 > 90 but
        // 100 ≤ 180, getV is 2 and the total gain is 4.
        if (m_finishTimeSeconds <= (goodScore / 2))
        {
            getV = 4;
        }
        else if (m_finishTimeSeconds <= goodScore)
        {
            getV = 2;
        }
        else
        {
            getV = 0;
        }

        int getA = preGetA + getV;

        // The old total is kept so the summary line can read "old + gain = new".
        int jinbi_rest = UserData.g_jinbiNum;

        UserData.g_jinbiNum = UserData.g_jinbiNum + getA;
        // Coins are saved immediately, before any of the delayed effects run.
        UserData.writeData();
        
        string getVStr = "";
        // The label follows the bonus tier: 2 and 4 each have their own label, and 0 falls through
        // to the encouragement text.
        if (getV == 2)
        {
            getVStr = "良好";
        }
        else if (getV == 4)
        {
            getVStr = "优秀";
        }
        else
        {
            getVStr = "继续加油";
        }
        
        string maskTxtStr = string.Format("小于{0}秒：优秀\n小于{1}秒：良好", (goodScore / 2), goodScore);
        this.gameObject.transform.Find("maskTxt").GetComponent<Text>().text = maskTxtStr;

        this.gameObject.transform.Find("e_v").GetComponent<Text>().text = Global.secondToTimeFormat(m_finishTimeSeconds);
        // This fixed "2" matches preGetA, the base reward.
        this.gameObject.transform.Find("f_v").GetComponent<Text>().text = "2";
        this.gameObject.transform.Find("v_v").GetComponent<Text>().text = string.Format("{0} ({1})", getV, getVStr);
        string kindStr = string.Format("{0}X{1}拼盘", kind, kind);
        this.gameObject.transform.Find("a_v").GetComponent<Text>().text = string.Format("{0} + {1} = {2}", jinbi_rest, getA, UserData.g_jinbiNum);
        

        //闯关模式
        if (Global.g_hrdGameMode == HRD_GameMode.HRD_GAME_PASSMODE)
        {
            // Pass mode shows the board size together with the current pass number.
            this.gameObject.transform.Find("passNumTxt").GetComponent<Text>().text = string.Format("{0} - {1}", kindStr, UserData.g_currPassInfo.passNum);

            //记录隐藏
            this.gameObject.transform.Find("hT").gameObject.SetActive(false);
            this.gameObject.transform.Find("h_v").gameObject.SetActive(false);
            this.gameObject.transform.Find("jilu_pic").gameObject.SetActive(false);

            //激活下一章的时刻
            if (m_status <= 2)
            {
                // Status values up to 2 get the first stamp at 1.2 s. Status 2 also shows the
                // toast at 2.0 s, after the stamp has landed.
                Invoke("playHuoGuanAnimation0", 1.2f);
                if (m_status == 2)
                {
                    Invoke("delayShowToast", 2.0f);
                }
            }
            else if (m_status == 3)
            {
                //单纯激活了x章
                Invoke("playHuoGuanAnimation1", 1.2f);

                // The button text uses rich-text size tags. Status 3 and 4 also make nextTimu open
                // level select instead of the next pass.
                this.gameObject.transform.Find("btnNext").GetComponentInChildren<Text>().text = "<size=48>下一章</size>";
            }
            else if (m_status == 4)
            {
                Invoke("playHuoGuanAnimation2", 1.2f);

                this.gameObject.transform.Find("btnNext").GetComponentInChildren<Text>().text = "<size=40>返回</size>";
            }
        }
        else if (Global.g_hrdGameMode == HRD_GameMode.HRD_GAME_QUICKMODE)
        {
            this.gameObject.transform.Find("passNumTxt").GetComponent<Text>().text = string.Format("{0}", kindStr);

            //激活比较
            this.gameObject.transform.Find("hT").gameObject.SetActive(true);
            this.gameObject.transform.Find("h_v").gameObject.SetActive(true);
            
            //获取历史记录
            int oldBestScore = UserData.getHistoryScore(kind);
            // The displayed value is the previous best, because it is read before any save below.
            this.gameObject.transform.Find("h_v").GetComponent<Text>().text = Global.secondToTimeFormat(UserData.getHistoryScore(kind));

            // Only a strictly faster time counts, so a tie is not a new record. jilu_pic starts
            // hidden in both branches, and only playJiluAnimation reveals it 2 s later.
            if (m_finishTimeSeconds < oldBestScore)
            {
                UserData.saveHistoryScore(kind, m_finishTimeSeconds);//更新最高记录
                this.gameObject.transform.Find("jilu_pic").gameObject.SetActive(false);
                Invoke("playJiluAnimation", 2.0f);
            }
            else
            {
                this.gameObject.transform.Find("jilu_pic").gameObject.SetActive(false);
            }
        }

        // The fireworks start at 1.0 s in both modes, ahead of the stamps and record badge.
        Invoke("playEffection", 1.0f);
    }

    //延迟弹出提示
    private void delayShowToast()
    {
        Global.g_showToast("下一章题目已经激活", new Vector3(0, 0, 0));
    }

    //过关动画
    private void playGuoGuanAnimation(string picName)
    {
        // Loads the sprite from Resources under pic/gm_hrd, places it at (250, 500), and shrinks
        // it from 2.5x to 0.7x in 0.2 s to make a stamp effect.
        this.gameObject.transform.Find("wanc_pic").gameObject.SetActive(true);
        this.gameObject.transform.Find("wanc_pic").GetComponent<Image>().sprite = Resources.Load<Sprite>("pic/gm_hrd/" + picName);
        this.gameObject.transform.Find("wanc_pic").localPosition = new Vector3(250, 500);
        this.gameObject.transform.Find("wanc_pic").localScale = new Vector3(2.5f, 2.5f, 2.5f);

        this.gameObject.transform.Find("wanc_pic").DOScale(0.7f, 0.2f);
    }
    //i=0,1,2
    private void playHuoGuanAnimation0()
    {
        // init reaches these three through Invoke by name string. Renaming any of them gives no
        // compile error; the stamp simply never appears.
        playGuoGuanAnimation("wanc0");
    }
    private void playHuoGuanAnimation1()
    {
        playGuoGuanAnimation("wanc1");
    }
    private void playHuoGuanAnimation2()
    {
        playGuoGuanAnimation("wanc2");
    }

    /// <summary>
    /// Like the stamps, this badge animation runs only through Invoke by name. It drops the badge
    /// from 2.5x to normal size in 0.2 s at (240, 50).
    /// </summary>
    private void playJiluAnimation()
    {
        this.gameObject.transform.Find("jilu_pic").gameObject.SetActive(true);
        this.gameObject.transform.Find("jilu_pic").localPosition = new Vector3(240, 150 - 100, 0);
        this.gameObject.transform.Find("jilu_pic").localScale = new Vector3(2.5f, 2.5f, 2.5f);

        this.gameObject.transform.Find("jilu_pic").DOScale(1f, 0.2f);
    }

    /// <summary>
    /// Both particle systems must exist as children named ef_firework1 and ef_firework2.
    /// </summary>
    private void playEffection()
    {
        this.gameObject.transform.Find("ef_firework1").GetComponent<ParticleSystem>().Play();
        this.gameObject.transform.Find("ef_firework2").GetComponent<ParticleSystem>().Play();
    }

    //下一关卡
    public void nextTimu()
    {
        //判断是否需要进入过渡
        if (m_status == 3 || m_status == 4)
        {
            //切换场景，进入主页，同时章节过渡
            SceneManager.LoadScene("selectLevel");
        }
        else
        {
            // The pass number in UserData is advanced before the game scene is loaded again from
            // scratch.
            UserData.g_currPassInfo.passNum++;
            SceneManager.LoadScene("gm_hrd");
        }

    }

    //关闭
    public void onClose()
    {
        //隐藏自己
        Vector3 dstPos = Vector3.zero + new Vector3(0, 2500, 0);
        // The dialog is only moved off-screen, not destroyed or deactivated, so the panel can find
        // it by path and slide it back in after the next solve.
        this.gameObject.transform.DOLocalMove(dstPos, 0.5f);
    }

    //再来一盘
    public void reStartTimu()
    {
        if (Global.g_hrdGameMode == HRD_GameMode.HRD_GAME_PASSMODE)
        {
            // Pass mode restarts by reloading the whole game scene.
            SceneManager.LoadScene("gm_hrd");
        }
        else if (Global.g_hrdGameMode == HRD_GameMode.HRD_GAME_QUICKMODE)
        {
            // Quick mode keeps the scene: it hides the dialog and lets hrd_gm restart the board.
            onClose();
            this.gameObject.transform.parent.GetComponent<hrd_gm>().onRestart();
        }
    }
}
