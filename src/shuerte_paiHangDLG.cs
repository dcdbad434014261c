/*
 * Ranking dialog driven by the show coroutine, which works through phpMySQL calls that leave their
 * results in static fields. It looks up the current user and submits UserData.g_bestTimeCeyan,
 * either as a new record or as an update when it beats the stored time. It then fetches the top
 * list and the user's own row and hands them to showData. showData fills the header from
 * phpMySQL.m_queryRow and the scroll view from m_rows100.
 */
using System.Collections;
using System.Collections.Generic;
using ReuseScroller;
using UnityEngine;
using UnityEngine.UI;

public class shuerte_paiHangDLG : MonoBehaviour
{
    // Start is called before the first frame update
    void Start()
    {
        
    }

    // Update is called once per frame
    void Update()
    {
        
    }


    /// <summary>
    /// Rows shown in the table; after a successful load it holds the fetched top list with the
    /// current user's row appended last.
    /// </summary>
    List<PaiHangRow> m_rows100 = new List<PaiHangRow>();
    private void showData()
    {
        // The header always reads phpMySQL.m_queryRow, so after a failed request it shows whatever
        // row the last query left there.
        gameObject.transform.Find("tablePanel/tableHeadPanel/currUserInfo1").GetComponent<Text>().text
            = string.Format("当前用户：{0}", phpMySQL.m_queryRow.name);

        gameObject.transform.Find("tablePanel/tableHeadPanel/currUserInfo2").GetComponent<Text>().text
            = string.Format("名       次：{0}             纪录：{1}秒", phpMySQL.m_queryRow.no, phpMySQL.m_queryRow.record);

        List<shuerte_ScrollViewPaiHangItem> dataList = new List<shuerte_ScrollViewPaiHangItem>();
        for (int i = 0; i < m_rows100.Count; i++)
        {
            shuerte_ScrollViewPaiHangItem item = new shuerte_ScrollViewPaiHangItem();
            item.order = m_rows100[i].no;
            item.name = m_rows100[i].name;
            item.spendTime = m_rows100[i].record;
            dataList.Add(item);
        }

        gameObject.transform.Find("tablePanel/ScrollView").GetComponent<shuerte_paiHangScrollView>().showData(dataList);

    }
    public void OnClose()
    {
        Destroy(gameObject);

    }
    
    public void OnGenTestData()
    {


        // Starts 10000 submit coroutines for names e0 to e9999, each with a random time from 4 to
        // 30 seconds; they run concurrently, not one after another.
        for (int i=0;i<10000;i++)
        {
            string name = string.Format("e{0}", i);
            float spendTime = UnityEngine.Random.Range(4f, 30f);

            StartCoroutine(gameObject.GetComponent<phpMySQL>().submit_record(name, spendTime));

            
        }
    }

  
    private void cancalLoad()
    {

    }
    public IEnumerator show()
    {
        string userName = UserData.g_userName;

        float spendTime = UserData.g_bestTimeCeyan;

        yield return StartCoroutine(this.gameObject.GetComponent<phpMySQL>().query_spendTime(userName));

        // On a failed lookup the table is emptied and shown at once, and nothing is submitted.
        if (phpMySQL.m_error != "")
        {
            CommonUI.showMessageBoxSure("链接网络失败，请确认网络已经打开。", new MessageBoxHandler(cancalLoad));
            Debug.Log(phpMySQL.m_error);
            m_rows100.Clear();
            this.showData();

            yield break;
        }

        // Row number "-1" means the user has no record yet, so the best time is inserted.
        // Otherwise it replaces the stored time only if smaller; e.g. 12.5 against a stored "14.2"
        // updates, while 15 does not.
        if (phpMySQL.m_queryRow.no == "-1")
        {
            // 没有查询到纪录行.提交用户数据.
            yield return StartCoroutine(this.gameObject.GetComponent<phpMySQL>().submit_record(userName, spendTime));
        }
        else
        {
            if (spendTime < float.Parse(phpMySQL.m_queryRow.record))
            {
                yield return StartCoroutine(this.gameObject.GetComponent<phpMySQL>().update_record(userName, spendTime));
            }
        }

        m_rows100.Clear();
        yield return StartCoroutine(this.gameObject.GetComponent<phpMySQL>().query_record100());
        // The user's row is fetched after the top list, and m_error is checked only once, after
        // both requests.
        yield return StartCoroutine(this.gameObject.GetComponent<phpMySQL>().query_record(userName));

        if (phpMySQL.m_error == "")
        {
            m_rows100 = phpMySQL.m_queryRows100;
            m_rows100.Add(phpMySQL.m_queryRow);

            this.showData();
        }
        else
        {
            this.showData();
            CommonUI.showMessageBoxSure("链接网络失败，请确认网络已经打开。", new MessageBoxHandler(cancalLoad));
            Debug.Log(phpMySQL.m_error);
        }
    }


    public void OnQuery2()
    {
        StartCoroutine(Query2());
    }

    public IEnumerator Query2()
    {
        string userName = "hi";
        yield return StartCoroutine(this.gameObject.GetComponent<phpMySQL>().query_spendTime(userName));

        if (phpMySQL.m_error == "")
        {
            if (phpMySQL.m_queryRow.no == "-1")
            {
                CommonUI.showMessageBoxSure("没有查询到此用户。", new MessageBoxHandler(cancalLoad));

            }
            else
            {
                CommonUI.showMessageBoxSure(phpMySQL.m_queryRow.name + "   " + phpMySQL.m_queryRow.record, new MessageBoxHandler(cancalLoad));
            }
        }
        else
        {

            CommonUI.showMessageBoxSure("链接网络失败，请确认网络已经打开。", new MessageBoxHandler(cancalLoad));
            Debug.Log(phpMySQL.m_error);
        }
    }

}
