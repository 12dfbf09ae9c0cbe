using UnityEngine;

/// <summary>
/// A punk standing on a ChavBash cell, waiting to be bashed. Bashing plays its "death" clip.
/// </summary>
[RequireComponent(typeof(Animation))]
public class Chav : MonoBehaviour
{
	public Vector3 Position;
	public stCell CurrentCell;

	/// <summary>
	/// Which punk of its group this is; punk 1 is the girl.
	/// </summary>
	public int index;

	public bool Smashed;

	/// <summary>
	/// Set once the player has reached the punk's cell.
	/// </summary>
	public bool ChavActive;
	public bool AttackAnimationApplied;

	public void Place(stCell cell, int chavIndex, Vector3 position, Quaternion rotation)
	{
		CurrentCell = cell;
		index = chavIndex;
		Position = position;
		transform.position = position;
		transform.rotation = rotation;

		Smashed = false;
		ChavActive = false;
		AttackAnimationApplied = false;

		// A reused punk may still hold the pose of its last death.
		GetComponent<Animation>().Stop();
	}
}
