/*
 * Keeps a static handle to the scene's CameraManager, searching the scene if it is accessed before
 * Awake runs.
 */
using UnityEngine;

public class CameraManager : MonoBehaviour {
	
	private static CameraManager _Instance;
	
	public Camera MainCamera, UICamera;
	
	public static CameraManager Instance
	{
		get
		{
			if(_Instance == null) 
			{
				_Instance = FindObjectOfType(typeof(CameraManager)) as CameraManager;
			}
			return _Instance;
		}
	}
	
	public void Awake(){
		_Instance = this;
	}
	
	public void Start() {
		_Instance = this;
	}
}
