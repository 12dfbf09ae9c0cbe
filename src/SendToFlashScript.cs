/*
 * Renames its object on Start; SetResponder ignores its argument and OpenBox10 does nothing.
 */
using UnityEngine;

public class SendToFlashScript : MonoBehaviour
{
    public	object responder;
    void Start()
    {
        gameObject.name = "SendToFlashScript";
    }

    void SetResponder(object o)
    {
    }

    public void OpenBox10()
    {

    }
}
