/*
 * Drives an about window: fills the version label from the application version, plays a click and
 * destroys itself on close, opens an external join link in the system browser and spawns the
 * feedback window.
 */
using UnityEngine;

public class About : MonoBehaviour {

    void Start()
    {
        gameObject.transform.Find("rect/bottom_Panel/titleBtn/vv").GetComponent<UnityEngine.UI.Text>().text = string.Format("版本号：{0}", Application.version);
    }

    public void onClose()
    {
        Global.g_playSound("btn_click");
        Destroy(this.gameObject);
    }
    void Update () {
			
	}
	public void OnAddQQ()
	{
		Application.OpenURL("https://qm.qq.com/cgi-bin/qm/qr?k=QQ_GROUP_KEY&jump_from=webapi");
	}

    public void OnFeedback()
    {
        Global.g_createPrefabWnd("SendMe_DLG");
    }
}
