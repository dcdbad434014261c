/*
 * Shows one poem in a detail view with three tabs (content, explain, desc) that share one content
 * Text. Each toolbar button passes a key string to onToolbarBtnClick. That method rewrites the
 * text from m_poemInfo and greys and disables the active tab's button after re-enabling the
 * previous one, which is tracked in m_lastEnableBtn. showPoem must supply the poem before any tab
 * is clicked, because every branch reads m_poemInfo. Back returns to the level-select scene, and
 * next advances the pass index before reloading the poem game scene.
 */
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;

public class PoemDetailWin : MonoBehaviour
{
    private RAW_POEM m_poemInfo;

    private GameObject m_lastEnableBtn;

    private bool m_bLove;
    // Start is called before the first frame update
    void Start()
    {
        // The key strings given here must match the comparisons in onToolbarBtnClick exactly, or a
        // click switches no text.
        this.gameObject.transform.Find("rect/bottom_Panel/toolbarPanel/contentBtn").GetComponent<Button>().onClick.AddListener(
            ()=>{ onToolbarBtnClick("content"); });
        this.gameObject.transform.Find("rect/bottom_Panel/toolbarPanel/explainBtn").GetComponent<Button>().onClick.AddListener(
            ()=>{ onToolbarBtnClick("explain"); });
        this.gameObject.transform.Find("rect/bottom_Panel/toolbarPanel/descBtn").GetComponent<Button>().onClick.AddListener(
            ()=>{ onToolbarBtnClick("desc"); });
        
        
        // After Start, the content tab is treated as the active one, so the first tab switch
        // re-enables it.
        m_lastEnableBtn = this.gameObject.transform.Find("rect/bottom_Panel/toolbarPanel/contentBtn").gameObject;
    }

    // Update is called once per frame
    void Update()
    {
        
    }

    public void showPoem(RAW_POEM poemInfo)
    {
        m_poemInfo = poemInfo;
        this.gameObject.transform.Find("rect/top_Panel/title").GetComponent<Text>().text = m_poemInfo.title;
        // The content tab opens by default. This also plays the click sound, because the same
        // handler is used for user clicks.
        onToolbarBtnClick("content");
    }

    private void onToolbarBtnClick(string info)
    {
        Global.g_playSound("btn_click");
        // The null check covers a call made before Start has set the starting button.
        if(m_lastEnableBtn != null)
        {
            m_lastEnableBtn.GetComponent<Button>().enabled = true;
            m_lastEnableBtn.GetComponent<Image>().color = Color.white;
        }
        
        GameObject content = this.gameObject.transform.Find("rect/bottom_Panel/contentPanel/content").gameObject;
        if (info == "content")
        {
            // This yields the author followed by the era in corner brackets, for example author
            // "X" and age "Y" give "X【Y】".
            string author = m_poemInfo.author+string.Format("【{0}】",m_poemInfo.age);
            // The content tab stacks the title, the author line, the body and desc1, separated by
            // blank lines.
            string value = string.Format(
                "\n{0}\n{1}\n\n{2}\n\n{3}\n\n",
                m_poemInfo.title,
                author,
                m_poemInfo.content_1,
                m_poemInfo.desc1);
            content.GetComponent<Text>().text = value;


            this.m_lastEnableBtn = this.gameObject.transform.Find("rect/bottom_Panel/toolbarPanel/contentBtn").gameObject;
        }else if (info == "explain")
        {
            string value = string.Format(
                "\n{0}",

                m_poemInfo.desc2);
            content.GetComponent<Text>().text = value;

            this.m_lastEnableBtn = this.gameObject.transform.Find("rect/bottom_Panel/toolbarPanel/explainBtn").gameObject;

        }else if (info == "desc")
        {
            string value = string.Format(
                "\n{0}",

                m_poemInfo.desc3);
            content.GetComponent<Text>().text = value;
            this.m_lastEnableBtn = this.gameObject.transform.Find("rect/bottom_Panel/toolbarPanel/descBtn").gameObject;

        }
        // A key that matches no branch leaves the text unchanged and greys the same button that
        // was just restored.
        this.m_lastEnableBtn.GetComponent<Image>().color = Color.gray;
        this.m_lastEnableBtn.transform.GetComponent<Button>().enabled = false;
    }

    public void OnBackClick()
    {
        Global.g_playSound("btn_click");
        SceneManager.LoadScene("selectLevel_shuerte");
    }
    
    public void OnNextClick()
    {
        // The counter is incremented before the scene load, so the game scene starts with the next
        // value.
        UserData.g_currPassPoemShuerte ++;
        Global.g_playSound("btn_click");
        SceneManager.LoadScene("gm_shuerte_poem");
    }
}
