/*
 * Fetches update details once when the component starts, then fills versionCode, updateDescription
 * and imageURL from the JSON reply. Start begins the request, and Update polls it every frame
 * until it is done. The reply is parsed once; a field is only overwritten when its key passes the
 * null check, and any exception is caught and printed.
 */
using UnityEngine;
using System.Collections;
using SimpleJSON;

public class WhatsNewServerData : MonoBehaviour {

	public string URLData = "http://updates.example/api?_function=system/version";
	
	[HideInInspector]
	public string versionCode = string.Empty;
	
	[HideInInspector]
	public string updateDescription = string.Empty;
	
	[HideInInspector]
	public string imageURL = string.Empty;
	
	private WWW www;
	private bool isWaiting;
	
	void Start ()
	{
		isWaiting = true;
		StartCoroutine(DownloadData());
	}
	
	IEnumerator DownloadData()
	{			
		www = new WWW(URLData);
		yield return www;
	}
	
	void Update()
	{
		// StartCoroutine runs DownloadData up to its first yield right away, so www is already
		// assigned by the first Update.
		if(isWaiting && www.isDone)
		{
			isWaiting = false;
			try{
				
				if(www.error == null)
				{
					TorriRo.Debug.Trace("WhatsNewServerData", www.text);
					JSONNode data = JSON.Parse(www.text);
							
					if(www.text != null)
					{
						if(data["version"] != null)
						{
							versionCode = (string)data["version"];
						}
						if(data["text"] != null)
						{
							updateDescription = (string)data["text"];
						}
						if(data["image"] != null)
						{
							imageURL = (string)data["image"];
						}
					}
				}
			}
			//failure
			catch
			{
				print("Can't Load What's New Data");
			}
		}
	}
}
