/*
 * Builds the HRD size picker from two rows of six buttons. The pass panel locks each size by its
 * UserData.g_enableSize counter, while every quick-panel button is enabled. Each button gets a
 * listener bound to its own BookBtnInfo, which holds the mode, size kind, tag and world position.
 * In pass mode a click slides this panel and the level panel left, calls Global.readTimuFile for
 * that size and opens hrd_LevelPage. In quick mode it creates a fresh quick-mode record and loads
 * gm_hrd.
 */
using DG.Tweening;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// Per-button data read by the click listeners. The tag is copied at Start, so later changes to the
/// button's tag do not reach the handler.
/// </summary>
internal class BookBtnInfo
{
    public HRD_GameMode m_mode;
    public Vector3 m_btnPos;
    public int m_sizeKind = MySizeKind.SIZE_THREE;
    public string m_tagStr = "";
}

public class hrd_BookPage : MonoBehaviour
{
    public GameObject bookPage;
    public GameObject levelPage;

    void Start()
    {
        List<int> listEnableNum = new List<int>();
        listEnableNum.Add(UserData.g_enableSize3);
        listEnableNum.Add(UserData.g_enableSize4);
        listEnableNum.Add(UserData.g_enableSize5);
        listEnableNum.Add(UserData.g_enableSize6);
        listEnableNum.Add(UserData.g_enableSize7);
        listEnableNum.Add(UserData.g_enableSize8);

        // Index i walks the list in order, so listEnableNum[i] must stay in step with
        // MySizeKind.SIZE_THREE + i below. A count of zero or less disables the button.
        for (int i = 0; i < 6; i++)
        {
            string strObjName = string.Format("passPanel/book{0}", i + 1);
            Button btn = bookPage.transform.Find(strObjName).GetComponent<Button>();
            if ( listEnableNum[i] > 0)
            {
                string strImg = string.Format("grade{0}_btn1", i);
                btn.image.sprite = Resources.Load<Sprite>("pic/gm_hrd/" + strImg);
                btn.tag = "enable";
            }
            else
            {
                string strImg = string.Format("grade{0}_dis_btn", i);
                btn.image.sprite = Resources.Load<Sprite>("pic/gm_hrd/" + strImg);
                btn.tag = "disable";
            }
            // A new BookBtnInfo inside the loop body gives each lambda its own instance. Sharing
            // one object would hand every click the last button's data.
            BookBtnInfo info = new BookBtnInfo();
            info.m_mode = HRD_GameMode.HRD_GAME_PASSMODE;
            info.m_sizeKind = MySizeKind.SIZE_THREE + i;
            info.m_tagStr = btn.tag;
            info.m_btnPos = btn.transform.position;
            btn.onClick.AddListener(() =>
            {
                onPassModeBtnClick(info);
            });
        }

        for (int i = 0; i < 6; i++)
        {
            string strObjName = string.Format("quickPanel/book{0}", i + 1);
            Button btn = bookPage.transform.Find(strObjName).GetComponent<Button>();
            {
                string strImg = string.Format("grade{0}_btn1", i);
                btn.image.sprite = Resources.Load<Sprite>("pic/gm_hrd/" + strImg);
                btn.tag = "enable";
            }

            BookBtnInfo info = new BookBtnInfo();
            info.m_mode = HRD_GameMode.HRD_GAME_QUICKMODE;
            info.m_sizeKind = MySizeKind.SIZE_THREE + i;
            info.m_tagStr = btn.tag;
            info.m_btnPos = btn.transform.position;
            btn.onClick.AddListener(() =>
            {
                onPassModeBtnClick(info);
            });
        }
        Global.g_resumeBGMusic();
    }

    void onPassModeBtnClick(BookBtnInfo info)
    {
        if (info.m_tagStr == "disable")
        {
            // A disabled button shows the toast at its captured world position and plays no click
            // sound.
            Global.g_showToast("完成前一尺寸20个小关即可激活", info.m_btnPos);
            return;
        }
        Global.g_playSound("btn_click");

        if (info.m_mode == HRD_GameMode.HRD_GAME_PASSMODE)
        {
            bookPage.transform.DOLocalMove(bookPage.transform.localPosition + new Vector3(-1200, 0, 0), 0.5f);
            levelPage.transform.DOLocalMove(levelPage.transform.localPosition + new Vector3(-1200, 0, 0), 0.5f);
            hrd_LevelPage levelPageComp = levelPage.transform.GetComponent<hrd_LevelPage>();

            string timuFilename = string.Format("size{0}", info.m_sizeKind);
            int enableNum = 0;

            // If the size kind matches none of these branches, enableNum stays 0 and every level
            // opens locked.
            if (info.m_sizeKind == MySizeKind.SIZE_THREE)
            {
                enableNum = UserData.g_enableSize3;
            } else if (info.m_sizeKind == MySizeKind.SIZE_FOUR)
            {
                enableNum = UserData.g_enableSize4;
            } else if (info.m_sizeKind == MySizeKind.SIZE_FIVE)
            {
                enableNum = UserData.g_enableSize5;
            } else if (info.m_sizeKind == MySizeKind.SIZE_SIX)
            {
                enableNum = UserData.g_enableSize6;
            } else if (info.m_sizeKind == MySizeKind.SIZE_SEVEN)
            {
                enableNum = UserData.g_enableSize7;
            } else if (info.m_sizeKind == MySizeKind.SIZE_EIGHT)
            {
                enableNum = UserData.g_enableSize8;
            }

            // readTimuFile must run before Init, because Init's level count is read from
            // Global.g_timuList.Count. The size kind stored here is paired with the level number
            // that hrd_SelectItem later writes into the same g_currPassInfo.
            Global.readTimuFile(timuFilename);
            Global.g_hrdGameMode = HRD_GameMode.HRD_GAME_PASSMODE;
            UserData.g_currPassInfo.kind = info.m_sizeKind;
            levelPageComp.Init(0, Global.g_timuList.Count, enableNum);
        } else
        {
            // The quick-mode record is replaced on every click, so no field carries over from an
            // earlier round.
            Global.g_timuInfo_quickMode = new TIMU_INFO_QUICKMODE();
            Global.g_timuInfo_quickMode.kind = info.m_sizeKind;
            Global.g_timuInfo_quickMode.disorderNum = 200;
            Global.g_hrdGameMode = HRD_GameMode.HRD_GAME_QUICKMODE;

            UnityEngine.SceneManagement.SceneManager.LoadScene("gm_hrd");
        }
    }

    void Update()
    {
        if (Input.GetKeyDown(KeyCode.Escape))
        {
            if (bookPage.transform.localPosition.x > -100f)
            {
                onBackClick();
            }
        }
    }

    public void onBackClick()
    {
        Global.g_playSound("btn_click");
        UnityEngine.SceneManagement.SceneManager.LoadScene("StartScene");
    }
}
