using UnityEngine;

public class AVDialogBox : MonoBehaviour {

    private YesNoDialogFunction m_YesNoFunction;

    public static void showConfirmBox(string title, string message)
    {
        AVMsgBox.Show(title, message);
    }

    public static void CreateYesNoBox(string title, string msg, YesNoDialogFunction func)
    {
    }

    /// <summary>
    /// Any text other than exactly "true" counts as no. The dialog object is destroyed once the
    /// callback returns.
    /// </summary>
    public void YesNoCallback(string msg)
    {
        m_YesNoFunction(msg == "true");
        Destroy(this.gameObject);
    }
}
