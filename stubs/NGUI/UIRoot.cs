// Stand-in for NGUI: UIRoot, the top of a UI hierarchy, which scales it to a fixed virtual height.
using UnityEngine;

public class UIRoot : MonoBehaviour
{
	/// <summary>Height of the screen in UI units (NGUI's default is 720).</summary>
	public int manualHeight = 720;
}
