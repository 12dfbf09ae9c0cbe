/*
 * Turns the first finger's touches into begin, move, end and four-way swipe events, and into tap
 * and double-tap flags that callers read and clear. Instance creates a GameObject with this
 * component when none exists, and Awake destroys any later duplicate. While the finger moves,
 * swipes are checked over a fast 3-move window and a slower 10-move window. Once a swipe fires,
 * tracking stops until the touch ends. At touch end the leftover motion is checked again, and a
 * short touch with no swipe during play sets the tap flag.
 */
using UnityEngine;
using System.Collections.Generic;

public delegate void TouchBeginEventHandler (object sender, Touch eventInfo);
public delegate void TouchMovedEventHandler (object sender, Touch eventInfo);
public delegate void TouchEndedEventHandler (object sender, Touch eventInfo);
public delegate void TouchSwipeEventHandler (object sender, InputManager.Swipe eventInfo);

public class InputManager : MonoBehaviour 
{
	public		Camera				hudCamera;
	private		float				updateCount = 0.0f;

	/// <summary>
	/// The thresholds are pixel distances at TargetDPI, and Start rescales them. For example, at
	/// 200 dpi the scale is 0.5, giving X 7.5 and Y 9.5.
	/// </summary>
	const		float				DefaultXSwipeDelta	= 15.0f;
    const		float				DefaultYSwipeDelta	= 19.0f;
    const		float				DeadZone			= 0.0f;
    const		float				TargetDPI			= 400.0f;
    private		float				slowUpdateCount		= 10.0f;
    private		float				MinXSwipeDelta		= DefaultXSwipeDelta;
    private		float				MinYSwipeDelta		= DefaultYSwipeDelta;
	
	//---------------------------------------------------------
	private static InputManager _Instance;

	public static InputManager Instance {
		get {
			if (_Instance == null) {
				var go = new GameObject();
				_Instance = go.AddComponent<InputManager>();
				_Instance.gameObject.name = "Input Manager";
			}

			return _Instance;
		}
	}
	//---------------------------------------------------------

	public enum Swipe{ 
		None,
		Up,
		Left,
		Down,
		Right
	};
	
	// Event triggered when the user clicks or touches
	public event TouchBeginEventHandler TouchBegin;
	public virtual void OnTouchBegin(Touch t) {
		if (TouchBegin != null)
			TouchBegin(this, t);
	}

	// Event triggered when the user moves the cursor
	public event TouchMovedEventHandler TouchMoved;
	public virtual void OnTouchMoved(Touch t){
		if (TouchMoved != null)
			TouchMoved(this, t);
	}

	// Event triggered when the user releases the button
	public event TouchEndedEventHandler TouchEnded;
	public virtual void OnTouchEnded(Touch t) {
		if (TouchEnded != null)
			TouchEnded(this, t);
	}

	// Event triggered when the user swipes
	public event TouchSwipeEventHandler TouchSwipe;
	public virtual void OnTouchSwipe(InputManager.Swipe s)
	{
		if (TouchSwipe != null)
			TouchSwipe(this, s);
	}

    private Vector2 m_PositionTrack			= new Vector2();
    private Vector2 m_PositionTrack_Slow	= new Vector2();
    private bool	m_Tracking				= true;

	float timeSinceSwipe;
	float fingerDownStart	= 0.0f;
	float tapTimeout		= .2f;
	bool tapped				= false;
	Vector2 prevTouch, currentTouch;

	private void Awake()
	{
		// Destroys the whole duplicate GameObject at once, including any other components on it.
		if (_Instance != null) {
			DestroyImmediate(this.gameObject);
			return;
		}

		_Instance = this;
	}

	private void Start()
	{
		float dpiScale = Screen.dpi / TargetDPI;
		MinXSwipeDelta = DefaultXSwipeDelta * dpiScale;
		MinYSwipeDelta = DefaultYSwipeDelta * dpiScale;
	}

	private List<GameObject> touchDebugs = new List<GameObject>();

	private void DebugPoint(Vector3 currentTouch, Color colour)
	{
	}

	int m_FirstTouchIndex = 0;
	bool m_HasDoubleTapped;
	float m_DoubleTapCountdown;


