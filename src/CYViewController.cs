/*
 * Fills a reusable scroll list with idioms. showData hands the whole list to the base controller's
 * ReloadData, and UpdateCell writes one entry's cyname, pinyin and explain strings into the cell's
 * child Text objects of those same names, so every cell must have all three children.
 */
using System.Collections.Generic;
using ReuseScroller;
using UnityEngine;
using UnityEngine.UI;

public struct cyViewItemData
{
    public string cyname;
    public string pinyin;
    public string explain;
}

//成语列表：每行一个成语，带拼音和解释
public class CYViewController : BaseController<cyViewItemData>
{
    public void showData(List<cyViewItemData> list)
    {
        ReloadData(list);
    }

    protected override void UpdateCell(GameObject cell, cyViewItemData data)
    {
        cell.transform.Find("cyname").GetComponent<Text>().text = data.cyname;
        cell.transform.Find("pinyin").GetComponent<Text>().text = data.pinyin;
        cell.transform.Find("explain").GetComponent<Text>().text = data.explain;
    }
}
