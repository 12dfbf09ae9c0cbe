using UnityEngine;
using System.Collections.Generic;

/// <summary>
/// Places the punks on ChavBash cells and clears them away again.
/// </summary>
public class ChavManager : MonoBehaviour
{
	// Punks stand 1 unit apart along the cell, on the coin lanes across it.
	private const float FirstChavOffset = -1.5f;
	private const float ChavSpacing = 1.0f;
	private const float LaneWidth = 0.24f;

	/// <summary>
	/// Punk models, used in turn; the second one is the girl.
	/// </summary>
	public GameObject[] ChavPrefabs;

	public List<Chav> Chavs = new List<Chav>();

	/// <summary>
	/// Places punk number index of a group on the cell, facing the runner.
	/// </summary>
	public void AddChav(stCell cell, int index)
	{
		float along = FirstChavOffset + index * ChavSpacing;
		float across = Random.Range(-1, 2) * LaneWidth;

		Vector3 position = cell.CellPosition;
		position.y = 0.0f;
		float facing = 0.0f;

		switch (cell.CellDirection)
		{
		case enCellDir.North:
			position += new Vector3(across, 0.0f, along);
			facing = 180.0f;
			break;
		case enCellDir.South:
			position += new Vector3(-across, 0.0f, -along);
			facing = 0.0f;
			break;
		case enCellDir.East:
			position += new Vector3(along, 0.0f, -across);
			facing = 270.0f;
			break;
		case enCellDir.West:
			position += new Vector3(-along, 0.0f, across);
			facing = 90.0f;
			break;
		}

		Quaternion rotation = Quaternion.Euler(0.0f, facing, 0.0f);
		GameObject chavObject = PoolingManager.Create(ChavPrefabs[index % ChavPrefabs.Length], position, rotation);

		Chav chav = chavObject.GetComponent<Chav>();
		if (chav == null)
		{
			chav = chavObject.AddComponent<Chav>();
		}
		chav.Place(cell, index, position, rotation);

		Chavs.Add(chav);
		GameData.ChavsAboutToSpawn++;
	}

	public void OnUpdate()
	{
		for (int i = 0; i < Chavs.Count; ++i)
		{
			if (!Chavs[i].ChavActive && Chavs[i].CurrentCell == GameData.PlayerCurrentCell)
			{
				Chavs[i].ChavActive = true;
			}
		}
	}

	public void DestroyAll()
	{
		for (int i = 0; i < Chavs.Count; ++i)
		{
			if (Chavs[i] != null)
			{
				PoolingManager.Recycle(Chavs[i].gameObject);
			}
		}
		Chavs.Clear();
	}
}
