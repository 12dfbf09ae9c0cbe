/*
 * Draws the cable in the editor as straight gizmo lines joining each node to the next in array
 * order, in grey, or yellow when selected.
 */
using UnityEngine;

public class TileCableManager : MonoBehaviour
{
	const float GizmoSize			= 0.1f;
	public TileCableNode[] CableNodes;
	
	void OnDrawGizmos()
	{
		Gizmos.color = Color.grey;
		DrawNodeLines();
	}
	
	void OnDrawGizmosSelected()
	{
		Gizmos.color = Color.yellow;
		DrawNodeLines();
	}
	
	void DrawNodeLines()
	{
		// With fewer than two nodes, no line is drawn.
		for(int i = 1; i < CableNodes.Length; i++)	{
			Gizmos.DrawLine(CableNodes[i-1].transform.position, CableNodes[i].transform.position);
		}
	}
}
