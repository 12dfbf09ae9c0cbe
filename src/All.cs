/*
 * A static Flurry facade that forwards each tracking call to IFlurryUnity.Instance. IFlurryUnity
 * is an abstract base with three implementations. The Android one passes calls to
 * AVAndroidInterface.Flurry, while the iOS and Editor ones have empty bodies. Instance creates a
 * FlurryUnityAndroid on first access and reuses it for every later call.
 */
using UnityEngine;

public class Flurry
{

	public Flurry(){}

	public static void TrackEvent(string eventName)
	{
		IFlurryUnity.Instance.TrackEvent(eventName);
	}
	public static void TrackEvent(string eventName, string ValueA, string NameA)
	{
		// Arguments are passed through in value-then-name order, unchanged.
		IFlurryUnity.Instance.TrackEvent(eventName, ValueA,NameA);
	}
	public static void TrackEvent(string eventName, string ValueA, string NameA, string ValueB, string NameB)
	{
		IFlurryUnity.Instance.TrackEvent(eventName, ValueA, NameA, ValueB, NameB);
	}

	public static void TrackTimedEvent(string eventName)
	{
		IFlurryUnity.Instance.TrackTimedEvent(eventName);
	}
	public static void TrackEndTimedEvent(string eventName)
	{
		IFlurryUnity.Instance.TrackEndTimedEvent(eventName);
	}

}

/// <summary>
/// Maps timed events to LogTimedEvent and their end to EndTimedEvent. Every other call goes to
/// LogEvent.
/// </summary>
public class FlurryUnityAndroid : IFlurryUnity
{

	public override void TrackEvent(string eventName)
	{
        AVAndroidInterface.Flurry.LogEvent(eventName);
	}

	public override void TrackEvent(string eventName, string ValueA, string NameA)
	{
        AVAndroidInterface.Flurry.LogEvent(eventName, ValueA, NameA);
	}
	public override void TrackEvent(string eventName, string ValueA, string NameA, string ValueB, string NameB)
	{
        AVAndroidInterface.Flurry.LogEvent(eventName, ValueA, NameA, ValueB, NameB);
	}

	public override void TrackTimedEvent(string eventName)
	{
        AVAndroidInterface.Flurry.LogTimedEvent(eventName);
	}
	public override void TrackEndTimedEvent(string eventName)
	{
        AVAndroidInterface.Flurry.EndTimedEvent(eventName);
	}

}

/// <summary>
/// Every override is empty, so calls through this class are discarded.
/// </summary>
public class FlurryUnityIOS : IFlurryUnity
{

	public override void TrackEvent(string eventName)
	{
	}
	
	public override void TrackEvent(string eventName, string ValueA, string NameA)
	{
	}
	public override void TrackEvent(string eventName, string ValueA, string NameA, string ValueB, string NameB)
	{
	}
	
	public override void TrackTimedEvent(string eventName)
	{
	}
	public override void TrackEndTimedEvent(string eventName)
	{
	}
}

/// <summary>
/// Every override is empty, so calls through this class are discarded.
/// </summary>
public class FlurryUnityEditor : IFlurryUnity
{
	
	public override void TrackEvent(string eventName)
	{
	}
	
	public override void TrackEvent(string eventName, string ValueA, string NameA)
	{
	}
	public override void TrackEvent(string eventName, string ValueA, string NameA, string ValueB, string NameB)
	{
	}
	
	public override void TrackTimedEvent(string eventName)
	{
	}
	public override void TrackEndTimedEvent(string eventName)
	{
	}
}

public abstract class IFlurryUnity
{
	/// <summary>
	/// A static cache shared by all callers. It is filled on first access to Instance.
	/// </summary>
	private static IFlurryUnity _Instance = null;
	
	public static IFlurryUnity Instance
	{
		get
		{
			if(_Instance == null)
			{
				_Instance = new FlurryUnityAndroid();
				
				if(_Instance == null)
				{
					_Instance = new FlurryUnityEditor();
				}
			}
			
			return _Instance;
		}
	}
	
	/// <summary>
	/// Track the event without any event parameters.
	/// </summary>
	public abstract void TrackEvent(string eventName);
	
	/// <summary>
	/// Track an event with one event parameter .
	/// </summary>
	public abstract void TrackEvent(string eventName, string ValueA, string NameA);
	
	/// <summary>
	/// Track an event with two event parameters.
	/// </summary>
	public abstract void TrackEvent(string eventName, string ValueA, string NameA, string ValueB, string NameB);
	
	/// <summary>
	/// Track a timed event.
	/// </summary>
	public abstract void TrackTimedEvent(string eventName);
	
	/// <summary>
	/// End a timed event.
	/// </summary>
	public abstract void TrackEndTimedEvent(string eventName);
}
