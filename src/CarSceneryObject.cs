/*
 * Holds one pooled car mesh and its progress, rotation and speed.
 */
using UnityEngine;

public class CarSceneryObject
{
	public GameObject Mesh;
	public float Rotation;
	public float Timer;
	public float Speed = 1;
	
	public CarSceneryObject(GameObject mesh){
		Mesh = mesh;
	}
}
