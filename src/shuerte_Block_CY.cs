/*
 * A character cell for the idiom game. init sets its text and pops it in with a scale tween of
 * random length. Clicks are forwarded to shuerte_gm_cy until onOk greys the cell and marks it
 * finished.
 */
using DG.Tweening;
using UnityEngine;
using UnityEngine.UI;

public class shuerte_Block_CY : MonoBehaviour
{
    public string m_txt;

    public bool m_bFinished = false;
    // Start is called before the first frame update
    void Start()
    {
        
    }

    // Update is called once per frame
    void Update()
    {
        
    }

    public void init(string txt)
    {
       
        this.m_txt = txt;
        
        this.gameObject.GetComponentInChildren<Text>().text = m_txt;

        this.gameObject.transform.localScale = Vector3.zero;
        
        // The pop-in lasts between 0.3 and 1.2 seconds, so cells appear at staggered times.
        this.gameObject.transform.DOScale(Vector3.one, 0.2f + Random.Range(0.1f,1.0f));
    }
   
    
    public void displayNumber(bool bDisplay)
    {
        if (bDisplay)
        {
            this.gameObject.GetComponentInChildren<Text>().text = m_txt;
        }
        else {
            this.gameObject.GetComponentInChildren<Text>().text = "";
        }
    }

    public void onMouseDown()
    {
        // Finished cells and cells clicked while input is disabled are ignored.
        if (Global.g_enableInput && !m_bFinished)
        {
           GameObject.Find("Canvas").GetComponent<shuerte_gm_cy>().blockClickHandle(this.gameObject);
        }
    }
    

    public void onOk()
    {
     
        Global.g_playSound("blockClick");
        
        this.gameObject.GetComponent<Image>().color = Color.gray;

        // Once set, this flag blocks all further clicks on the cell.
        m_bFinished = true;
    }

    public void onFalse()
    {
        Global.g_playSound("false");

    }

    private void showFinishDlg()
    {
        GameObject.Find("Canvas").GetComponent<shuerte_gm_poem>().showFinishDlg();
    }

}
