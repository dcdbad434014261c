/*
 * Entry point for the ranking dialog. OnPaiHang first asks for a nickname when UserData.g_userName
 * is empty. The entered name is checked on the server through phpMySQL.query_spendTime and is
 * saved to UserData and PlayerPrefs only if no row exists for it; the dialog is then created and
 * its show coroutine started. The ad handlers load a rewarded ad under a tag and show it only if
 * the player agrees in the yes/no box.
 */
using ReuseScroller;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;
using Newtonsoft.Json;

using UnityEngine.Networking;

public class shuerte_handlePaiHang : MonoBehaviour
{
    void Start()
    {
    }

    void Update()
    {

    }


    public void showPaiHangDLG()
    {

        GameObject gm = Global.g_createPrefabWnd("PaiHang_DLG");
        StartCoroutine(gm.GetComponent<shuerte_paiHangDLG>().show());
    }

    private void cancelInput()
    {

    }
    private void doInputUserName()
    {
        // The name is read from the input box's Text child and trimmed; an empty result is dropped
        // without a message.
        string name = GameObject.Find("Canvas/InputBox/win/InputField/Text").GetComponent<Text>().text.Trim();
        if (name != "")
        {
            StartCoroutine(checkUserName(name));
        }
    }
    IEnumerator checkUserName(string name)
    {
        yield return StartCoroutine(this.gameObject.GetComponent<phpMySQL>().query_spendTime(name));
        // query_spendTime reports through static fields: a non-empty m_error means the request
        // failed, and a row number other than "-1" means the name is taken.
        if (phpMySQL.m_error != "")
        {
            CommonUI.showMessageBoxSure("链接网络失败，请确认网络已经打开。", new MessageBoxHandler(cancelInput));
            yield break;
        }
        if (phpMySQL.m_queryRow.no != "-1")
        {
            // 名字已经存在.
            CommonUI.showMessageBoxSure("昵称已经存在，请重新输入。", new MessageBoxHandler(cancelInput));
            yield break;
        }

        UserData.g_userName = name;
        PlayerPrefs.SetString("UserName", UserData.g_userName);

        this.showPaiHangDLG();
    }


    public void OnPaiHangADS()
    {
        var adObj = GameObject.Find("Canvas/MyADObj");
        adObj.GetComponent<MyAD>().loadRewardAD("paihang_tip");
        CommonUI.showMessageBoxYesOrNo("观看视频后可查看排行榜，您是否同意？", new MessageBoxHandler(lookRewardAD), new MessageBoxHandler(cancelLookRewardAD));
    }
    public void OnPaiHangADSForMineWnd()
    {
        var adObj = GameObject.Find("Canvas/MyADObj");
        adObj.GetComponent<MyAD>().loadRewardAD("paihang_tip_mineWnd");
        CommonUI.showMessageBoxYesOrNo("观看视频后可查看排行榜，您是否同意？", new MessageBoxHandler(lookRewardAD), new MessageBoxHandler(cancelLookRewardAD));
    }
    private void cancelLookRewardAD()
    {

    }
    private void lookRewardAD()
    {
        var adObj = GameObject.Find("Canvas/MyADObj");
        adObj.GetComponent<MyAD>().showRewardAD();
    }


    public void OnPaiHang()
    {
        if (UserData.g_userName == "")
        {
            StartCoroutine(showUserNameInput());
            return;
        }

        StartCoroutine(showPaiHangDLGDirect());
    }
    IEnumerator showPaiHangDLGDirect()
    {
        // Both paths wait 0.2 s before opening the next window.
        yield return new WaitForSeconds(0.2f);

        this.showPaiHangDLG();

    }

    IEnumerator showUserNameInput()
    {
        yield return new WaitForSeconds(0.2f);
        CommonUI.showUserNameInputBox(new MessageBoxHandler(doInputUserName), new MessageBoxHandler(cancelInput));

    }


}
