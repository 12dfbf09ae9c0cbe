using UnityEngine;

// Attach this script to the camera that renders transparent objects.
// It will enforce orthographic transparency sorting on that camera.
[RequireComponent(typeof(Camera))]
public class CameraOrthoTransparencySort : MonoBehaviour {

    void Start() {
        // Sorts transparent objects by depth along the view axis instead of by distance from the
        // camera position.
        camera.transparencySortMode = TransparencySortMode.Orthographic;
    }
}
