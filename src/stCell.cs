using UnityEngine;
using System.Collections.Generic;

/// <summary>
/// One 6-unit tile of the track: where it is, which way it leads, what stands on it and the cells
/// linked to each side.
/// </summary>
public class stCell
{
	public Vector3 CellPosition;
	public enCellDir CellDirection;

	/// <summary>
	/// The second exit of a junction; None on every other cell.
	/// </summary>
	public enCellDir CellDirectionSecondary = enCellDir.None;
	public enCellType CellType;
	public enCellTheme CellTheme;
	public csGranRun.AGArtSet ArtSet;

	public bool ForcedCellType;
	public bool Visited;
	public bool RezUsedOnCell;

	public string DeathReason = string.Empty;
	public AudioClip DeathSoundEffect;

	public GameObject CellModel;
	public CarSceneryObjectManager CarManager;
	public PowerUpObject PowerUp;

	public stCell NeighbourN;
	public stCell NeighbourE;
	public stCell NeighbourS;
	public stCell NeighbourW;

	public List<Coin> m_Coins;
	public List<GameObject> m_deco;
	public List<PowerUpObject> m_Powerups;
	public List<TileCableNode> m_Cables;

	public stCell(Vector3 position, enCellDir direction, enCellType type)
	{
		CellPosition = position;
		CellDirection = direction;
		CellType = type;

		m_Coins = new List<Coin>();
		m_deco = new List<GameObject>();
		m_Powerups = new List<PowerUpObject>();
		m_Cables = new List<TileCableNode>();
	}

	public Renderer CellModelRenderer
	{
		get
		{
			return CellModel != null ? CellModel.GetComponentInChildren<Renderer>() : null;
		}
	}

	/// <summary>
	/// The collision areas of the tile model and of the scenery on this cell, or null when there
	/// are none.
	/// </summary>
	public IEnumerable<CellCollisionArea> ContainedCollisionAreas
	{
		get
		{
			List<CellCollisionArea> areas = null;

			if (CellModel != null)
			{
				AddCollisionAreas(CellModel.transform, ref areas);
			}
			for (int i = 0; i < m_deco.Count; ++i)
			{
				if (m_deco[i] != null)
				{
					AddCollisionAreas(m_deco[i].transform, ref areas);
				}
			}

			return areas;
		}
	}

	/// <summary>
	/// The cell this one was built after: the linked neighbour that is not one of its exits. The
	/// first cell of the track has none.
	/// </summary>
	public stCell GetNeighbour()
	{
		if (NeighbourN != null && !IsExit(enCellDir.North))
		{
			return NeighbourN;
		}
		if (NeighbourE != null && !IsExit(enCellDir.East))
		{
			return NeighbourE;
		}
		if (NeighbourS != null && !IsExit(enCellDir.South))
		{
			return NeighbourS;
		}
		if (NeighbourW != null && !IsExit(enCellDir.West))
		{
			return NeighbourW;
		}
		return null;
	}

	/// <summary>
	/// True for a junction, and for a cell that leads out another way than it was entered.
	/// </summary>
	public bool IsCorner()
	{
		if (CellDirectionSecondary != enCellDir.None)
		{
			return true;
		}

		stCell previous = GetNeighbour();
		return previous != null && previous.CellDirection != CellDirection;
	}

	bool IsExit(enCellDir direction)
	{
		return direction == CellDirection || direction == CellDirectionSecondary;
	}

	/// <summary>
	/// Collects the areas of the collision managers on the object and its active children.
	/// </summary>
	static void AddCollisionAreas(Transform owner, ref List<CellCollisionArea> areas)
	{
		if (owner == null || !owner.gameObject.activeSelf)
		{
			return;
		}

		CellCollisionManager[] managers = owner.GetComponents<CellCollisionManager>();
		for (int i = 0; i < managers.Length; ++i)
		{
			if (managers[i].CollisionAreas == null)
			{
				continue;
			}

			if (areas == null)
			{
				areas = new List<CellCollisionArea>();
			}
			areas.AddRange(managers[i].CollisionAreas);
		}

		for (int i = 0; i < owner.childCount; ++i)
		{
			AddCollisionAreas(owner.GetChild(i), ref areas);
		}
	}
}
