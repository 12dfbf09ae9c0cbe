/*
 * Draws each collision area of a cell as a wireframe box gizmo in the editor. Before drawing, it
 * clamps the areas' values in place, which changes the serialized data. Length values 0..1 run
 * along z from +3 at the front to -3 at the back. Lean values give a negated x offset, and the box
 * is 0.6 high. Both corners are rotated about the object's position by its rotation.
 */
using UnityEngine;

public class CellCollisionManager : MonoBehaviour
{
	public CellCollisionArea[] CollisionAreas;

	public void OnDrawGizmos() {
		// Runs on every gizmo pass, so out-of-range inspector values are corrected before anything
		// is drawn.
		ForceConstraints();

		if(CollisionAreas != null){
			foreach(CellCollisionArea area in CollisionAreas){
				float z_front = 3;
				float z_back = -3;
				
				// Length 0 gives z = 3, 1 gives z = -3, and 0.5 gives z = 0. A LeanStart of 0.27
				// gives x = -0.27.
				Vector3 from = new Vector3(-area.LeanStart, 0, Mathf.Lerp(z_front, z_back, area.LengthStart)) + transform.position;
				from = RotateAroundPoint(from, transform.position, transform.rotation);
				Vector3 to = new Vector3(-area.LeanEnd, 0.6f, Mathf.Lerp(z_front, z_back, area.LengthEnd)) + transform.position;
				to = RotateAroundPoint(to, transform.position, transform.rotation);
				
				// An area with no colour (alpha 0) gets a random one once; a colour set in the
				// inspector is kept.
				if(area.color.a == 0f){
					area.color = new Color(Random.Range(0f,1f), Random.Range(0f,1f), Random.Range(0f,1f));
				}
				Gizmos.color = area.color;

				// Twelve edges: four on the bottom face, four on the top face and four vertical.
				// They run between the rotated corner coordinates along the world axes.
				Gizmos.DrawLine(new Vector3(from.x, from.y, from.z), new Vector3(from.x,from.y,to.z));
				Gizmos.DrawLine(new Vector3(from.x,from.y,to.z), new Vector3(to.x,from.y,to.z));
				Gizmos.DrawLine(new Vector3(to.x,from.y,to.z), new Vector3(to.x,from.y,from.z));
				Gizmos.DrawLine(new Vector3(to.x,from.y,from.z),new Vector3(from.x,from.y,from.z));

				Gizmos.DrawLine(new Vector3(from.x,to.y,from.z), new Vector3(from.x,to.y,to.z));
				Gizmos.DrawLine(new Vector3(from.x,to.y,to.z), new Vector3(to.x,to.y,to.z));
				Gizmos.DrawLine(new Vector3(to.x,to.y,to.z), new Vector3(to.x,to.y,from.z));
				Gizmos.DrawLine(new Vector3(to.x,to.y,from.z),new Vector3(from.x,to.y,from.z));

				Gizmos.DrawLine(new Vector3(from.x,from.y,from.z), new Vector3(from.x,to.y,from.z));
				Gizmos.DrawLine(new Vector3(to.x,from.y,from.z), new Vector3(to.x,to.y,from.z));

				Gizmos.DrawLine(new Vector3(from.x,from.y,to.z), new Vector3(from.x,to.y,to.z));
				Gizmos.DrawLine(new Vector3(to.x,from.y,to.z), new Vector3(to.x,to.y,to.z));
			}
		}
	}

	private Vector3 RotateAroundPoint(Vector3 point, Vector3 pivot, Quaternion angle) 
	{
		// Moves the point into the pivot's frame, rotates it there, then moves it back.
		return (angle * (point- pivot)) + pivot;
	}

	private void ForceConstraints(){
		if(CollisionAreas != null){
			foreach(CellCollisionArea area in CollisionAreas){
				// Length is clamped to 0..1, matching the Lerp range above, and lean is clamped to
				// ±0.27.
				if(area.LengthStart < 0)	area.LengthStart = 0;
				if(area.LengthStart > 1)	area.LengthStart = 1;
				if(area.LengthEnd > 1)		area.LengthEnd = 1;
				if(area.LengthEnd < 0)		area.LengthEnd = 0;

				if(area.LeanStart < -0.27f)	area.LeanStart = -0.27f;
				if(area.LeanEnd > 0.27f)	area.LeanEnd = 0.27f;
				if(area.LeanStart > 0.27f)	area.LeanStart = 0.27f;
				if(area.LeanEnd < -0.27f)	area.LeanEnd = -0.27f;
			}
		}
	}
}
