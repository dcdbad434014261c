/*
 * An HRD level button. Init picks the lock or unlock sprite and shows the number only when
 * unlocked. A click on an unlocked item stores its number in UserData.g_currPassInfo, whose size
 * kind hrd_BookPage set earlier, and loads gm_hrd.
 */
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.SceneManagement;
using DG.Tweening;

public class hrd_SelectItem : MonoBehaviour
{
    public Text txt;
    public int m_passNum;
    public bool m_benable;

    void Start()
    {
    }

    void Update()
    {
    }

    public void Init(int passNum, bool bLock)
    {
        Image img = this.transform.GetComponent<Image>();
        if (bLock)
        {
            img.sprite = Resources.Load<Sprite>("pic/lock_level");
            m_benable = false;
        }
        else
        {
            img.sprite = Resources.Load<Sprite>("pic/unlock_level");
            txt.text = passNum.ToString();
            m_benable = true;
        }
        m_passNum = passNum;
    }

    public void onClick()
    {
        if (m_benable)
        {
            UserData.g_currPassInfo.passNum = m_passNum;
            Global.g_playSound("btn_click");
            SceneManager.LoadScene("gm_hrd");
        }
    }
}
