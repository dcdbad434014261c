/*
 * A character cell for the poem game, whose clicks are forwarded to shuerte_gm_poem. A correct
 * pick greys and locks the cell, and a copy of its label flies to the next slot of the
 * controller's tip line. The controller's tip and valid-string indexes advance on each pick, and a
 * punctuation slot that follows is revealed together with the character. When the last tip slot is
 * filled, the finish dialog opens once, one second later.
 */
using System.Collections.Generic;
using DG.Tweening;
using UnityEngine;
using UnityEngine.UI;

public class shuerte_Block_Poem : MonoBehaviour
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

    public void init(string txt, int lineBlockNum, int stepLength)
    {
       
        this.m_txt = txt;

        
        // The cell is 4 units smaller than the grid step, which leaves a gap between neighbours.
        this.gameObject.GetComponent<RectTransform>().sizeDelta = new Vector2(stepLength - 4,stepLength - 4);
        int fontSz = 60;
        
        // Lines of up to 6 cells use font size 50. Longer lines use 40.
        if (lineBlockNum <= 5)
        {
            fontSz = 50;
        }else if (lineBlockNum == 6)
        {
            fontSz = 50;
        }else{
            fontSz = 40;
        }

        
        this.gameObject.GetComponentInChildren<Text>().fontSize = fontSz;
        this.gameObject.GetComponentInChildren<Text>().gameObject.transform.localPosition+=new Vector3(0, (0), 0);
        this.gameObject.GetComponentInChildren<Text>().gameObject.GetComponent<RectTransform>().sizeDelta = new Vector2(stepLength - 4,stepLength - 4);
        
        this.gameObject.GetComponentInChildren<Text>().text = m_txt;
        
        this.gameObject.transform.localScale = Vector3.zero;
        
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
        if (Global.g_enableInput && !m_bFinished)
        {
           GameObject.Find("Canvas").GetComponent<shuerte_gm_poem>().blockClickHandle(this.gameObject);
        }
    }
    

    public void onOk(Schulte_GameMode mode)
    {
     
        Global.g_playSound("blockClick");
        
        this.gameObject.GetComponent<Image>().color = Color.gray;

        m_bFinished = true;
        
        //gm
        shuerte_gm_poem gm = GameObject.Find("Canvas").GetComponent<shuerte_gm_poem>();

        GameObject realObj = gameObject.transform.Find("Text").gameObject;
        // The label copy goes under tipPanel, last in order so it draws on top, and starts at the
        // label's world position before it flies.
        GameObject ziObj = Instantiate(realObj);
        ziObj.transform.parent = GameObject.Find("Canvas/BG/tipPanel").transform;
        ziObj.transform.SetAsLastSibling();
        ziObj.transform.localScale = Vector3.one;
        ziObj.transform.position = realObj.transform.position;
        
        // The target is read before m_currTipStrIndex advances, so the copy flies to the slot
        // being filled now.
        Vector3 endPos = gm.m_tipObjList[gm.m_currTipStrIndex].transform.position;
        
        // The valid-string index stops at the last entry and never runs past the list.
        if(gm.m_currValidStrIndex < gm.m_validStrList.Count - 1)
        {
            gm.m_currValidStrIndex ++;
            gm.updateTipTxt();
        }
        
        List<GameObject> tipStrList = new List<GameObject>();
        
        tipStrList.Add(gm.m_tipObjList[gm.m_currTipStrIndex]);
        gm.m_currTipStrIndex++;

        // If the slot after the character holds a symbol, it is revealed in the same step. For
        // example, with slot 4 a character and slot 5 a comma, both are collected and the index
        // moves to 6.
        if (gm.m_currTipStrIndex < gm.m_tipObjList.Count && gm.bIsSymobl(gm.m_tipObjList[gm.m_currTipStrIndex].GetComponent<Text>().text))
        {
            tipStrList.Add(gm.m_tipObjList[gm.m_currTipStrIndex]);
            gm.m_currTipStrIndex ++;
        }
        
        ziObj.transform.DOMove(endPos, 0.5f).OnComplete(
            ()=>{
                Destroy(ziObj);
                gm.updateTipStr(tipStrList);
                
                // m_bFinshed makes sure the dialog is scheduled only once. Invoke calls the
                // private showFinishDlg by name after 1 s.
                if (tipStrList[tipStrList.Count - 1] == gm.m_tipObjList[gm.m_tipObjList.Count - 1] && !gm.m_bFinshed)
                {
                    Invoke("showFinishDlg",1.0f);
                    gm.m_bFinshed = true;
                }
                    
            });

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
