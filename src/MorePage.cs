/*
 * Two menu buttons that play the click sound and load a scene: the match level picker, or the HRD
 * level picker after Global.g_hrdGameMode is set to pass mode.
 */
using UnityEngine;
using UnityEngine.UI;

public class MorePage : MonoBehaviour {

    void Start () {
        
    }

    void Update () {
    }

    public void startMatchGame()
    {
        Global.g_playSound("btn_click");
        UnityEngine.SceneManagement.SceneManager.LoadScene("match_selectLevel");
    }

    public void hrdGameClick()
    {
        Global.g_playSound("btn_click");
        Global.g_hrdGameMode = HRD_GameMode.HRD_GAME_PASSMODE;
        UnityEngine.SceneManagement.SceneManager.LoadScene("selectLevel_hrd");
    }
}
