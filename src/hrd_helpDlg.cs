/*
 * Builds a paged help dialog. Init clones the prefabPageItem template once per page, loads the
 * sprites pic/gm_hrd/h0, h1 and so on into the clones, and resets the child ScrollPage. onClose
 * slides the dialog 2500 units up.
 */
using System.Collections.Generic;
using UnityEngine;
using DG.Tweening;
using UnityEngine.UI;
using UnityEngine.SceneManagement;

public class hrd_helpDlg : MonoBehaviour
{
    public Image prefabPageItem;

    private List<Image> listPageItem = new List<Image>(); // 一组预制体物体


    void Start()
    {

    }

    void Update()
    {

    }

    public void onClose()
    {
        Vector3 topPos = Vector3.zero + new Vector3(0, 2500, 0);
        this.gameObject.transform.DOLocalMove(topPos, 0.5f);
    }

    // 创建一个子面板
    private Image CreatePageItem(string picName)
    {
        Image pageItem = Instantiate(prefabPageItem);

        // Each clone is activated explicitly, whatever the template's own active state.
        pageItem.gameObject.SetActive(true);

        pageItem.transform.SetParent(prefabPageItem.transform.parent);//设置父物体
        pageItem.transform.localScale = Vector3.one;//设置比例
        pageItem.transform.localPosition = Vector3.zero;//设置坐标
        pageItem.sprite = Resources.Load<Sprite>(picName);
        return pageItem;
    }

    public void Init(int pageCount)
    {
        // Pages from an earlier Init are destroyed first, so reopening the dialog does not pile up
        // copies.
        for (int i = 0; i < listPageItem.Count; i++)
        {
            Destroy(listPageItem[i].gameObject);
        }

        listPageItem.Clear();

        for (int i = 0; i < pageCount; i++)
        {
            string spriteName = string.Format("pic/gm_hrd/h{0}", i);

            listPageItem.Add(CreatePageItem(spriteName));
        }

        GetComponentInChildren<ScrollPage>().resetDisplay();

    }

}
