/*
 * Wraps AVMsgBox in two helpers: a plain message box, and a yes/no box whose answer travels
 * through a temporary GameObject holding the callback until the player replies.
 */
using UnityEngine;

public class AVDialogBox : MonoBehaviour {

    private YesNoDialogFunction m_YesNoFunction;

    public static void showConfirmBox(string title, string message)
    {
        AVMsgBox.Show(title, message);
    }

    /// <summary>
    /// Shows a yes/no box; the player's answer reaches func through YesNoCallback.
    /// </summary>
    public static void CreateYesNoBox(string title, string msg, YesNoDialogFunction func)
    {
        AVDialogBox dialogBox = new GameObject("AVDialogBox").AddComponent<AVDialogBox>();
        dialogBox.m_YesNoFunction = func;
        AVMsgBox.Show(title, msg, AVMsgBoxType.YES_NO, delegate(AVMsgBoxResponse response)
        {
            // Only YES maps to true; every other response becomes false.
            dialogBox.YesNoCallback(response == AVMsgBoxResponse.YES ? "true" : "false");
        });
    }

    public void YesNoCallback(string msg)
    {
        m_YesNoFunction(msg == "true");
        // Removing the host object means each box's callback runs once.
        Destroy(this.gameObject);
    }
}
