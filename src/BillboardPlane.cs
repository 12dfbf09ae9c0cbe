/*
 * Turns this object to face the main camera every frame, then rotates it 90° about X, or about Z
 * when rotated is false.
 */
using UnityEngine;

public class BillboardPlane : MonoBehaviour {
	
	public Transform CameraTransform;
	public Transform m_Transform;
	public bool rotated = true; // Geometries rotated 90° around x
	
	void Start () {
		CameraTransform = CameraManager.Instance.MainCamera.transform;
		m_Transform = gameObject.transform;
	}
	
	void Update () {
		m_Transform.LookAt(CameraTransform.position);
		
		if(rotated) {
			m_Transform.Rotate(90f, 0, 0);
		} else {
			m_Transform.Rotate(0, 0, 90f);
		}
	}
}
