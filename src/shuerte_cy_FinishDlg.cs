/*
 * Fills the idiom-game finish dialog. It copies the current timer text, shows the found count from
 * UserData.g_cyFinishIndex, and lists every idiom in the shuerte_gm_cy controller's m_cyList, with
 * pinyin, name and explanation, in a scroll view. OnNext reloads the idiom game scene. init needs
 * the Canvas controller and the timer to exist when it is called.
 */
using System;
using System.Collections.Generic;
using ReuseScroller;
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;

public class shuerte_cy_FinishDlg : MonoBehaviour
{
    // Start is called before the first frame update
    void Start()
    {
        
    }

    public void init()
    {
        // The time shown is the timer text at the moment init runs, not a value computed here.
        this.gameObject.transform.Find("rect/timeTxt").GetComponent<Text>().text = "完成时间：" + GameObject.Find("Canvas/BG/titlePanel/timer").GetComponent<Text>().text;
        
        this.gameObject.transform.Find("rect/finishNum").GetComponent<Text>().text = String.Format("已经找到成语：{0}个", UserData.g_cyFinishIndex);

        List<RAW_CY> cyList = GameObject.Find("Canvas").GetComponent<shuerte_gm_cy>().m_cyList;
        List<cyViewItemData> viewItems = new List<cyViewItemData>();
        // One scroll row is built per idiom in the controller's list, in list order.
        for (int i = 0; i < cyList.Count; i++)
        {
            cyViewItemData item = default(cyViewItemData);
            item.pinyin = cyList[i].pinyin;
            item.cyname = cyList[i].chengyu;
            item.explain = cyList[i].explain;
            viewItems.Add(item);
        }
        
        // The scroll view is found by its absolute path, so the dialog object must be named
        // finishDLG directly under Canvas.
        GameObject.Find("Canvas/finishDLG/rect/bottom_Panel/ScrollViewVertical").GetComponent<CYViewController>().showData(viewItems);
    }
    
    // Update is called once per frame
    void Update()
    {
        
    }

    public void OnNext()
    {
        Global.g_playSound("btn_click");
        SceneManager.LoadScene("gm_shuerte_cy");
    }
}
