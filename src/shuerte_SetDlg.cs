/*
 * Settings dialog that mirrors UserData.g_settingInfo in its dropdowns and writes each change back
 * to both that object and PlayerPrefs. Init loads the dropdown values while m_bready is false, so
 * change handlers fired by those assignments do not show the block-kind toast. Each
 * save...ByChanged method reads its value straight from its control. The help and stats buttons
 * create their prefab under Canvas on first use and reuse it later. Each call brings the dialog to
 * the front and slides it in from 1500 units above.
 */
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.SceneManagement;
using DG.Tweening;
public class shuerte_SetDlg : MonoBehaviour
{
    // Start is called before the first frame update
    void Start()
    {
        Init();
    }

    // Update is called once per frame
    void Update()
    {
        
    }
    public void onBack()
    {
        Global.g_playSound("btn_click");
        SceneManager.LoadScene("selectLevel_shuerte");
    }
    public void onStart()
    {
        Global.g_playSound("btn_click");
        SceneManager.LoadScene("gm");
    }

    /// <summary>
    /// False while Init assigns dropdown values and true afterwards; only saveBlockKindByChanged
    /// checks it, so the toast appears only for user changes.
    /// </summary>
    private bool m_bready;
    public void Init()
    {
        m_bready = false;

        gameObject.transform.Find("colorDD").GetComponent<Dropdown>().value
            = UserData.g_settingInfo.m_colorFlag;

        gameObject.transform.Find("hideDD").GetComponent<Dropdown>().value
            = UserData.g_settingInfo.m_boxClickAction;

        gameObject.transform.Find("cdDD").GetComponent<Dropdown>().value
            = UserData.g_settingInfo.m_countDown;

        gameObject.transform.Find("modeDD").GetComponent<Dropdown>().value
            = UserData.g_settingInfo.m_execMode;

        // The size dropdown index is offset from MySizeKind.SIZE_THREE: index 0 means SIZE_THREE,
        // and saveSizeByChanged adds the offset back before saving.
        gameObject.transform.Find("sizeDD").GetComponent<Dropdown>().value
        = UserData.g_settingInfo.m_sizeKind-MySizeKind.SIZE_THREE;

        m_bready = true;
    }

    public void saveBlockKindByChanged()
    {
        // Reads Panel/boxType/Dropdown, a control Init does not set, and stores the value before
        // the check so it is saved whether or not the toast shows.
        UserData.g_settingInfo.m_blockKind =  gameObject.transform.Find("Panel/boxType/Dropdown").GetComponent<Dropdown>().value;
        // Value 1 shows the toast only once m_bready is true.
        if(m_bready && UserData.g_settingInfo.m_blockKind == 1)
        {
            Global.g_showToast("字母只在5X5下有效");
        }
        PlayerPrefs.SetInt("setting_blockKind", UserData.g_settingInfo.m_blockKind);
    }

    public void saveColorFlagByChanged()
    {
        UserData.g_settingInfo.m_colorFlag = gameObject.transform.Find("colorDD").GetComponent<Dropdown>().value;
        PlayerPrefs.SetInt("setting_colorFlag", UserData.g_settingInfo.m_colorFlag);
    }
    public void saveBoxClickActionByChanged()
    {
        UserData.g_settingInfo.m_boxClickAction = gameObject.transform.Find("hideDD").GetComponent<Dropdown>().value;
        PlayerPrefs.SetInt("setting_boxClickAction", UserData.g_settingInfo.m_boxClickAction);
     }

    public void saveCountDownByChanged()
    {
        UserData.g_settingInfo.m_countDown = gameObject.transform.Find("cdDD").GetComponent<Dropdown>().value;
        PlayerPrefs.SetInt("setting_countDown", UserData.g_settingInfo.m_countDown);
    }

    public void saveSizeByChanged()
    {
        UserData.g_settingInfo.m_sizeKind = gameObject.transform.Find("sizeDD").GetComponent<Dropdown>().value+MySizeKind.SIZE_THREE;
        PlayerPrefs.SetInt("setting_sizeKind", UserData.g_settingInfo.m_sizeKind);
    }
    public void saveExecModeByChanged()
    {
        UserData.g_settingInfo.m_execMode = gameObject.transform.Find("modeDD").GetComponent<Dropdown>().value;
        PlayerPrefs.SetInt("setting_execMode", UserData.g_settingInfo.m_execMode);
    }


    public void showHelp()
    {
        Global.g_playSound("btn_click");

        GameObject helpObj = GameObject.Find("Canvas/HELP_DLG");

        if (helpObj == null)
        {
            helpObj = Instantiate(Resources.Load("prefabs/shuerte/HELP_DLG") as GameObject);
            helpObj.transform.parent = GameObject.Find("Canvas").transform;
            helpObj.transform.localScale = Vector3.one;
            helpObj.name = "HELP_DLG";
        }

        // Two help pages are built; shuerte_helpDlg.Init destroys its earlier page images first,
        // so reopening the dialog does not duplicate them.
        int pageCount = 2;


        helpObj.GetComponent<shuerte_helpDlg>().Init(pageCount);

        // SetAsLastSibling draws the dialog above the other Canvas children, and the tween from
        // 1500 units above to the centre over 0.5 s gives the slide-in.
        helpObj.transform.SetAsLastSibling();
        helpObj.transform.localPosition = Vector3.zero + new Vector3(0f, 1500f, 0f);
        helpObj.transform.DOLocalMove(Vector3.zero, 0.5f);
    }



    public void showStatsData()
    {
        GameObject gm = GameObject.Find("Canvas/Stats_DLG");

        if (gm == null)
        {
            gm = Instantiate(Resources.Load("prefabs/Stats_DLG") as GameObject);
            gm.transform.parent = GameObject.Find("Canvas").transform;
            gm.transform.localScale = Vector3.one;
            gm.name = "Stats_DLG";
        }

        gm.GetComponent<shuerte_StatsDLG>().show();
        gm.transform.SetAsLastSibling();
        gm.transform.localPosition = Vector3.zero + new Vector3(0f, 1500f, 0f);
        gm.transform.DOLocalMove(Vector3.zero, 0.5f);
    }

}
