/*
 * One page of the level grid. Init clones the SelectItem template beside it, once per level
 * number, and locks every item from index enableNum on.
 */
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.SceneManagement;
using DG.Tweening;

public class PageItem : MonoBehaviour
{

    public SelectItem prefabItem;
    private int m_pageIndex;
    List<SelectItem> listItem = new List<SelectItem>();

    public void Init(int pageIndex, List<int> datas, int enableNum)
    {
        m_pageIndex = pageIndex;
        int length = datas.Count;
        for (int i = 0; i < length; i++)
        {
            // enableNum counts from the start of the page. A value of 6 unlocks the first six
            // items, zero or a negative value locks them all, and 24 or more unlocks the whole
            // page.
            if (i < enableNum)
            {
                listItem.Add(CreateItem(datas[i], false));
            }
            else
            {
                listItem.Add(CreateItem(datas[i], true));
            }
        }
    }

    SelectItem CreateItem(int passNum, bool bLock)
    {
        SelectItem item = Object.Instantiate(prefabItem);
        {
            item.gameObject.SetActive(true);
            item.transform.SetParent(prefabItem.transform.parent);
            item.transform.localScale = Vector3.one;
            item.transform.localPosition = Vector3.zero;
        }
        item.Init(passNum, bLock);
        return item;
    }

}
