/*
 * Runs in the editor to keep its spawn percentage between 0 and 100, and marks its position with a
 * small sphere gizmo.
 */
using UnityEngine;

[ExecuteInEditMode()]
public class CellSceneryObject : MonoBehaviour {
	public int SpawnChance;

	private void Update(){
		SpawnChance = Mathf.Min(100, SpawnChance);
		SpawnChance = Mathf.Max(0, SpawnChance);
	}
	
	private void OnDrawGizmos() {
		Gizmos.DrawWireSphere(transform.position, 0.1f);
	}
}
