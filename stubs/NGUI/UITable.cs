// Stand-in for NGUI: UITable, which lays its children out in a table sized by their widgets.
using System.Collections.Generic;
using UnityEngine;

public class UITable : MonoBehaviour
{
	/// <summary>Columns before the next row starts; 0 puts every child in one row.</summary>
	public int columns;

	/// <summary>Space kept on each side of every child.</summary>
	public Vector2 padding = Vector2.zero;

	private bool m_Reposition;

	/// <summary>
	/// Setting it true lays the table out again at the end of this frame.
	/// </summary>
	public bool repositionNow
	{
		get { return m_Reposition; }
		set
		{
			if (value)
			{
				m_Reposition = true;
				enabled = true;
			}
		}
	}

	void Start()
	{
		Reposition();
	}

	void LateUpdate()
	{
		if (m_Reposition)
		{
			m_Reposition = false;
			Reposition();
		}
	}

	/// <summary>
	/// Places the active children in their order, left to right and then downwards: each column
	/// is as wide as its widest child and each row as tall as its tallest, plus the padding.
	/// </summary>
	public void Reposition()
	{
		List<Transform> children = new List<Transform>();
		List<Bounds> bounds = new List<Bounds>();
		foreach (Transform child in transform)
		{
			if (child.gameObject.activeSelf)
			{
				children.Add(child);
				Bounds b = NGUIMath.CalculateRelativeWidgetBounds(child);
				Vector3 scale = child.localScale;
				bounds.Add(new Bounds(Vector3.Scale(b.center, scale), Vector3.Scale(b.size, scale)));
			}
		}
		int columnCount = columns > 0 ? Mathf.Min(columns, children.Count) : children.Count;
		int rowCount = columnCount > 0 ? (children.Count + columnCount - 1) / columnCount : 0;
		float[] widths = new float[columnCount];
		float[] heights = new float[rowCount];
		for (int i = 0; i < children.Count; i++)
		{
			widths[i % columnCount] = Mathf.Max(widths[i % columnCount], bounds[i].size.x);
			heights[i / columnCount] = Mathf.Max(heights[i / columnCount], bounds[i].size.y);
		}

		float xOffset = 0f;
		float yOffset = 0f;
		for (int i = 0; i < children.Count; i++)
		{
			int column = i % columnCount;
			int row = i / columnCount;
			if (column == 0 && row > 0)
			{
				xOffset = 0f;
				yOffset += heights[row - 1] + padding.y * 2f;
			}
			// The child's bounds start at the cell's left edge and top edge, inside the padding.
			Bounds b = bounds[i];
			Vector3 position = children[i].localPosition;
			position.x = xOffset + padding.x - (b.center.x - b.extents.x);
			position.y = -yOffset - padding.y - (b.center.y + b.extents.y);
			children[i].localPosition = position;
			xOffset += widths[column] + padding.x * 2f;
		}
	}
}
