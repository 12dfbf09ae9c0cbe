using UnityEngine;

/// This script causes the GameObject to destroy itself after a specified amount of time (in seconds).
public class AutoDestruct : MonoBehaviour
{
	private float currentTime;
	public float timeToDeath = 1f;
	
	private void Start ()
	{
	}
	
	private void Update ()
	{
		currentTime += Time.deltaTime;
		if (currentTime >= timeToDeath)
			Destroy(gameObject);
	}
	
	/// <summary>
	/// Restarts the countdown, so the object lives another timeToDeath seconds from now.
	/// </summary>
	public void Reset()
	{
		currentTime = 0;
	}
}
