/*
 * First-run consent dialog. Its buttons change result from NONE to YES or CANCEL; the loading
 * screen polls result each frame and destroys the dialog after acting. The two links open the
 * agreement and privacy windows over it.
 */
using UnityEngine;
using UnityEngine.SceneManagement;

public class AlertWin : MonoBehaviour
{
    //Dialog讯息的状态
    public int NONE = 0;
    public int YES = 1;
    public int CANCEL = 2;
    public int result = 0;

    // Start is called before the first frame update
    void Start()
    {
        
    }

    // Update is called once per frame
    void Update()
    {
        
    }

    public void showAgreement()
    {
        GameObject obj = Global.g_createPrefabWnd("AgreementWnd");
        AgreementWnd objC = obj.GetComponent<AgreementWnd>();
        objC.showAgreementWeb();
    }

    public void showPrivacy()
    {
        GameObject obj = Global.g_createPrefabWnd("PrivacyWnd");
        AgreementWnd objC = obj.GetComponent<AgreementWnd>();
        objC.showPrivacyWeb();
    }

    public void agree()
    {
        result = YES;
    }

    public void disagree()
    {
        result = CANCEL;
    }
}
