/*
 * Mac analytics component whose event and timed-event overrides, for zero, one or two value-name
 * pairs, all do nothing.
 */
using UnityEngine;

/// <summary>
	/// Class for handling the Mac Wrapper
	/// </summary>
public class FlurryUnityMac : IFlurryUnity
{
	public override void TrackEvent (string eventName)
	{

	}
	
	/// <summary>
	/// Each pair takes the value before its name.
	/// </summary>
	public override void TrackEvent (string eventName, string ValueA, string NameA)
	{

	}

	public override void TrackEvent (string eventName, string ValueA, string NameA, string ValueB, string NameB)
	{

	}

	public override void TrackTimedEvent (string eventName)
	{

	}

	public override void TrackEndTimedEvent (string eventName)
	{

	}
}
