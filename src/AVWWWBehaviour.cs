/*
 * Runs one HTTP request per component as a coroutine. A watchdog coroutine waits TimeoutDelay
 * seconds and, if the request is not done, sets a timed-out flag through a closure and disposes
 * the request. After the request yields, the handler gets a success flag with the response text or
 * an error, or with the WWW itself. The GameObject is then destroyed, so each instance serves one
 * request.
 */
using UnityEngine;
using System.Collections;

public class AVWWWBehaviour : MonoBehaviour {
	public static float TimeoutDelay = 8.0f;

	public void StartRequest(string url, WWWForm form, System.Action<bool, string> completionHandler) {
		StartCoroutine(MakeRequest(url, form, completionHandler));
	}

	public void StartRequest(string url, System.Action<bool, WWW> completionHandler) {
		StartCoroutine(MakeRequest(url, completionHandler));
	}

	public IEnumerator MakeRequest(string url, WWWForm form, System.Action<bool, string> completionHandler) {
		WWW req = new WWW(url, form);
		bool timedOut = false;
		
		StartCoroutine(CustomWWWTimeout(req, () => {
			timedOut = true;
		}));
		
		yield return req;
		
		if (timedOut) {
			completionHandler(false, "Connection timed out");
		}
		else {
			if (string.IsNullOrEmpty(req.error)) {
				completionHandler (true, req.text);
			} else {
				completionHandler (false, req.error);
			}
		}
		Destroy(gameObject);
	}

	public IEnumerator MakeRequest(string url, System.Action<bool, WWW> completionHandler) {
		WWW req = new WWW(url);
		bool timedOut = false;
		
		StartCoroutine(CustomWWWTimeout(req, () => {
			timedOut = true;
		}));
		
		yield return req;
		
		if (timedOut) {
			// A timed-out request was already disposed by the watchdog before this call.
			completionHandler(false, req);
		}
		else {
			if (string.IsNullOrEmpty(req.error)) {
				completionHandler (true, req);
			} else {
				completionHandler (false, req);
			}
		}
		Destroy(gameObject);
	}

	private IEnumerator CustomWWWTimeout(WWW req, System.Action OnDispose) {
		yield return new WaitForSeconds(AVWWWBehaviour.TimeoutDelay);
		if (!req.isDone) {
			if (OnDispose != null) { OnDispose(); }
			req.Dispose();
		}
	}
}
