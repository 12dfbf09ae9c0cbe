// Stand-in for NGUI: UIWidget, the base of everything NGUI draws (colour, alpha, depth, size).
using UnityEngine;

/// <summary>
/// Base of the drawn widgets. Nothing is drawn here; the widget keeps the values the game sets and
/// reads back.
/// </summary>
public abstract class UIWidget : MonoBehaviour
{
	private Color m_Color = Color.white;
	private int m_Depth;

	public Color color
	{
		get { return m_Color; }
		set { m_Color = value; }
	}

	public float alpha
	{
		get { return m_Color.a; }
		set { m_Color.a = value; }
	}

	public int depth
	{
		get { return m_Depth; }
		set { m_Depth = value; }
	}

	/// <summary>
	/// Size of the widget relative to its transform's scale (NGUI: 1x1 for a sprite).
	/// </summary>
	public virtual Vector2 relativeSize
	{
		get { return Vector2.one; }
	}

	/// <summary>
	/// NGUI sets the scale from the art's pixel size; there is no art here, so nothing changes.
	/// </summary>
	public virtual void MakePixelPerfect()
	{
	}
}
