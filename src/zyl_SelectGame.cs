/*
 * Menu for three mini-games plus a return to StartScene; every button plays the click sound and
 * loads its scene.
 */
using UnityEngine;
using UnityEngine.UI;

public class zyl_SelectGame : MonoBehaviour {

    void Start () {
        // The progress labels are filled once, at Start, from UserData: the dywe level over a
        // fixed total of 50, and the best score in the color game.
        this.gameObject.transform.Find("BookPanel/dyweBtn/jinduText").GetComponent<Text>().text = string.Format("已完成 ( {0} / {1} )", UserData.g_zyl_dywe_level, 50);

        this.gameObject.transform.Find("BookPanel/zsysBtn/jinduText").GetComponent<Text>().text = string.Format("纪录：{0} 分", UserData.g_zyl_color_score);
    }

    void Update () {
    }

    public void OnDYWEClick()
    {
        Global.g_playSound("btn_click");
        UnityEngine.SceneManagement.SceneManager.LoadScene("gm_dywe");
    }

    public void OnJMZClick()
    {
        Global.g_playSound("btn_click");
        UnityEngine.SceneManagement.SceneManager.LoadScene("gm_jmz");
    }

    public void OnColorClick()
    {
        Global.g_playSound("btn_click");
        UnityEngine.SceneManagement.SceneManager.LoadScene("gm_color");
    }

    public void returnClick()
    {
        Global.g_playSound("btn_click");
        UnityEngine.SceneManagement.SceneManager.LoadScene("StartScene");
    }
}
