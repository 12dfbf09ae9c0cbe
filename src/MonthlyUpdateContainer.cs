/*
 * Holds one theme's scene assets: skybox, coming-soon material, start tile, art sets, pickups and
 * obstacles.
 */
using UnityEngine;
using static csGranRun;

public class MonthlyUpdateContainer : MonoBehaviour
{
	public AGTheme.ThemeEnum theme; 
	
	public Material SkyboxMaterial;
	public Material ComingSoonMaterial;
	public GameObject StartTile;
	public AGArtSet[] ArtSets;
	public GranRunPickups PickupPrefabs;
	public GranRunObstacles Obstacles;
}
