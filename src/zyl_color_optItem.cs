/*
 * One option of the colour quiz: init draws it either as a plain colour block or as a framed word
 * in that colour, and a click reports its colour to gm_zyl_color.check.
 */
using UnityEngine;
using UnityEngine.UI;

public class zyl_color_optItem : MonoBehaviour
{
    public string m_color;
    public string m_txt;
	// Use this for initialization
	void Start()
    {
	}
	
	// Update is called once per frame
	void Update()
    {
	
	}
    public void init(string color,bool bTxtObj) {
        m_color = color;
        // Block mode: the sprite is removed, the Image is tinted the option colour and the text is
        // hidden.
        if (bTxtObj == false)
        {
            gameObject.GetComponent<Image>().sprite = null;
            gameObject.GetComponent<Image>().color = Global.g_colorTextToColor(m_color);
            gameObject.transform.Find("Text").gameObject.SetActive(false);
        }
        else
        {
            gameObject.GetComponent<Image>().sprite = Resources.Load<Sprite>("pic/frame");
            gameObject.transform.Find("Text").gameObject.SetActive(true);
            gameObject.transform.Find("Text").GetComponent<Text>().color = Global.g_colorTextToColor(color);
            // Text mode: the word is any random colour name and may differ from its ink; only
            // m_color is scored.
            string txt = Global.g_colorChi[Random.Range(0, Global.g_colorChi.Length)];
            gameObject.transform.Find("Text").GetComponent<Text>().text = txt;
           
        }
     

    }
    public void onClick() {
        GameObject.Find("Canvas/GM_COLOR").GetComponent<gm_zyl_color>().check(m_color);
    }
}
