using UnityEngine;
using System;

public class AVWWW
{
	public AVWWW(string url, WWWForm form, Action<bool, string> completionHandler)
    {
        // Each request gets its own new GameObject, so requests in flight share no state. This
        // wrapper keeps no reference to it; the behaviour destroys it once the request completes.
        GameObject go = new GameObject();
        AVWWWBehaviour www = go.AddComponent<AVWWWBehaviour>();

		www.StartRequest(url, form, completionHandler);
    }

    public AVWWW(string url, Action<bool, WWW> completionHandler)
    {
        GameObject go = new GameObject();
        AVWWWBehaviour www = go.AddComponent<AVWWWBehaviour>();

		www.StartRequest(url, completionHandler);
    }

}
