/*
 * Fills each mode button with its saved progress count against a fixed total. Each mode button
 * stores the chosen mode in Global and then loads the one shared game scene.
 */
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;

public class jiyi_SelectGame : MonoBehaviour {
    void Start() {

        transform.Find("BookPanel/wnewBtn/jinduText").GetComponent<Text>().text = string.Format("已完成 ( {0} / {1} )", UserData.g_jiyi_wnew_number, 56);
        transform.Find("BookPanel/szkjBtn/jinduText").GetComponent<Text>().text = string.Format("已完成 ( {0} / {1} )", UserData.g_jiyi_szcc_number, 56);
        transform.Find("BookPanel/ememBtn/jinduText").GetComponent<Text>().text = string.Format("已完成 ( {0} / {1} )", UserData.g_jiyi_emem_number, 56);
    }

    // Update is called once per frame
    void Update() {

    }
    
    public void OnShuziClick() {
        // The mode is stored before LoadScene, so it is already set when the shared scene loads.
        Global.g_jiyi_type = JIYI_GM_TYPE.JIYI_GM_TYPE_SZKJ;
        Global.g_playSound("btn_click");

        SceneManager.LoadScene("gm_jiyi");
    }

    public void OnWhichNewClick() {
        Global.g_jiyi_type = JIYI_GM_TYPE.JIYI_GM_TYPE_WNEW;
        Global.g_playSound("btn_click");

        SceneManager.LoadScene("gm_jiyi");
    }

    public void OnEMEMClick() {
        Global.g_jiyi_type = JIYI_GM_TYPE.JIYI_GM_TYPE_EMEM;
        Global.g_playSound("btn_click");
        SceneManager.LoadScene("gm_jiyi");
    }
    public void returnClick() {
        Global.g_playSound("btn_click");
        // Returns to the start scene without changing the stored mode.
        SceneManager.LoadScene("StartScene");
    }
}