	// Update is called once per frame
	void Update() {

		// After a double tap is recorded, no new one is recorded for 0.5 seconds.
		if(m_DoubleTapCountdown>0)
			m_DoubleTapCountdown -=Time.deltaTime;
		
		// Only the finger of Input.GetTouch(0) is followed, and all other touches are skipped.
		if(Input.touchCount>0)
			m_FirstTouchIndex = Input.GetTouch(0).fingerId;

		foreach (Touch t in Input.touches) {

			if(t.fingerId != m_FirstTouchIndex) continue;
			
				 if(m_DoubleTapCountdown<=0 && t.tapCount>=2 )
				{
					m_HasDoubleTapped = true;

					m_DoubleTapCountdown = .5f;

				}

			if (t.phase == TouchPhase.Began) {
				// TOUCH BEGINS

				fingerDownStart = Time.time;
				tapped			= false;
				// GetTouch(0) is the same touch as t here, because t's fingerId was matched to it.
				prevTouch		= Input.GetTouch(0).position;
				currentTouch	= Input.GetTouch(0).position;

				OnTouchBegin(t);

				for(int i = 0; i < touchDebugs.Count; i++){
					Destroy(touchDebugs[i]);
				}
				touchDebugs.Clear();

                // Reset tracking
                updateCount = 0.0f;
                // Both windows start empty for every new touch.
                slowUpdateCount = 0.0f;
                m_PositionTrack = Vector2.zero;
                m_PositionTrack_Slow = Vector2.zero;

			}
			
			if (t.phase == TouchPhase.Moved) {
				OnTouchMoved( t );

				currentTouch = Input.GetTouch(0).position;

				// The fast window sums up to 3 move deltas and the slow window up to 10.
				if(updateCount < 3){
					updateCount++;
                    m_PositionTrack += currentTouch - prevTouch;
				}

				if(slowUpdateCount < 10){
					slowUpdateCount++;
					m_PositionTrack_Slow += currentTouch - prevTouch;
				}

				prevTouch		= Input.GetTouch(0).position;

                // If still tracking, look for swipe gesture
                if (m_Tracking)
                {
                    // The fast window is averaged per move. For example, moves of 10, 12 and 14 px
                    // sum to 36, giving 12 px per move against the threshold.
                    if (updateCount >= 3)
                    {
                        m_PositionTrack /= updateCount;
                        updateCount = 0.0f;

                        InputManager.Swipe sw = DetectSwipe(m_PositionTrack);
                        if (sw != Swipe.None)
                        {
                            OnTouchSwipe(sw);
							// Stops further swipe checks until ResetTracking runs at touch end, so
							// a gesture yields one swipe.
							m_Tracking = false;
                        }

                        m_PositionTrack = Vector2.zero;
                    }
                    else if(slowUpdateCount >= 10)
                    {
						// The slow sum is divided by 3, not 10. For example, ten moves of 4 px sum
						// to 40, giving about 13.3, which is compared with the thresholds.
						m_PositionTrack_Slow /= 3;
                        slowUpdateCount = 0.0f;

                        InputManager.Swipe sw = DetectSwipe(m_PositionTrack_Slow);
                        if (sw != Swipe.None)
                        {
                            OnTouchSwipe(sw);
							m_Tracking = false;
                        }

						m_PositionTrack_Slow = Vector2.zero;
                    }
                }
			}

			if (t.phase == TouchPhase.Ended || t.phase == TouchPhase.Canceled) {
				// TOUCH ENDS
				OnTouchEnded( t );

				if(m_Tracking){
					// Finish tracking and look for gestures
					if(updateCount > 0){
						m_PositionTrack /= updateCount;
					}
					
					InputManager.Swipe sw = DetectSwipe(m_PositionTrack);
					if(sw != Swipe.None){
						OnTouchSwipe(sw);
					}
					
					if(sw == Swipe.None){
						// A tap counts only while playing, not paused, with no cutscene, and when
						// the finger was down under 0.2 seconds.
						if(GameData.GameState == GameState.Playing && !GameData.IsPaused && !GameData.IsCutscenePlaying && (Time.time - fingerDownStart) < tapTimeout){
							tapped = true;
						}else{
							tapped = false;
							// Otherwise subscribers receive a None swipe.
							OnTouchSwipe(sw);
						}
					}
				}

				// Only m_Tracking and the fast track are reset here; the counters and the slow
				// track are cleared at the next Began.
				ResetTracking();

            	timeSinceSwipe = 0.0f;
			}
		}
	}
	
	/// <summary>
	/// Returns the result of the check and then resets the flag.
	/// </summary>
	public bool HasDoubleTapped()
	{
		// Read-and-clear: each recorded double tap returns true to one caller only.
		bool r = m_HasDoubleTapped;
		m_HasDoubleTapped = false;
		return r;
	}
	/// <summary>
	/// Resets the swipe tracking.
	/// </summary>
	private void ResetTracking()
	{
		m_Tracking = true;
		m_PositionTrack = new Vector2();
	}
	
	/// <summary>
	/// Returns the result of the check and then resets the flag.
	/// </summary>
	public bool HasTapped()
	{
		bool r = tapped;
		tapped = false;
		return r;
	}

	/// <summary>
	/// Returns the swipe direction for the given movement, or None if it is too small.
	/// </summary>
	InputManager.Swipe DetectSwipe(Vector2 swipePositionData)
	{
		// Values are truncated before comparing. For example, 15.9 becomes 15, which does not
		// exceed the default X threshold of 15.
		int deltaX = (int)Mathf.Abs (swipePositionData.x);
		int deltaY = (int)Mathf.Abs (swipePositionData.y);

		// Equal deltas take the vertical branch.
		if (deltaX > deltaY) {
			// Horizontal swipe
			if(deltaX > MinXSwipeDelta){
				if(swipePositionData.x > 0){
					//Swipe right
					return Swipe.Right;
				}else{
					//Swipe left
					return Swipe.Left;
				}
			}
		}else{
			// Vertical swipe
			if(deltaY >  MinYSwipeDelta){
				if(swipePositionData.y > 0){
					//Swipe up
					return Swipe.Up;
				}else{
					//Swipe down
					return Swipe.Down;
				}
			}
		}
		return Swipe.None;
	}



}
