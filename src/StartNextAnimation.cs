/*
 * Switches between ball, token and surprise-ball animators by an integer ID, and raises an event
 * when an animation is stopped. StartAnimation enables the animator for the requested ID, plays
 * the matching clip and toggles sprites. StopAnimation leaves only the ID's animator enabled,
 * hides the ball sprite, then notifies subscribers through completeAnim. The IDs are 0 for ball, 1
 * for token and 2 for surprise ball; any other ID makes StartAnimation do nothing.
 */
using UnityEngine;
using System;

public class StartNextAnimation : MonoBehaviour
{
	public Animator ballObject;
	public Animator tokenObject;
	public Animator ballSurpriseObject;

	private AnimationCompleted completeAnimHandler;

	/// <summary>
	/// Explicit accessors keep the handler list in completeAnimHandler, which CompleteAnimation
	/// reads.
	/// </summary>
	public event AnimationCompleted completeAnim
	{
		add
		{
			this.completeAnimHandler = (AnimationCompleted)Delegate.Combine(this.completeAnimHandler, value);
		}
		remove
		{
			this.completeAnimHandler = (AnimationCompleted)Delegate.Remove(this.completeAnimHandler, value);
		}
	}
	
	protected virtual void CompleteAnimation()
	{
		if (this.completeAnimHandler != null)
		{
			this.completeAnimHandler(this, null);
		}
	}

	void Start ()
	{
	}
	
	void Update ()
	{	
	}

	/// <summary>
	/// No clip is played on tokenObject here or anywhere else in the class, so for the token case
	/// this method does nothing.
	/// </summary>
	private void PlayAnim(bool ball, bool ballSurprise)
	{
		if(ball)
		{
			ballObject.Play("Ball 1");
		}
		if(ballSurprise)
		{
			ballSurpriseObject.Play("BallOpen 1");
		}
	}

	public void StartAnimation(int objectID)
	{
		bool ballAnim = (objectID == 0);
		bool scratchAnim = (objectID == 2);
		bool tokenAnim = (objectID == 1);

		if(ballAnim)
		{
			ballObject.gameObject.SetActive(ballAnim);
			ballObject.enabled = ballAnim; 
			tokenObject.enabled = tokenAnim;
			ballSurpriseObject.enabled = scratchAnim;
			ballObject.GetComponent<UISprite>().enabled = true;
			PlayAnim(ballAnim,scratchAnim);

		}	
		else if (tokenAnim)
		{
			ballObject.enabled = ballAnim; 
			tokenObject.enabled = tokenAnim;
			ballSurpriseObject.enabled = scratchAnim;
			PlayAnim(ballAnim, scratchAnim);
			ballSurpriseObject.gameObject.SetActive(true);
			ballObject.GetComponent<UISprite>().enabled = false;
		}
		else if (scratchAnim)
		{
			ballObject.enabled = ballAnim; 
			tokenObject.enabled = tokenAnim;
			ballSurpriseObject.enabled = scratchAnim;
			PlayAnim(ballAnim, scratchAnim);
			ballSurpriseObject.gameObject.SetActive(true);
			ballObject.GetComponent<UISprite>().enabled = false;
			ballSurpriseObject.GetComponent<UISprite>().enabled = true;
		}
	}

	/// <summary>
	/// The completion event fires on every call, whatever the ID. Subscribers receive this
	/// component as sender and null as the event argument.
	/// </summary>
	public void StopAnimation(int objectID)
	{
		ballObject.enabled = objectID == 0; 
		tokenObject.enabled = objectID == 1;
		ballSurpriseObject.enabled = objectID == 2;

		ballObject.GetComponent<UISprite>().enabled = false;

		CompleteAnimation();
	}
}
