/*
 * Marks one cable point in the editor with a wire sphere, drawn in grey, or yellow when selected.
 */
using UnityEngine;

[System.Serializable()]
public class TileCableNode : MonoBehaviour
{
	const float GizmoSize			= 0.1f;
	
	//------------------------------------------------------------------
	// Public Members	
	//------------------------------------------------------------------
	public bool EndSegment;

	public static TileCableNode PreviousNode;

	//------------------------------------------------------------------
	// Methods
	//------------------------------------------------------------------ 
	void OnDrawGizmos() {
		Gizmos.color = Color.grey;
		// The radius is lossyScale.x × 0.1, so a world x-scale of 2 gives 0.2, and the y and z
		// scale are ignored.
		Gizmos.DrawWireSphere(transform.position, transform.lossyScale.x * GizmoSize);
	}

	void OnDrawGizmosSelected() {
		Gizmos.color = Color.yellow;
		Gizmos.DrawWireSphere( transform.position, transform.lossyScale.x * GizmoSize);
	}
}
