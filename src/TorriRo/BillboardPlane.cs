/*
 * Turns its object toward the main camera every frame, then adds a fixed 90-degree rotation about
 * X when rotated is set, and about Z otherwise.
 */
using UnityEngine;


namespace TorriRo
{
	public class BillboardPlane : MonoBehaviour
	{
		public Transform CameraTransform;
		public Transform m_Transform;
		public bool rotated = true;
		
		// Use this for initialization
		void Start ()
		{
			CameraTransform = Camera.main.transform;
			m_Transform = this.gameObject.transform;
		}
		
		// Update is called once per frame
		void Update ()
		{		
			m_Transform.LookAt (CameraTransform.position);
			if (rotated) 
			{
				m_Transform.Rotate (90, 0, 0);
			}
			else
			{
				m_Transform.Rotate (0, 0, 90);
			}
			
		}
	}
}
