/*
 * Loads the poem title list from the database and shows it as rows in the scroll view held by
 * m_SCView, enabling each row whose 1-based position is within UserData.g_enablePassPoemShuerte.
 * showAllCY is the entry point: it refills m_allCyList through DBHandler and then builds one row
 * per title. The window can also open or reuse a detail window under the Canvas, and it destroys
 * itself on back.
 */
using System.Collections.Generic;
using ReuseScroller;
using UnityEngine;

public class DictionaryWindow : MonoBehaviour
{
    public GameObject m_SCView;

    private List<string> m_cyList = new List<string>();
    private List<string> m_allCyList = new List<string>();
    // Start is called before the first frame update
    void Start()
    {
        
    }


    // Update is called once per frame
    void Update()
    {
        
    }

    public void showAllCY()
    {
        getData();
        displayAllCy();
    }
    
    private void getData()
    {

        m_allCyList = DBHandler.getPoemTitleList();
    }

    private void displayCyList(List<string> cyLisy)
    {
        List<DicViewItemData> list = new List<DicViewItemData>();
        for (int i = 0; i < cyLisy.Count; i++)
        {
            DicViewItemData item = default(DicViewItemData);
            item.name = cyLisy[i];
            // Rows are numbered from 1, not 0. With g_enablePassPoemShuerte = 3, rows 1 to 3 are
            // enabled and row 4 onward is disabled.
            item.rowId = i + 1;
            
           if( item.rowId <=UserData.g_enablePassPoemShuerte)
           {
               item.bEnable = true;
            }
            else{
               item.bEnable = false;
            }
            
            list.Add(item);
        }
        
        m_SCView.GetComponent<DicViewController>().showData(list);
        
    }
    private void displayAllCy()
    {
        displayCyList(m_allCyList);
    }

    public void showDetailForCy(string cy)
    {
        // An existing detail window found at this path is reused, so repeated calls never create a
        // second copy.
        GameObject dlg = GameObject.Find("Canvas/dictionaryDetailWin");
        if (dlg == null)
        {
            dlg = Instantiate( Resources.Load("prefabs/dictionaryDetailWin") as GameObject);
            dlg.transform.parent = GameObject.Find("Canvas").transform;
            dlg.transform.localScale = Vector3.one;
            // The fixed name lets the Find above match this instance on later calls.
            dlg.name = "dictionaryDetailWin";
        }

        // The position is reset on every call, for a reused window as well as a new one.
        dlg.transform.localPosition = Vector3.zero;
    }

    public void OnBackBtn()
    {
        Destroy(this.gameObject);
    }
}
