/*
 * Sets up the memory game scene. On Start it initialises the ad SDK through the MyAD component on
 * Canvas/MyADObj. startGame then shows only the child panel that matches Global.g_jiyi_type, and
 * for the SZKJ and WNEW panels it also starts that panel's own game.
 */
using UnityEngine;
using DG.Tweening;
using UnityEngine.UI;
using UnityEngine.SceneManagement;

public class gm_jiyi : MonoBehaviour
{
    // Start is called before the first frame update
    void Start()
    {
        GameObject go = GameObject.Find("Canvas/MyADObj");
        MyAD adui = go.GetComponent<MyAD>();
        adui.initADSDK();

        startGame();
    }

    // Update is called once per frame
    void Update()
    {
    }


    public void startGame()
    {
        // All three panels are hidden first so that only the selected one is visible; if the type
        // matches no branch, all of them stay hidden.
        this.gameObject.transform.Find("GM_SZKJ").gameObject.SetActive(false);
        this.gameObject.transform.Find("GM_WNEW").gameObject.SetActive(false);
        this.gameObject.transform.Find("GM_EMEM").gameObject.SetActive(false);

        if (Global.g_jiyi_type == JIYI_GM_TYPE.JIYI_GM_TYPE_SZKJ)
        {
            this.gameObject.transform.Find("GM_SZKJ").gameObject.SetActive(true);
            GameObject gmPanel = this.gameObject.transform.Find("GM_SZKJ").gameObject;
            gm_jiyi_szkj jiyi_szkj = gmPanel.GetComponent<gm_jiyi_szkj>();
            jiyi_szkj.startGame();
        }

        else if (Global.g_jiyi_type == JIYI_GM_TYPE.JIYI_GM_TYPE_WNEW)
        {
            this.gameObject.transform.Find("GM_WNEW").gameObject.SetActive(true);
            GameObject gmPanel = this.gameObject.transform.Find("GM_WNEW").gameObject;
            gm_jiyi_wnew jiyi_wnew = gmPanel.GetComponent<gm_jiyi_wnew>();
            jiyi_wnew.startGame();
        }

        else if (Global.g_jiyi_type == JIYI_GM_TYPE.JIYI_GM_TYPE_EMEM)
        {
            // The EMEM panel is only made visible here; its startGame is not called from this
            // method.
            this.gameObject.transform.Find("GM_EMEM").gameObject.SetActive(true);
        }
    }
}
