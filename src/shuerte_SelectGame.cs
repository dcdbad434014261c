/*
 * Menu for the game modes. Start fills four progress labels from UserData counters. Each click
 * handler plays the click sound, and three of them store the chosen mode in
 * Global.g_schulteGameMode. Each handler then loads the matching scene or, for poems, opens the
 * poem list window.
 */
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.SceneManagement;
using DG.Tweening;
public class shuerte_SelectGame : MonoBehaviour
{
    // Start is called before the first frame update
    void Start()
    {
        // Labels are found by full hierarchy path, so moving or renaming a button makes Find
        // return null and Start throws.
        GameObject.Find("Canvas/BookPanel/exerBtn/jinduText").GetComponent<Text>().text
            = string.Format("训练：{0}次", UserData.g_exerNum);
        GameObject.Find("Canvas/BookPanel/examBtn/jinduText").GetComponent<Text>().text
            = string.Format("纪录：{0}秒", UserData.g_bestTimeCeyan);
        // g_enablePassPoemShuerte is raised only after finishing the highest unlocked poem (see
        // shuerte_gm_poem.showFinishDlg), so the finished count shown is one less; e.g. 4 shows 3.
        GameObject.Find("Canvas/BookPanel/poemBtn/jinduText").GetComponent<Text>().text
            = string.Format("完成：{0}首古诗", UserData.g_enablePassPoemShuerte-1);
        GameObject.Find("Canvas/BookPanel/cyBtn/jinduText").GetComponent<Text>().text
            = string.Format("找到：{0}个成语", UserData.g_cyFinishIndex);
    }

    // Update is called once per frame
    void Update()
    {
        
    }
    public void returnClick()
    {
        Global.g_playSound("btn_click");
        SceneManager.LoadScene("StartScene");
    }

    public void OnExerClick()
    {
        Global.g_playSound("btn_click");
        Global.g_schulteGameMode = Schulte_GameMode.SCHULTE_GAME_XUNLIAN;
        SceneManager.LoadScene("setting");
    }
    public void OnExamClick()
    {
        Global.g_playSound("btn_click");
        Global.g_schulteGameMode = Schulte_GameMode.SCHULTE_GAME_CEYAN;
        SceneManager.LoadScene("selectLevel");
    }
    public void OnPoemClick()
    {
        Global.g_playSound("btn_click");
        
        
        GameObject gm_cylist = Global.g_createPrefabWnd("prefabs/shuerte/poemListWindow", "poemListWindow");

        gm_cylist.GetComponent<DictionaryWindow>().showAllCY();
    }
    public void OnCYClick()
    {
        Global.g_playSound("btn_click");

        SceneManager.LoadScene("gm_shuerte_cy");
    }
    public void OnDZClick()
    {
        Global.g_playSound("btn_click");
        Global.g_schulteGameMode = Schulte_GameMode.SCHULTE_GAME_DUIZHAN;

        SceneManager.LoadScene("gm_shuerte_dz");
    }



}
