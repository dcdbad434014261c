/*
 * Uses the same paging scheme as LevelPage, for HRD puzzles. Init destroys the old pages, numbers
 * the levels from bookIndex*100 + 1 and cuts them into pages of 24. It tells each hrd_PageItem how
 * many of its items to unlock, then resets the child ScrollPage. hrd_BookPage passes book index 0
 * and the puzzle count, so levels run from 1 to that count. Back slides both panels 1200 units
 * right.
 */
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.SceneManagement;

using UnityEngine.UI;
using DG.Tweening;

public class hrd_LevelPage : MonoBehaviour
{
    public GameObject bookPage;
    public GameObject levelPage;

    private const int NUM_ONE_PAGE = 24;

    private int m_bookIndex;

    public int m_levelNum = 50;
    public int m_enableNum = 1;
    public List<int> itemDatas = new List<int>();
    private List<hrd_PageItem> listPageItem = new List<hrd_PageItem>();

    public hrd_PageItem prefabPageItem;

    // Use this for initialization
    void Start()
    {
    }

    void Update()
    {
        if (Input.GetKeyDown(KeyCode.Escape))
        {
            if (levelPage.transform.localPosition.x < 100f)
            {
                onBackClick();
            }
        }
    }

    public void Init(int bookIndex, int numLevel, int enableNum)
    {
        m_bookIndex = bookIndex;
        // At most 50 levels can be unlocked, even when the puzzle list is longer; the rest stay
        // locked.
        if (enableNum > 50)
        {
            enableNum = 50;
        }
        m_levelNum = numLevel;
        m_enableNum = enableNum;
        itemDatas.Clear();

        for (int i = 0; i < listPageItem.Count; i++)
        {
            Destroy(listPageItem[i].gameObject);
        }
        listPageItem.Clear();

        for (int i = 1; i <= m_levelNum; i++)
        {
            itemDatas.Add((m_bookIndex * 100) + i);
        }

        int pageCount;
        // With 50 levels, 50 / 24 truncates to 2, and the remainder of 2 adds a third page holding
        // levels 49 and 50.
        pageCount = Mathf.CeilToInt(m_levelNum / NUM_ONE_PAGE);
        if ((m_levelNum % NUM_ONE_PAGE) != 0)
        {
            pageCount++;
        }
        Debug.Log("pagecount = " + pageCount);

        for (int i = 0; i < pageCount; ++i)
        {
            listPageItem.Add(CreatePageItem());
        }

        // Running count of unlocked levels still to place. With 30, page 0 gets 24 unlocked and
        // page 1 gets 30 - 24 = 6. Later pages get a zero or negative count, which locks them
        // entirely.
        int enableNumTemp = m_enableNum;
        for (int i = 0; i < pageCount; i++)
        {
            List<int> sublist = new List<int>();
            for (int j = i * NUM_ONE_PAGE; ((j < i * NUM_ONE_PAGE + NUM_ONE_PAGE) && (j < itemDatas.Count)); j++)
            {
                sublist.Add(itemDatas[j]);
                enableNumTemp--;
            }

            if (enableNumTemp > 0)
            {
                listPageItem[i].Init(i, sublist, NUM_ONE_PAGE);
            }
            else
            {
                listPageItem[i].Init(i, sublist, enableNumTemp + sublist.Count);
            }
        }
        GetComponentInChildren<ScrollPage>().resetDisplay();
    }

    hrd_PageItem CreatePageItem()
    {
        hrd_PageItem item = Object.Instantiate(prefabPageItem);
        {
            item.gameObject.SetActive(true);
            item.transform.SetParent(prefabPageItem.transform.parent);
            item.transform.localScale = Vector3.one;
            item.transform.localPosition = Vector3.zero;
        }
        return item;
    }

    public void onBackClick()
    {
        Global.g_playSound("btn_click");
        bookPage.transform.DOLocalMove(bookPage.transform.localPosition + new Vector3(1200, 0, 0), 0.5f);
        levelPage.transform.DOLocalMove(levelPage.transform.localPosition + new Vector3(1200, 0, 0), 0.5f);
    }
}
