/*
 * Game-selection menu with three buttons, each playing the click sound before loading its scene:
 * the match level picker, the HRD level picker (pass mode is set first), or StartScene.
 */
using UnityEngine;
using UnityEngine.UI;

public class luoji_SelectGame : MonoBehaviour {

    void Start () {
        
    }

    void Update () {
    }

    public void OnMathFireStickClick()
    {
        Global.g_playSound("btn_click");
        UnityEngine.SceneManagement.SceneManager.LoadScene("match_selectLevel");
    }

    public void OnHRDClick()
    {
        Global.g_playSound("btn_click");
        Global.g_hrdGameMode = HRD_GameMode.HRD_GAME_PASSMODE;
        UnityEngine.SceneManagement.SceneManager.LoadScene("selectLevel_hrd");
    }

    public void returnClick()
    {
        Global.g_playSound("btn_click");
        UnityEngine.SceneManagement.SceneManager.LoadScene("StartScene");
    }

}
