/*
 * Binds leaderboard rows to a reusable scroll list. showData passes the whole list to ReloadData.
 * For each cell it fills, UpdateCell copies order, name and spendTime into child Text objects with
 * those names, so the cell prefab must have all three.
 */
using System.Collections.Generic;
using ReuseScroller;
using UnityEngine;
using UnityEngine.UI;

public struct shuerte_ScrollViewPaiHangItem
{
    public string order;
    public string name;
    public string spendTime;
}

//排行榜：每行名次、昵称和纪录
public class shuerte_paiHangScrollView : BaseController<shuerte_ScrollViewPaiHangItem>
{
    public void showData(List<shuerte_ScrollViewPaiHangItem> list)
    {
        ReloadData(list);
    }

    protected override void UpdateCell(GameObject cell, shuerte_ScrollViewPaiHangItem data)
    {
        cell.transform.Find("order").GetComponent<Text>().text = data.order;
        cell.transform.Find("name").GetComponent<Text>().text = data.name;
        cell.transform.Find("spendTime").GetComponent<Text>().text = data.spendTime;
    }
}
