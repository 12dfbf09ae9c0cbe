/*
 * Component exposing an Inspector-assigned GameObject array, with no behaviour of its own.
 */
using UnityEngine;

public class CutsceneAnimationObject : MonoBehaviour {

	public GameObject[] startingVehicles;
}
