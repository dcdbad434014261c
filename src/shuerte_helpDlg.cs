/*
 * Help dialog that shows page images cloned from prefabPageItem. Init replaces any earlier pages,
 * and onClose slides the dialog 2500 units up instead of destroying it, so shuerte_SetDlg.showHelp
 * can reuse it.
 */
using System.Collections.Generic;
using UnityEngine;
using DG.Tweening;
using UnityEngine.UI;

public class shuerte_helpDlg : MonoBehaviour
{
    // Start is called before the first frame update
    void Start()
    {
        
    }

    // Update is called once per frame
    void Update()
    {
        
    }    

    public void onClose()
    {
        Vector3 vec = Vector3.zero + new Vector3(0f, 2500f, 0f);
        gameObject.transform.DOLocalMove(vec, 0.5f);

    }


    // 活跃的Image对象的列表
    private List<Image> listPageItem = new List<Image>();

    public Image prefabPageItem;

    private Image CreatePageItem(string picName)
    {
        Image image = Instantiate(prefabPageItem);
        image.gameObject.SetActive(true);
        // Each clone is activated and placed under the template's parent at its origin.
        image.gameObject.transform.SetParent(prefabPageItem.transform.parent);
        image.transform.localScale = Vector3.one;
        image.transform.localPosition = Vector3.zero;
        image.sprite = Resources.Load<Sprite>(picName);
        return image;
    }

    public void Init(int pageCount)
    {
        // 销毁列表中的对象
        for(int i=0;i< listPageItem.Count; i++)
        {
            // Earlier pages are destroyed before the list is cleared, so each Init leaves exactly
            // pageCount images.
            Destroy(listPageItem[i].gameObject);
        }

        listPageItem.Clear();


        for(int i=0;i< pageCount;i++)
        {
            // Page i loads sprite pic/gm_shuerte/h{i}; e.g. pageCount 2 loads h0 and h1.
            string gm_pic = string.Format("pic/gm_shuerte/h{0}", i);
            listPageItem.Add(CreatePageItem(gm_pic));
        }
    }


    
}
