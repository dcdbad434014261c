/*
 * Runs a feedback form. OnSend starts a coroutine that reads the contact and message text fields,
 * trimming both. An empty message only brings up a message box. Otherwise the coroutine waits for
 * the phpMySQL component's submission to finish before showing a thank-you box.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

public class Feedback : MonoBehaviour
{
    // Use this for initialization
    void Start()
    {


    }

    // Update is called once per frame
    void Update()
    {

    }

    void OkCallBack()
    {

    }

    public IEnumerator sendMessage()
    {
        string contact = gameObject.transform.Find("contactInput/Text").GetComponent<Text>().text.Trim();
        string message = gameObject.transform.Find("messageInput/Text").GetComponent<Text>().text.Trim();

        // Trimming happens first, so a message of only spaces counts as empty; an empty contact is
        // still sent.
        if (message == "")
        {
            CommonUI.showMessageBoxSure("反馈信息不能为空。", OkCallBack);
        }
        else
        {
            //提交bug反馈
            yield return StartCoroutine(gameObject.GetComponent<phpMySQL>().submit_feedback(contact, message));

            CommonUI.showMessageBoxSure("谢谢您的反馈，我们会认真对待您的意见，必要时我们会与您联系。", OkCallBack);
        }

    }


    public void OnSend()
    {
        StartCoroutine(sendMessage());
    }

    public void OnClose()
    {
        Global.g_playSound("btn_click");
        // Destroying gameObject removes the whole form, including this component.
        Destroy(gameObject);
    }
}
