/*
 * Shows m_str in a toast sized to its length, holds it for three seconds, then fades text and
 * background over two seconds and destroys the toast. m_str must be set before Start runs.
 */
using UnityEngine;
using UnityEngine.UI;
using DG.Tweening;

public class ToastHandler : MonoBehaviour
{
    public string m_str;
    // Start is called before the first frame update
    void Start()
    {
        //更改文字
        gameObject.GetComponentInChildren<Text>().text = m_str;

        // The width is 40 px per character, capped at 650, and the height is 50 px for each full
        // 15 characters plus one more. For example, 20 characters give 650 by 100.
        int textWidth = 40 * m_str.Length;
        if (textWidth > 650)
        {
            textWidth = 650;
        }
        gameObject.transform.GetComponent<Image>().rectTransform.sizeDelta = new Vector2(textWidth, 50 * ((m_str.Length / 15) + 1));
        Invoke("fadeOut", 3);
    }

    void fadeOut()
    {
        gameObject.GetComponentInChildren<Text>().DOFade(0f, 2f);
        gameObject.transform.GetComponent<Image>().DOFade(0f, 2f).OnComplete(() => {
            Destroy(gameObject);
        });
    }
}
