/*
 * Input dialog that stores yes/no callbacks and calls the yes callback only when its text field
 * holds non-blank text.
 */
using UnityEngine;
using UnityEngine.UI;
using DG.Tweening;

public class InputBox : MonoBehaviour
{
    private MessageBoxHandler m_yesHandler;
    private MessageBoxHandler m_noHandler;

    public void show(MessageBoxHandler yesHandler, MessageBoxHandler noHandler)
    {
        m_yesHandler = yesHandler;
        m_noHandler = noHandler;
    }

    public void yesBtnClick()
    {
        // Empty or whitespace-only text leaves the box open and calls nothing. Destroy takes
        // effect at frame end, so the handler still runs.
        if (gameObject.transform.Find("win/InputField/Text").GetComponent<Text>().text.Trim() != "")
        {
            Destroy(gameObject);
            m_yesHandler();
        }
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
