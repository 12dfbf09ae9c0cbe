// Stand-in for NGUI: UITexture, a widget drawing a whole texture through its material.
using UnityEngine;

public class UITexture : UIWidget
{
	/// <summary>
	/// Serialized, as in NGUI: a scene gives the widget its material; one made in code may have none.
	/// </summary>
	[SerializeField]
	private Material m_Material;

	public Material material
	{
		get { return m_Material; }
		set { m_Material = value; }
	}
}
