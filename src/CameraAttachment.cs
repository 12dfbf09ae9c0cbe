using UnityEngine;

/// <summary>
/// Empty clss to attach to any objecst in the scene that we want the camera to follow.
/// Without having this class the camera would have to be constantly checking every object on every update
/// </summary>
public class CameraAttachment : MonoBehaviour {
}
