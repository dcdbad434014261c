/*
 * Statistics dialog that loads stored results for one board size and game type from a file in
 * persistentDataPath. It shows them either as a line chart or as a scrolling table. show copies
 * the current settings into the two dropdowns and refreshes, and later dropdown changes call
 * refreshDataShowByDropDownChanged directly. Both paths refill the shared m_lineArr before any
 * view is drawn. Only the active panel is drawn, and modeBtnClick swaps panels and redraws the
 * newly shown one from the same lines.
 */
using System.Collections.Generic;
using XCharts;
using ReuseScroller;
using UnityEngine;
using UnityEngine.UI;
using DG.Tweening;
using System.IO;

public class shuerte_StatsDLG : MonoBehaviour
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
    /// One entry per file line in file order; each is split on '|', with field 0 used as the date
    /// text and field 1 as the time.
    /// </summary>
    List<string> m_lineArr = new List<string>();

    public void show()
    {
        gameObject.transform.Find("TitlePanel/sizeDD").GetComponent<Dropdown>().value
           = UserData.g_settingInfo.m_sizeKind - MySizeKind.SIZE_THREE;

        gameObject.transform.Find("TitlePanel/typeDD").GetComponent<Dropdown>().value
            = UserData.g_settingInfo.m_execMode;

        refreshDataShowByDropDownChanged();
    }


    private void readData()
    {
        // 读取Data数据
        int sizeKind = UserData.g_settingInfo.m_sizeKind;
        int gameType = UserData.g_settingInfo.m_execMode;
        readDataBySizeKind(sizeKind, gameType);
    }
    private void readDataBySizeKind(int sizeKind, int gameType)
    {
        m_lineArr.Clear();
        string stats_filename = "statsData";
        // The prefix depends on game type and the size kind is appended; e.g. DAOLIU_MODE with
        // size kind 5 reads statsData_1_5.json, while other types read statsData5.json.
        if (gameType == MyExecMode.DAOLIU_MODE)
        {
            stats_filename = "statsData_1_";
        }
        else if (gameType == MyExecMode.MATCH_WORD_MODE)
        {
            stats_filename = "statsData_2_";
        }
        string file = Application.persistentDataPath + string.Format("/{0}{1}.json", stats_filename, sizeKind);


        // 检查file是否存在.
        if (!System.IO.File.Exists(file))
        {
            // A missing file leaves m_lineArr empty, since it was cleared above, so both views
            // draw no rows.
            return;
        }

        using (StreamReader reader = new StreamReader(file))//先读取文件 
        {
            // Peek returns -1 only at end of stream, so every line, blank ones included, is added.
            while (reader.Peek() != -1)//读取到文件尾就读下一行，读取到文件行的尾部就休息一下 
            {
                string line = reader.ReadLine();
                m_lineArr.Add(line);
            }
        }
    }

    public void refreshDataShowByDropDownChanged()
    {
        // The size index is shifted back by MySizeKind.SIZE_THREE to match the file name's size
        // kind.
        int sizeKind = gameObject.transform.Find("TitlePanel/sizeDD").GetComponent<Dropdown>().value + MySizeKind.SIZE_THREE;
        int gameType = gameObject.transform.Find("TitlePanel/typeDD").GetComponent<Dropdown>().value;
        readDataBySizeKind(sizeKind, gameType);
        showStatsDataChart();
        showStatsDataTable();
    }


    // 显示数据走势的图表.
    public void showStatsDataChart()
    {
        // The chart is drawn only while its panel is active; modeBtnClick calls this again when
        // the chart panel is shown.
        if (!GameObject.Find("Canvas/Stats_DLG/chartPanel").activeSelf)
        {
            return;
        }



        LineChart chart = GameObject.Find("Canvas/Stats_DLG/chartPanel/interPanel/LineChart").GetComponent<LineChart>();
        chart.ClearData();
        for (int i = 0; i < m_lineArr.Count; i++)
        {
            string[] p2 = m_lineArr[i].Split(new char[] { '|' });
            // float.Parse uses the current culture, so field 1 must be written in that culture's
            // number format.
            float gmVal = float.Parse(p2[1]);
            chart.AddData(0, gmVal);
        }


    }



    // 显示数据列表.
    public void showStatsDataTable()
    {
        if (!GameObject.Find("Canvas/Stats_DLG/tablePanel").activeSelf)
        {
            return;
        }


        List<shuerte_ScrollViewItem> dataList = new List<shuerte_ScrollViewItem>();
        for (int i = 0; i < m_lineArr.Count; i++)
        {
            shuerte_ScrollViewItem item = new shuerte_ScrollViewItem();

            string[] p2 = m_lineArr[i].Split(new char[] { '|' });
            item.dateTime = p2[0];
            item.spendTime = p2[1];
            dataList.Add(item);
        }

        gameObject.transform.Find("tablePanel/ScrollView").GetComponent<shuerte_ScrollView>().showData(dataList);

    }





    public void OnClose()
    {
        Global.g_playSound("btn_click");

        Destroy(gameObject);

    }


    // 切换页面
    public void modeBtnClick()
    {
        GameObject modeBtn = GameObject.Find("Canvas/Stats_DLG/TitlePanel/modeBtn");
        // The tag records which view is showing and flips between "chart" and "table" on each
        // click.
        if (modeBtn.tag == "chart")
        {

            GameObject.Find("Canvas/Stats_DLG/chartPanel").SetActive(false);
            GameObject.Find("Canvas/Stats_DLG/tablePanel").SetActive(true);
            modeBtn.GetComponent<Image>().sprite = Resources.Load<Sprite>("pic/gm_shuerte/icon1");

            showStatsDataTable();


            modeBtn.tag = "table";
        }
        else
        {

            GameObject.Find("Canvas/Stats_DLG/chartPanel").SetActive(true);
            GameObject.Find("Canvas/Stats_DLG/tablePanel").SetActive(false);
            modeBtn.GetComponent<Image>().sprite = Resources.Load<Sprite>("pic/gm_shuerte/icon2");
            showStatsDataChart();
            modeBtn.tag = "chart";

        }
    }



}
