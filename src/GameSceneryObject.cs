/*
 * Moves and rotates a piece of scenery along its track cell while the player is on that cell,
 * using the player's timer. Start finds the Animation and DuckJumpObstacle it will use and places
 * a moving object at its time-0 position. Update then replays the activate animation, repositions
 * the object each frame, and applies any non-zero Rotation.
 */
using UnityEngine;

public class GameSceneryObject : MonoBehaviour
{
	public string AnimationToPlayOnActivate = string.Empty;
	public string AnimationToPlayOnStart = string.Empty;
	
	public stCell	CurrentCell;
	public bool		IsMoving;
	public bool		IsRotating;
	public bool		IsOnCrossroad;	
	public float	Rotation;
	
	public Vector3 PositionOffset = Vector3.zero;
	/// <summary>
	/// Scales the ±3 unit sweep worked out in UpdatePositionForTime: 2 gives ±6, and a negative
	/// value reverses the direction of travel.
	/// </summary>
	public float	OffsetMultiplier = 1;
	
	protected Vector3		m_Position = Vector3.zero;
	protected Transform		m_Transform;
	private Animation currentAnimation;	
	private DuckJumpObstacle djObstacle;
	
	void Start()
	{
		// Play the first animation
		currentAnimation = animation;
		if (currentAnimation == null)
		{
			currentAnimation = gameObject.transform.GetComponentInChildren<Animation>();
		}
		
		TorriRo.Animation.Play(currentAnimation, AnimationToPlayOnStart);
		
		// Must be cached before the UpdatePositionForTime call below, because that method writes
		// m_Transform.position.
		m_Transform = transform;
		
		// Set the object up correctly
		if( IsMoving )
		{
			UpdatePositionForTime( 0 );	
		}
		
		djObstacle = GetComponent<DuckJumpObstacle>();
		
		if (djObstacle == null)
		{
			djObstacle = GetComponentInChildren<DuckJumpObstacle>();
		}
	}
	
	// Update is called once per frame
	void Update ()
	{
		// Runs only while the player stands on this object's cell. On any other cell the object
		// stays where it was last placed.
		if ((IsMoving) && (CurrentCell == GameData.PlayerCurrentCell))
		{
			//Play the second animation
			TorriRo.Animation.Play(currentAnimation, AnimationToPlayOnActivate);
			
			UpdatePositionForTime( GameData.PlayerTimer );
		}
		
		// Rotation turns only the DuckJumpObstacle's transform when one was found, otherwise the
		// whole object. A Rotation of exactly 0 leaves the current rotation as it is.
		if(Rotation != 0)
		{
			if (djObstacle != null)
			{
				djObstacle.transform.localRotation = Quaternion.Euler( 0, 0, Rotation );
			}
			else
			{
				m_Transform.localRotation = Quaternion.Euler( 0, 0, Rotation );	
			}
		}
	}
	
	protected void UpdatePositionForTime( float time )
	{
		// Ensure the position is well defined!
		m_Position = CurrentCell.CellPosition;
		
		// Maps time to a signed offset before OffsetMultiplier: time 0 gives 3, 0.5 gives 0, and 1
		// gives -3.
		float Offset = ((1-time)*6)-3;
		Offset *= OffsetMultiplier;
			
		// Straight cells slide the object along the cell's direction. Crossroads slide it across
		// that direction, with x and z swapped, or turn it in place when IsRotating is set.
		if( !IsOnCrossroad )
		{
			switch( CurrentCell.CellDirection )
			{
			case enCellDir.North:
				m_Position.z += Offset;	
				break;
			case enCellDir.South:
				m_Position.z -= Offset;	
				break;
			case enCellDir.East:
				m_Position.x += Offset;	
				break;
			case enCellDir.West:
				m_Position.x -= Offset;	
				break;
			}
		}
		else
		{
			if( IsRotating )
			{
				// Mathf.Lerp clamps time to 0..1, so Rotation runs from -90 at time 0 to 90 at
				// time 1, while the position stays at the cell position plus PositionOffset.
				Rotation = Mathf.Lerp( -90, 90, time );
			}	
			else
			{
				switch( CurrentCell.CellDirection )
				{
				case enCellDir.North:
					m_Position.x += Offset;	
					break;
				case enCellDir.South:
					m_Position.x -= Offset;	
					break;
				case enCellDir.East:
					m_Position.z += Offset;	
					break;
				case enCellDir.West:
					m_Position.z -= Offset;	
					break;
				}
			}
		}
		
		m_Transform.position = m_Position + PositionOffset;
	}
}
