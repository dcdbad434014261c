/*
 * One clickable shape in the dywe game. init loads its sprite from pic/dywe by shape name and
 * tints it by color name. A click reports the item's bOnlyOne flag to the gm_zyl_dywe component on
 * Canvas/GM_DYWE.
 */
using UnityEngine;
using UnityEngine.UI;
using DG.Tweening;

public class zyl_dywe_item : MonoBehaviour {

    public zyl_dywe_item_stru m_stru;

    public void init(zyl_dywe_item_stru stru)
    {
        m_stru = stru;
        gameObject.GetComponent<Image>().sprite = Resources.Load<Sprite>("pic/dywe/" + m_stru.shapeName);
        // Only red, green, blue and yellow map to a tint; any other color name leaves the Image
        // color as it was.
        if (m_stru.colorName == "red")
        {
            Color color = new Color();
            ColorUtility.TryParseHtmlString("#ea344b", out color);
            gameObject.GetComponent<Image>().color = color;
        } else if (m_stru.colorName == "green")
        {
            Color color = new Color();
            ColorUtility.TryParseHtmlString("#5eb063", out color);
            gameObject.GetComponent<Image>().color = color;
        } else if (m_stru.colorName == "blue")
        {
            Color color = new Color();
            ColorUtility.TryParseHtmlString("#3375bc", out color);
            gameObject.GetComponent<Image>().color = color;
        } else if (m_stru.colorName == "yellow")
        {
            Color color = new Color();
            ColorUtility.TryParseHtmlString("#f5c64c", out color);
            gameObject.GetComponent<Image>().color = color;
        }
    }

    public void handleClick()
    {
        GameObject.Find("Canvas/GM_DYWE").GetComponent<gm_zyl_dywe>().handleCheck(m_stru.bOnlyOne);
    }
}
