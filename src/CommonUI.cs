/*
 * Static helpers that each load a dialog prefab from Resources and place it as the topmost child
 * of the scene object named "Canvas". Each then hands its callbacks to the dialog's component,
 * which calls one of them when a button is clicked. The scene must contain an object named
 * "Canvas", or GameObject.Find returns null and the parenting throws.
 */
using UnityEngine;

public class CommonUI
{
    public static void showMessageBoxSure(string message, MessageBoxHandler sureHandler)
    {
        GameObject obj = GameObject.Instantiate(Resources.Load("prefabs/MessageBox") as GameObject);
        // Setting parent keeps the world transform, so local scale and position are reset
        // afterwards to centre the box at unit scale.
        obj.transform.parent = GameObject.Find("Canvas").transform;
        obj.transform.localScale = Vector3.one;
        obj.transform.localPosition = new Vector3(0, 0, 0);
        obj.name = "MessageBox";
        // The last sibling is drawn over the other Canvas children, so the dialog covers the UI
        // already there.
        obj.transform.SetAsLastSibling();

        MessageBox win = obj.GetComponent<MessageBox>();
        win.showSure(message, sureHandler);
    }

    public static void showMessageBoxYesOrNo(string message, MessageBoxHandler yesHandler, MessageBoxHandler noHandler)
    {
        GameObject obj = GameObject.Instantiate(Resources.Load("prefabs/MessageBox") as GameObject);
        obj.transform.parent = GameObject.Find("Canvas").transform;
        obj.transform.localScale = Vector3.one;
        obj.transform.localPosition = new Vector3(0, 0, 0);
        obj.name = "MessageBox";
        obj.transform.SetAsLastSibling();

        MessageBox win = obj.GetComponent<MessageBox>();
        win.showYesOrNo(message, yesHandler, noHandler);
    }

    public static void showUserNameInputBox(MessageBoxHandler yesHandler, MessageBoxHandler noHandler)
    {
        GameObject obj = GameObject.Instantiate(Resources.Load("prefabs/InputBox") as GameObject);
        obj.transform.parent = GameObject.Find("Canvas").transform;
        obj.transform.localScale = Vector3.one;
        obj.transform.localPosition = new Vector3(0, 0, 0);
        obj.name = "InputBox";
        obj.transform.SetAsLastSibling();

        InputBox win = obj.GetComponent<InputBox>();
        win.show(yesHandler, noHandler);
    }

    public static void showMarketMessageBox(MessageBoxHandler yesHandler, MessageBoxHandler noHandler)
    {
        GameObject obj = GameObject.Instantiate(Resources.Load("prefabs/MarketMessageBox") as GameObject);
        obj.transform.parent = GameObject.Find("Canvas").transform;
        obj.transform.localScale = Vector3.one;
        obj.transform.localPosition = new Vector3(0, 0, 0);
        obj.name = "MarketMessageBox";
        obj.transform.SetAsLastSibling();

        MarketMessageBox win = obj.GetComponent<MarketMessageBox>();
        win.showYesOrNo(yesHandler, noHandler);
    }
}
