/*
 * One HRD page. Init clones the hrd_SelectItem template next to itself, once per level number, and
 * locks every item whose position on the page is at or past enableNum.
 */
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.SceneManagement;
using DG.Tweening;

public class hrd_PageItem : MonoBehaviour
{

    public hrd_SelectItem prefabItem;
    private int m_pageIndex;
    List<hrd_SelectItem> listItem = new List<hrd_SelectItem>();

    // Use this for initialization
    void Start()
    {

    }

    // Update is called once per frame
    void Update()
    {

    }

    public void Init(int pageIndex, List<int> datas, int enableNum)
    {
        m_pageIndex = pageIndex;
        int length = datas.Count;
        for (int i = 0; i < length; i++)
        {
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

    hrd_SelectItem CreateItem(int passNum, bool bLock)
    {
        // The clone is activated and reset to unit scale and zero local position under the
        // template's parent, leaving placement to whatever lays out that parent. The template
        // itself is left untouched.
        hrd_SelectItem item = Object.Instantiate(prefabItem);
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
