/*
 * Makes its camera sort transparent objects by depth along the view axis, starting when the
 * component starts.
 */
using UnityEngine;

namespace TorriRo
{
	[RequireComponent (typeof (Camera))]
	public class CameraOrthoTransparencySort : MonoBehaviour
	{
		void Start ()
		{
			camera.transparencySortMode = TransparencySortMode.Orthographic;
		}
	}
}
