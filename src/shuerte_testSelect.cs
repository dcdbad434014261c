/*
 * Shows the test-mode entry screen: the saved age group in a dropdown, the best test time, and the
 * level that time earns for that age. It then starts the test with fixed settings.
 */
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;

public class shuerte_testSelect : MonoBehaviour
{
    // Use this for initialization
    void Start()
    {
        // Restores the saved age index into the dropdown before refreshTxt reads it back.
        GameObject.Find("Canvas/BookPanel/Dropdown").GetComponent<Dropdown>().value = UserData.g_settingInfoCeyan.m_ageIndex;
        refreshTxt();
    }

    public void refreshTxt() { 
        // The level text comes from UserData.checkLevelByAge for the dropdown's current age index
        // and the best time, which is shown in seconds.
        string levelStr = UserData.checkLevelByAge(GameObject.Find("Canvas/BookPanel/Dropdown").GetComponent<Dropdown>().value, UserData.g_bestTimeCeyan); 
        gameObject.transform.Find("h_v").GetComponent<Text>().text = string.Format("{0}秒", UserData.g_bestTimeCeyan);
        gameObject.transform.Find("l_v").GetComponent<Text>().text = levelStr;
    }
    // Update is called once per frame
    void Update()
    {

    }
    public void beginTestClick() { 
        Global.g_playSound("btn_click");
        Global.g_schulteGameMode = Schulte_GameMode.SCHULTE_GAME_CEYAN;
        // Test mode always uses block kind 1 and the five size; the chosen age index is saved to
        // PlayerPrefs before the game scene loads.
        UserData.g_settingInfoCeyan.m_blockKind = 1;
        UserData.g_settingInfoCeyan.m_sizeKind = MySizeKind.SIZE_FIVE; 
        UserData.g_settingInfoCeyan.m_ageIndex = GameObject.Find("Canvas/BookPanel/Dropdown").GetComponent<Dropdown>().value;
        PlayerPrefs.SetInt("setting_ageIndexForCeyanMode", UserData.g_settingInfoCeyan.m_ageIndex);
        SceneManager.LoadScene("gm");
    }

    public void onBackClick() { 
        Global.g_playSound("btn_click");
        SceneManager.LoadScene("selectLevel_shuerte");
    }

}
