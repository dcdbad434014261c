/*
 * Shows the poem list in a reusable scroll view. UpdateCell sets each cell's name, shows the lock
 * icon and makes the button non-interactable when bEnable is false. A click on an enabled entry
 * stores its rowId in UserData.g_currPassPoemShuerte, plays the click sound and loads scene
 * gm_shuerte_poem.
 */
using System.Collections.Generic;
using ReuseScroller;
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.SceneManagement;

public struct DicViewItemData
{
    public string name;
    public int rowId;
    public bool bEnable;
}

//古诗列表：每行一首诗名，未解锁的加锁，点击已解锁的开始该诗
public class DicViewController : BaseController<DicViewItemData>
{
    public void showData(List<DicViewItemData> list)
    {
        ReloadData(list);
    }

    protected override void UpdateCell(GameObject cell, DicViewItemData data)
    {
        cell.transform.Find("name").GetComponent<Text>().text = data.name;
        cell.transform.Find("lock").gameObject.SetActive(!data.bEnable);
        Button btn = cell.GetComponent<Button>();
        btn.interactable = data.bEnable;
        btn.onClick.AddListener(() => OnItemClick(data));
    }

    private void OnItemClick(DicViewItemData data)
    {
        UserData.g_currPassPoemShuerte = data.rowId;
        Global.g_playSound("btn_click");
        SceneManager.LoadScene("gm_shuerte_poem");
    }
}
