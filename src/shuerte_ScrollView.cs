/*
 * Binds statistics rows to a reusable scroll list. showData passes the list to ReloadData, and
 * UpdateCell writes each row's dateTime and spendTime strings into the cell's child Text objects
 * of the same names.
 */
using System.Collections.Generic;
using ReuseScroller;
using UnityEngine;
using UnityEngine.UI;

public struct shuerte_ScrollViewItem
{
    public string dateTime;
    public string spendTime;
}

//统计数据表：每行一次成绩的日期和用时
public class shuerte_ScrollView : BaseController<shuerte_ScrollViewItem>
{
    public void showData(List<shuerte_ScrollViewItem> list)
    {
        ReloadData(list);
    }

    protected override void UpdateCell(GameObject cell, shuerte_ScrollViewItem data)
    {
        cell.transform.Find("dateTime").GetComponent<Text>().text = data.dateTime;
        cell.transform.Find("spendTime").GetComponent<Text>().text = data.spendTime;
    }
}
