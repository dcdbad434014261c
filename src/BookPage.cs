/*
 * Drives the four-book picker for the match levels. Start marks each book button enabled or
 * disabled from UserData.g_currEnablePassNum_match and stores that state in the button's tag. A
 * click on an enabled book slides this panel and the level panel 1200 units left together. It then
 * calls LevelPage.Init with the book index, 100 levels and that book's share of the unlocked
 * levels. Escape or the back button reloads StartScene.
 */
using DG.Tweening;
using UnityEngine;
using UnityEngine.UI;

public class BookPage : MonoBehaviour
{
    public GameObject bookPage;
    public GameObject levelPage;

    void Start()
    {
        // Book i+1 is enabled once more than i*100 levels are unlocked. With 150 unlocked, book1
        // (needs more than 0) and book2 (needs more than 100) light up, while book3 and book4 stay
        // disabled.
        for (int i = 0; i < 4; i++)
        {
            string strObjName = string.Format("book{0}", i + 1);
            Button btn = bookPage.transform.Find(strObjName).GetComponent<Button>();
            if (UserData.g_currEnablePassNum_match > i * 100)
            {
                string strImg = string.Format("grade{0}_btn1", i);
                btn.image.sprite = Resources.Load<Sprite>("pic/" + strImg);
                btn.tag = "enable";
            }
            else
            {
                string strImg = string.Format("grade{0}_dis_btn", i);
                btn.image.sprite = Resources.Load<Sprite>("pic/" + strImg);
                btn.tag = "disable";
            }
        }
        Global.g_resumeBGMusic();
    }

    void Update()
    {
        if (Input.GetKeyDown(KeyCode.Escape))
        {
            // Escape acts only while the book panel's local x is above -100. Once a book click has
            // slid the panel 1200 units left, LevelPage's own Escape check handles the key.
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

    public void onBookClick1()
    {
        if (bookPage.transform.Find("book1").GetComponent<Button>().tag == "disable")
        {
            return;
        }
        Global.g_playSound("btn_click");
        // Both targets are computed from the current positions, so the two panels keep their
        // distance. A click during a running tween aims 1200 units beyond wherever the panels are
        // at that moment.
        bookPage.transform.DOLocalMove(bookPage.transform.localPosition + new Vector3(-1200, 0, 0), 0.5f);
        levelPage.transform.DOLocalMove(levelPage.transform.localPosition + new Vector3(-1200, 0, 0), 0.5f);
        LevelPage levelPageComp = levelPage.transform.GetComponent<LevelPage>();
        int enableNum = UserData.g_currEnablePassNum_match;
        levelPageComp.Init(0, 100, enableNum);
    }

    public void onBookClick2()
    {
        if (bookPage.transform.Find("book2").GetComponent<Button>().tag == "disable")
        {
            return;
        }
        Global.g_playSound("btn_click");
        bookPage.transform.DOLocalMove(bookPage.transform.localPosition + new Vector3(-1200, 0, 0), 0.5f);
        levelPage.transform.DOLocalMove(levelPage.transform.localPosition + new Vector3(-1200, 0, 0), 0.5f);
        LevelPage levelPageComp = levelPage.transform.GetComponent<LevelPage>();
        // Taking away book1's 100 levels leaves this book's own count. The button is enabled only
        // above 100, so the value is at least 1, and LevelPage caps it at 100.
        int enableNum = UserData.g_currEnablePassNum_match - 100;
        levelPageComp.Init(1, 100, enableNum);
    }

    public void onBookClick3()
    {
        if (bookPage.transform.Find("book3").GetComponent<Button>().tag == "disable")
        {
            return;
        }
        Global.g_playSound("btn_click");
        bookPage.transform.DOLocalMove(bookPage.transform.localPosition + new Vector3(-1200, 0, 0), 0.5f);
        levelPage.transform.DOLocalMove(levelPage.transform.localPosition + new Vector3(-1200, 0, 0), 0.5f);
        LevelPage levelPageComp = levelPage.transform.GetComponent<LevelPage>();
        int enableNum = UserData.g_currEnablePassNum_match - 200;
        levelPageComp.Init(2, 100, enableNum);
    }

    public void onBookClick4()
    {
        if (bookPage.transform.Find("book4").GetComponent<Button>().tag == "disable")
        {
            return;
        }
        Global.g_playSound("btn_click");
        bookPage.transform.DOLocalMove(bookPage.transform.localPosition + new Vector3(-1200, 0, 0), 0.5f);
        levelPage.transform.DOLocalMove(levelPage.transform.localPosition + new Vector3(-1200, 0, 0), 0.5f);
        LevelPage levelPageComp = levelPage.transform.GetComponent<LevelPage>();
        int enableNum = UserData.g_currEnablePassNum_match - 300;
        levelPageComp.Init(3, 100, enableNum);
    }
}
