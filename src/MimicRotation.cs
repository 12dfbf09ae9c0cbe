/*
 * Makes this object's camera copy the master camera's rotation and field of view every frame,
 * leaving its own position alone; MasterCamera must be assigned and a Camera must sit on this
 * object.
 */
using UnityEngine;

public class MimicRotation : MonoBehaviour {
	
	public Camera MasterCamera;
	
	private Camera m_MimicCamera;
	
	private Transform m_MasterTransform;
	private Transform m_MimicTransform;
	
	// Use this for initialization
	void Start () 
	{
		m_MimicCamera = GetComponent<Camera>();
		
		m_MasterTransform = MasterCamera.transform;
		m_MimicTransform = m_MimicCamera.transform;
	}
	
	// Update is called once per frame
	void Update () 
	{
		m_MimicTransform.rotation = m_MasterTransform.rotation;
		
		m_MimicCamera.fieldOfView = MasterCamera.fieldOfView;
	}
}
