/*
 * Dialog that shows a message with either one confirm button or a yes/no pair. A click destroys
 * the box and then calls the callback stored by the matching show method.
 */
using UnityEngine;
using UnityEngine.UI;
using DG.Tweening;

public class MessageBox : MonoBehaviour
{
    private MessageBoxHandler m_sureHandler;
    private MessageBoxHandler m_yesHandler;
    private MessageBoxHandler m_noHandler;

    public void showSure(string txt, MessageBoxHandler sureHandler)
    {
        m_sureHandler = sureHandler;
        gameObject.transform.Find("win/Text").GetComponent<Text>().text = txt;
        // Each show method sets only the callbacks for the buttons it activates. The others stay
        // null and throw if their button is clicked.
        gameObject.transform.Find("win/sureBtn").gameObject.SetActive(true);
    }

    public void showYesOrNo(string message, MessageBoxHandler yesHandler, MessageBoxHandler noHandler)
    {
        m_yesHandler = yesHandler;
        m_noHandler = noHandler;
        gameObject.transform.Find("win/Text").GetComponent<Text>().text = message;
        gameObject.transform.Find("win/yesBtn").gameObject.SetActive(true);
        gameObject.transform.Find("win/noBtn").gameObject.SetActive(true);
    }

    public void sureClick()
    {
        // Destroy is deferred to the end of the frame, so the callback still runs after it.
        Destroy(gameObject);
        m_sureHandler();
    }

    public void yesBtnClick()
    {
        Destroy(gameObject);
        m_yesHandler();
    }

    public void noBtnClick()
    {
        Destroy(gameObject);
        m_noHandler();
    }

    // Use this for initialization
    void Start()
    {
    }

    // Update is called once per frame
    void Update()
    {
    }
}
