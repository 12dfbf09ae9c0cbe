// Stand-in for NGUI: UIGrid, which lays its children out in equal cells.
using System.Collections.Generic;
using UnityEngine;

public class UIGrid : MonoBehaviour
{
	public float cellWidth = 200f;
	public float cellHeight = 200f;

	/// <summary>Cells in a row before the next row starts; 0 puts every child in one row.</summary>
	public int maxPerLine;

	void Start()
	{
		Reposition();
	}

	/// <summary>
	/// Places the active children in name order, left to right and then downwards, one cell
	/// apart; each keeps its z.
	/// </summary>
	public void Reposition()
	{
		List<Transform> children = new List<Transform>();
		foreach (Transform child in transform)
		{
			if (child.gameObject.activeSelf)
			{
				children.Add(child);
			}
		}
		children.Sort((a, b) => string.CompareOrdinal(a.name, b.name));

		int x = 0;
		int y = 0;
		foreach (Transform child in children)
		{
			child.localPosition = new Vector3(cellWidth * x, -cellHeight * y, child.localPosition.z);
			if (++x >= maxPerLine && maxPerLine > 0)
			{
				x = 0;
				++y;
			}
		}
	}
}
