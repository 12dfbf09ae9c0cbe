/*
 * Builds and runs an endless track of cells spaced 6 units apart, kept in order in m_cells. When
 * the player reaches the second half of that list, CreateNewCellsIfNeeded asks CreateNextCell for
 * a chain of up to four linked cells, gives each non-forced cell a punk run, obstacle, power-up
 * and coins, and then creates each cell's pooled model. It also recycles visited cells that lie
 * behind the player. Update advances cooldown timers and ticks the player, punk, coin and car
 * managers. It culls far cell models and strips visited cells of coins and cars.
 * GameData.TileForceSpawnList is a queue shared by the tutorial, resurrection, theme switches and
 * the scripted corner sequence; CreateNextCell takes types from its front before it picks any at
 * random. Init runs once, loads saved data and builds the start tile, and StartNewGame, RunAgain
 * and EndGame rebuild the track around each run.
 */
using System;
using System.Collections.Generic;
using UnityEngine;

public class csGranRun : MonoBehaviour
{
	#region Struct
	
	/// <summary>
	/// Calendar date set in the Inspector; Init passes it to the DateTime constructor, so the three
	/// values must form a real date or that constructor throws.
	/// </summary>
	[Serializable]
	public struct AGDate
	{
		public int year;
		public int month;
		public int day;	
	}
	
	/// <summary>
	/// Per-platform version numbers set in the Inspector; Init copies the whole struct into the
	/// static versionNumbers so other classes can read it without a reference to this component.
	/// </summary>
	[Serializable]
	public struct AGVersioning
	{
		// Monthly Update
		[Header("Monthly Update Version")]
		public int major;
		public int minior;
		
		// Revision
		[Header("Revision Version")]
		public int androidPatch;
		public int iOSPatch;
		public int amazonPatch;
		public int win8Patch;
		
		// Android Studio Version codes
		[Header("Android Studio Version Codes")]
		public int androidVersionCode;
		public int amazonVersionCode;
	}
	
	#endregion
	
	/// <summary>
	/// One visual set of tile prefabs. Each new cell stores the set that was current when it was
	/// made, and the model builders read from that stored set, so a theme switch changes only cells
	/// created afterwards. UseObstacleTiles gates corners, junctions, punk tiles, ledges and the
	/// scripted corner sequence. A null Crossroad blocks duck-jump cells and narrows the
	/// jump-obstacle choice.
	/// </summary>
	[Serializable]
	public class AGArtSet
	{
		public string Name;
		public bool UseObstacleTiles;
		public bool UseRotationForDuckJump;
		public GameObject[] StraightTiles;
		public GameObject CornerLeft;
		public GameObject CornerRight;
		public GameObject Junction;
		public GameObject Crossroad;
		public GameObject BrokenTile;
		public GameObject BrokenHalfTile;
		public GameObject BrokenHalfTileLeft;
		public GameObject CustomDuckJumpTile;
		public GameObject TransitionStart;
		public GameObject TransitionMid;
		public GameObject TransitionEnd;
	}
	
	/// <summary>
	/// Pickup prefabs read through monthlyArt.PickupPrefabs; CreatePowerup instantiates these
	/// directly rather than through PoolingManager.
	/// </summary>
	[Serializable]
	public class GranRunPickups
	{
		public GameObject InvincibilityPrefab;
		public GameObject MagnetPrefab;
		public GameObject CoinMultiplierPrefab;
		public GameObject SandTimerPrefab;
		public GameObject SprintPrefab;
		public GameObject MysteryBoxTokenPrefab;
		public GameObject CollectablesCharacterPrefab;
	}
	
	/// <summary>
	/// Obstacle prefabs read through monthlyArt.Obstacles. CreateCarModel and CreateColaCanModel
	/// both pick a random entry from SceneryYellowCabPrefab. DuckObstacles must hold at least one
	/// prefab.
	/// </summary>
	[Serializable]
	public class GranRunObstacles
	{
		public GameObject SceneryShitPilePrefab;
		public GameObject SceneryFishyFlapsPrefab;
		public GameObject SceneryDinosaurPrefab;
		public GameObject SceneryGlassCarrierPrefab;
		public GameObject SceneryAlienShipPrefab;
		public GameObject[] SceneryYellowCabPrefab;
		public GameObject[] DuckObstacles;
	}

	#region Variables
	/// <summary>
	/// Source of the month's start tile, skybox, art sets, pickups and obstacles; ArtSets[0] is the
	/// set every rebuilt track begins with.
	/// </summary>
	[Header("Monthly Update")]
	public MonthlyUpdateContainer monthlyArt;
	/// <summary>
	/// Art set given to each new cell; ResetTheme sets it to ArtSets[0] and SwitchTheme replaces it
	/// with a different random entry.
	/// </summary>
	AGArtSet m_CurrentArtSet;
	
	/// <summary>
	/// Last day on which a collectable character may spawn; CreatePowerup compares DateTime.Now
	/// against the converted value.
	/// </summary>
	public AGDate monthlyCutOff;
	public AGVersioning versioning;
	/// <summary>
	/// Static copies filled by Init, so other classes can read the version numbers, cut-off date
	/// and theme without holding this component.
	/// </summary>
	public static AGVersioning versionNumbers;
	public static DateTime monthlyCollectableCutOffDate;
	public static AGTheme.ThemeEnum theme;
	
	/// <summary>
	/// Shared by three cooldowns: the minimum seconds between art-set switches (divided by
	/// Time.timeScale), the pause after a punk run ends, and the gap before another scripted corner
	/// sequence may queue.
	/// </summary>
	const float SecondsBetweenTransitions = 20.0f;
	
	/// <summary>
	/// Turn history for CreateNextCell: after two turns the same way, the next turn is forced the
	/// other way, which keeps the track from curling back onto itself.
	/// </summary>
	bool m_PreviousTurnLeft = false;
	int m_PreviousTurnsInDirection = 0;
	
	/// <summary>
	/// Time.time when the last collectable spawned; CreatePowerup requires at least
	/// SpawnCollectableTime seconds to have passed since then.
	/// </summary>
	double lastCollectableTime = 0;
	
	[Header("Managers")]
	public GamePlayer m_GamePlayer;
	public GameCoinManager m_CoinManager;
	public ChavManager m_ChavManager;
	
	float m_TimeSinceBlimp = 10.0f;
	float m_TimeSinceLorry = 10.0f;
	/// <summary>
	/// Starts equal to the 20-second cooldown and the check uses "greater than", so the corner
	/// sequence becomes allowed after the first frame of play.
	/// </summary>
	float m_TimeSinceDickMoveTiles = 20.0f;
	/// <summary>
	/// Counts down during play; GenerateObstacleForCell places a dinosaur only when this is at or
	/// below zero, then sets it back to 25 seconds.
	/// </summary>
	float timeUntilDinosaurAvailable;
	bool changedThemeSkybox;
	
	/// <summary>
	/// Cells in track order, oldest first. New chains are appended at the end and visited cells
	/// before the player are removed, so the player's index moves within the list.
	/// </summary>
	public List<stCell> m_cells = new List<stCell>();
	
	/// <summary>
	/// Found inside the start tile by CreateCells: the camera anchor that the cutscene camera
	/// copies, and the object whose "idle", "start" and "endStart" animations Update drives.
	/// </summary>
	CameraAttachment m_CameraTrail;
	GameObject m_CutsceneTile;
	GameObject m_CutsceneTileAnimationObject;
	/// <summary>
	/// Intro progress: the first flag is set when "start" is triggered, and the second when the
	/// intro ends and the main music begins.
	/// </summary>
	bool m_HasPlayedCutscene = false;
	bool m_HasPlayedFinalCutscene = false;
	
	/// <summary>
	/// Lerp speed for accelerometer smoothing; at 60 fps, t = 0.0167 × 3 = 0.05, so each frame
	/// moves 5% toward the new reading.
	/// </summary>
	float smoothDamping = 3.0f;
	
	int m_TransitionTilesRemaining = -1;
	/// <summary>
	/// True until a collectable spawns in this game version; while true, SpawnCollectableTime
	/// returns zero.
	/// </summary>
	bool isFirstPlayVersion;
	
	/// <summary>
	/// Recording mode: skips starting coins and all coin rows, shows the character panel, hides the
	/// start tile's vehicles and keeps the intro camera still. Awake mirrors it into the static
	/// below.
	/// </summary>
	[Header("FB Video")]
	public bool isRecordingFBVideo;
	public GameObject fBVideoCharacterPanel;
	public Transform fBCharacterParent;
	public static bool IsRecordingFBVideo;
	#endregion

	
	/// <summary>
	/// Copies the recording flag to the static before Init runs; Start calls Init again, but the
	/// m_HasInitialised guard makes that second call return at once.
	/// </summary>
	void Awake()
	{
		IsRecordingFBVideo = isRecordingFBVideo;
		Init();	
	}
	
	/// <summary>
	/// Start runs after every Awake, so the recording setup can rely on Init having built the start
	/// tile and loaded saved data.
	/// </summary>
	void Start()
	{
		Init();
		
		if(isRecordingFBVideo)
		{
			SetupForVideoTest();	
		}
	}
	
	/// <summary>
	/// Fixes the camera at one point and shows, under fBCharacterParent at 1.5 times scale, the
	/// character whose enum equals the current theme's collectable character ID. It expects such a
	/// character to exist, since characterData is used without a null check.
	/// </summary>
	void SetupForVideoTest()
	{
		Vector3 cutscenePos;
		cutscenePos.x = 0.0f;
		cutscenePos.y = 0.2f;
		cutscenePos.z = 1.1f;
		CameraManager.Instance.MainCamera.transform.position = cutscenePos;
		
		fBVideoCharacterPanel.SetActive(true);
		
		AGCharacterData[] orderedCharacters = AGCharacterData.GetOrderedCharacters();
		AGCharacterData characterData = null;
		
		foreach(AGCharacterData c in orderedCharacters)
		{
			if (c.CharacterEnum == AGTheme.CurrentTheme.CollectableCharacterID)
			{
				characterData = c;
				break;
			}
		}
		
		characterData.GetGameObject().transform.SetParent(fBCharacterParent);
		characterData.GetGameObject().transform.localPosition = Vector3.zero;
		characterData.GetGameObject().transform.localScale = new Vector3(1.5f,1.5f,1.5f);
		characterData.GetGameObject().SetActive(true);
		// Hides the character's unlocked sprite so only the model shows in the panel.
		characterData.UnlockedSprite.gameObject.SetActive(false);
	}
	
	/// <summary>
	/// Lets both Awake and Start call Init while the loading, coin creation and cell building
	/// happen just once.
	/// </summary>
	bool m_HasInitialised = false;
	void Init()
	{
		if (m_HasInitialised)
		{
			return;
		}
		
		// The statics are set first so that code run later in Init, and in other components, reads
		// this month's values.
		versionNumbers = versioning;
		
		theme = monthlyArt.theme;
		
		// Throws if monthlyCutOff does not form a valid date, which would stop the rest of Init.
		monthlyCollectableCutOffDate = new DateTime(monthlyCutOff.year, monthlyCutOff.month, monthlyCutOff.day);

		lastCollectableTime = Time.time;
		// PlayerPrefs.GetInt returns 0 for a missing key, so a version never played counts as a
		// first play; CreatePowerup stores 1 once a collectable spawns.
		isFirstPlayVersion = PlayerPrefs.GetInt("PlayVersion" + GameConstants.VersionNumber) == 0;
		
		TorriRo.Debug.SetupUnityLogRouting();
		// InitAndroid carries a Conditional attribute, so this call is compiled only when
		// UNITY_ANDROID is defined.
		InitAndroid();
	
		// -1 is Unity's SleepTimeout.NeverSleep, which keeps the screen from dimming during runs.
		Screen.sleepTimeout = -1;
		
		DrawingSettings.DetectDimensions();
		
		Mission.LoadAll();
		AchievementData.LoadAchievements();
		GameData.LoadSavedData();
		
		AVHouseAdManager.Manager.GetXMLFromServer(false);
		
		// In recording mode no starting coins are created, which matches CreateCoins placing none
		// in cells.
		if(!isRecordingFBVideo)
		{
			m_CoinManager.CreateCoins(40);
		}
			
		
		// CreateCells needs the coin manager set up above, and ResetCameraPosition leaves the
		// camera alone while the new start tile's intro is active.
		CreateCells();
		ResetCameraPosition();
		
		// Restarts the theme-switch clock once Init has finished, so the first switch is timed
		// from the end of loading.
		ResetTheme();
		
		m_HasInitialised = true;
	}
	
	/// <summary>
	/// Conditional method: calls to it are compiled only when UNITY_FLASH is defined.
	/// </summary>
	[System.Diagnostics.Conditional("UNITY_FLASH")]
	void InitFlash()
	{
		Application.targetFrameRate = 60;
		QualitySettings.SetQualityLevel(1);
	}
	
	[System.Diagnostics.Conditional("UNITY_IPHONE")]
	void InitIPhone()
	{
	}
	
	/// <summary>
	/// Screens at least 800 pixels tall, on devices not flagged for throttling, run at 60 fps with
	/// quality level 1; all others get 30 fps and keep their current quality level.
	/// </summary>
	[System.Diagnostics.Conditional("UNITY_ANDROID")]
	void InitAndroid()
	{
		if(Screen.height >= 800 && !DeviceProfiles.IsCurrentDeviceRequiringFPSThrottle())
		{
			Application.targetFrameRate = 60;
			QualitySettings.SetQualityLevel(1);
		}
		else
		{
			Application.targetFrameRate = 30;	
		}
	}
	
	
	/// <summary>
	/// Per-frame driver. The intro camera updates in every state, game logic runs only while
	/// Playing, and the menu branch keeps the start tile's idle animation going.
	/// </summary>
	void Update()
	{
		// The intro camera follows the start tile's anchor whenever the cutscene flag is set, in
		// menus and in play, except while recording.
		if(GameData.IsCameraInCutscene && !isRecordingFBVideo)
			UpdateCutsceneCamera();
		
		
		// Cooldowns advance only in the Playing state, so time spent in menus never shortens them.
		if(GameData.GameState == GameState.Playing)
		{
			m_TimeSinceBlimp += Time.deltaTime;
			m_TimeSinceLorry += Time.deltaTime;
			m_TimeSinceDickMoveTiles += Time.deltaTime;
			timeUntilDinosaurAvailable -= Time.deltaTime;	
			
			if(GameData.IsCameraInCutscene)
			{	
				// Intro sequence: on the first frame in which "start" is not playing, it
				// cross-fades to "start". Later, once no animation is playing at all, the branch
				// below plays the sounds, starts the music, plays "endStart" and clears
				// IsCutscenePlaying, all just once.
				if(!m_HasPlayedCutscene)
				{					
					if(!m_CutsceneTileAnimationObject.animation.IsPlaying("start"))
					{
						// 0.3 is under the 0.5 that CreateNewCellsIfNeeded requires, so while
						// PlayerTimer holds this value only forced cell creation can run.
						GameData.PlayerTimer = 0.3f;
						m_CutsceneTileAnimationObject.animation.CrossFade("start", 0.2f);
						m_HasPlayedCutscene = true;
						m_HasPlayedFinalCutscene = false;
					}
				}
				else if(!m_CutsceneTileAnimationObject.animation.isPlaying && !m_HasPlayedFinalCutscene)
				{
					// Set first so this branch runs once even though the animation check is
					// repeated on every frame.
					m_HasPlayedFinalCutscene = true;
					AudioManager.Manager.PlaySound(AudioManager.Manager.DoorsSmashOpen);
					AudioManager.Manager.PlaySound(AudioManager.Manager.GranCackle);
					AudioManager.PlayMainMusic();
					m_CutsceneTileAnimationObject.animation.Play("endStart");
					GameData.IsCutscenePlaying = false;
				}
			}	
			
			
			// Counts down while playing; CreateNextCell allows a junction only at or below zero
			// and then sets it back to 30. The menu branch holds it at 30.
			GameData.ThemeChangeTimer -= Time.deltaTime;
			
				
				
			
			// Pausing freezes only the player and punks; daily tasks, coins, culling, cell
			// creation and car updates carry on.
			if(!GameData.IsPaused)
			{
				m_GamePlayer.OnUpdate();
				m_ChavManager.OnUpdate();
			}
			DailyTaskManager.Manager.OnUpdate();

			m_CoinManager.OnUpdate();
			
			// Culling runs before creation, so visited cells lose their coins and car managers
			// before CreateNewCellsIfNeeded recycles them.
			ApplyCellDistanceCulling();
			
			CreateNewCellsIfNeeded(false);
			
			// Only car crossroad cells have a CarManager, and culling and recycling set it back to
			// null.
			foreach(stCell cell in m_cells)
			{
				if(cell.CarManager != null)
				{
					cell.CarManager.OnUpdate();
				}
			}
			
			UpdatePunks();
		}
		else
		{
			// Held at 30 outside play, so the first junction of a run needs at least 30 seconds of
			// playing time.
			GameData.ThemeChangeTimer = 30.0f;
			
			// Menu Anim
			if(GameData.IsCameraInCutscene)
			{
				// CreateCells sets "idle" to play once, so each time it ends it is cross-faded in
				// again over one second, which keeps the menu animation running.
				if(!m_CutsceneTileAnimationObject.animation.isPlaying)
				{
					m_CutsceneTileAnimationObject.animation.CrossFade("idle", 1.0f);
				}
			}
		}
	}
	
	/// <summary>
	/// Punk-run scheduler. While the cooldown is positive it counts down. Once it is spent and no
	/// punk tiles are armed, each frame has a 20% chance (roll above 0.8) of arming 5 tiles, which
	/// CheckForChavBash then spends one per cell.
	/// </summary>
	void UpdatePunks()
	{
		if(GameData.ChavTimeUntilAvailable > 0)
		{
			GameData.ChavTimeUntilAvailable -= Time.deltaTime;
		}
		else
		{
			if(GameData.ChavTilesRemaining <= 0 && UnityEngine.Random.Range (0.0f, 1.0f) > 0.8f)
			{
				GameData.ChavTilesRemaining = 5;
			}
		}
	}
	
	/// <summary>
	/// Sets a fixed field of view and copies the anchor's position. It takes the anchor's rotation
	/// pitched 8 degrees further down, then turns it 180 degrees and tilts it by the smoothed
	/// accelerometer X. Example: smoothedXAcc 0.1 gives Rotate(1, 179.3, 0).
	/// </summary>
	void UpdateCutsceneCamera()
	{
		CameraManager.Instance.MainCamera.fieldOfView = 34.71f; //Customised	
			
		Transform camTransform = CameraManager.Instance.MainCamera.transform;
		
		camTransform.position = m_CameraTrail.transform.position;
		camTransform.rotation = Quaternion.Euler(m_CameraTrail.transform.rotation.eulerAngles + new Vector3(8.0f, 0.0f, 0.0f));
		
		// Each axis is smoothed toward the current accelerometer reading; only the X value feeds
		// the rotation below.
		smoothedYAcc = Mathf.Lerp(smoothedYAcc, Input.acceleration.y, Time.deltaTime * smoothDamping);
		smoothedXAcc = Mathf.Lerp(smoothedXAcc, Input.acceleration.x, Time.deltaTime * smoothDamping);
		smoothedZAcc = Mathf.Lerp(smoothedZAcc, Input.acceleration.z, Time.deltaTime * smoothDamping);
		
		camTransform.Rotate(smoothedXAcc * 10, 180.0f + -smoothedXAcc * 7, 0);
		
	}
	
	
	/* 
	 * 
	 * Super useful debugging code
	 * if you are having trouble attaching
	 * the debugger to wht you think is a valid
	 * line of code, then you have a potential
	 * user-reported bug because the AOT didn't
	 * detect there was a potential exception 
	 * that a user may encounter...
	 *
	*/
	void BlankFunction()
	{
		int s = UnityEngine.Random.Range (0, 10);
		s = s + 45;
	}
	
	float smoothedYAcc;
	float smoothedXAcc;
	float smoothedZAcc;
	
	/// <summary>
	/// Hides cell models more than 10 units from the player on x or z and shows them again when
	/// they come back in range. Cells are 6 apart, so along a straight the current cell and one
	/// neighbour on each side stay visible: 6 is within range but 12 is not. Visited cells other
	/// than the player's current one lose their daily letter, coins and car manager here. Their
	/// models and list entries stay until CreateNewCellsIfNeeded recycles them.
	/// </summary>
	void ApplyCellDistanceCulling()
	{
		for(int i=0; i<m_cells.Count; ++i)
		{
			stCell cell = m_cells[i];
			
			if(GameData.UsingDistanceCulling && cell.CellModelRenderer != null)
			{
				Vector3 cellPos = cell.CellModel.transform.position;
				
				// Example: a cell at z = 18 with the player at z = 6 differs by 12, which is more
				// than 10, so it is hidden.
				if(Mathf.Abs(cellPos.x - m_GamePlayer.Position.x) > 10.0f || Mathf.Abs(cellPos.z - m_GamePlayer.Position.z) > 10.0f)
				{
					if(cell.CellModel.activeSelf)
					{
						cell.CellModel.SetActive(false);
					}
				}
				else
				{
					if(!cell.CellModel.activeSelf)
					{
						cell.CellModel.SetActive(true);
					}
				}
			}
			
			// This condition stays true for a visited cell on every later frame, but the coin and
			// car steps are guarded by count and null checks, so each cell is stripped only once.
			if(cell.Visited && cell != GameData.PlayerCurrentCell)
			{
				if(cell.PowerUp != null && cell.PowerUp.type == PowerUpType.DailyTaskLetter)
				{
					DailyTaskManager.Manager.KillLetter();
				}
				
				if(cell.m_Coins.Count > 0)
				{
					
					// Each coin still on a cell the player has left counts as missed before it is
					// destroyed.
					for(int j=cell.m_Coins.Count - 1; j>=0; --j)
					{
						GameData.CoinsMissed++;
						m_CoinManager.DestroyCoin(cell.m_Coins[j], CoinDestroyReason.RECYCLING_TILE);
					}
					cell.m_Coins.Clear();
				}
				
				if(cell.CarManager != null)
				{
					cell.CarManager.OnDestroy();
					cell.CarManager = null;
				}
			}
		}
	}
	
	/// <summary>
	/// Rebuilds the whole track from the origin, with the start tile and intro, keeping the current
	/// run state.
	/// </summary>
	public void RecreateCells()
	{
		DestroyAllCells();
		CreateCells();
	}
	
	/// <summary>
	/// Rebuilds the track where the player fell. It puts a fresh Run cell at the current cell's
	/// position and facing with y set to 0, then queues three forced Run cells so the player
	/// restarts on a clear straight. DestroyAllCells calls ResetTheme, so the start cell gets
	/// ArtSets[0] even if another set was active.
	/// </summary>
	public void CreateResurrectionCells()
	{
		DestroyAllCells();
		m_ChavManager.DestroyAll();
		
		// The old current cell's position, direction and theme can still be read here even after
		// its model has gone back to the pool.
		stCell startCell = new stCell(GameData.PlayerCurrentCell.CellPosition, GameData.PlayerCurrentCell.CellDirection, enCellType.Run);
		
		startCell.ArtSet = m_CurrentArtSet;
		startCell.CellTheme = GameData.PlayerCurrentCell.CellTheme;
		
		// Correct pos
		startCell.CellPosition.y = 0;
		
		CreateCellModel(startCell);
		m_cells.Add(startCell);
		
		GameData.TileForceSpawnList.Clear();
		GameData.TileForceSpawnList.Add(enCellType.Run);
		GameData.TileForceSpawnList.Add(enCellType.Run);
		GameData.TileForceSpawnList.Add(enCellType.Run);
		// With three Run types queued, the chain of four holds three forced, empty cells and then
		// one chosen normally; forced cells get no obstacles, punks, power-ups or coins.
		CreateNewCellsIfNeeded(true);
		
		// The first cell after the new start becomes current, so that cell must exist, which the
		// forced chain above ensures.
		GameData.PlayerCurrentCell = m_cells[1];
	}
	
	/// <summary>
	/// Moves the camera, creates the player and enters the Playing state with the per-run token
	/// flags cleared.
	/// </summary>
	public void StartNewGame()
	{
		ResetCameraPosition();
		
		CreatePlayer();
		
		GameData.HasLaunched = true;
		GameData.GameState = GameState.Playing;
		GameData.hasGotMysteryBoxTokenThisRun = false;
		GameData.hasGotCollectableThisRun = false;
		
		// Debug builds set both token distances to 0 so tokens can appear at once; other builds
		// pick 1500 to 2999, since an int Range excludes its maximum.
		if(Debug.isDebugBuild)
		{
			GameData.mysteryTokenDistance = 0;
			GameData.collectableTokenDistance = 0;
		}
		else
		{	
			GameData.mysteryTokenDistance = UnityEngine.Random.Range(1500, 3000);
			GameData.collectableTokenDistance = UnityEngine.Random.Range(1500, 3000);
		}
	}
	
	/// <summary>
	/// Coins and cells are cleared and the distance reset before CreateCells, so the new run starts
	/// on a fresh track at distance 0.
	/// </summary>
	public void RunAgain()
	{
		m_CoinManager.DestroyAllCoins();
		DestroyAllCells();
		
		ResetData();
		
		CreateCells();
		StartNewGame();
	}
	
	/// <summary>
	/// Same rebuild as RunAgain but without starting play, so the menu shows the start tile with
	/// ambient street audio.
	/// </summary>
	public void EndGame()
	{
		m_CoinManager.DestroyAllCoins();
		DestroyAllCells();
		
		ResetData();
		
		CreateCells();
		
		ResetCameraPosition();
		
		AudioManager.PlayAmbientStreet();
	}
	
	void ResetData()
	{
		GameData.DistanceThisRun = 0;
	}
	
	/// <summary>
	/// While the intro is active, UpdateCutsceneCamera controls the camera, so the fixed menu pose
	/// is applied only outside it.
	/// </summary>
	void ResetCameraPosition()
	{
		if(!GameData.IsCameraInCutscene)
		{
			CameraManager.Instance.MainCamera.transform.position = new Vector3(-0.1f, 0.1f, 3.0f);
			CameraManager.Instance.MainCamera.transform.rotation = Quaternion.Euler(10.0f, 171.0f, 0.0f);
		}
	}
	
	
	/// <summary>
	/// Restarts the theme-switch clock and returns to the first art set; called on every track
	/// rebuild.
	/// </summary>
	void ResetTheme()
	{
		m_TimeOfTransitionChange = System.DateTime.Now;
		m_CurrentArtSet = monthlyArt.ArtSets[0];
	}
	
	DateTime m_TimeOfTransitionChange;
	
	/// <summary>
	/// Switches are blocked during the tutorial and while forced cells are still queued, so a
	/// transition tile never lands in the middle of a tutorial, resurrection or corner sequence.
	/// </summary>
	bool ShouldSwitchTheme()
	{
		if(GameData.IsInTutorial)
		{
			return false;
		}
		
		if(GameData.TileForceSpawnList.Count > 0)
		{
			return false;
		}
		
		// Wall-clock seconds divided by time scale: at timeScale 0.5 the wait becomes 40 seconds,
		// and at 2 it becomes 10.
		return monthlyArt.ArtSets.Length > 1 && ((System.DateTime.Now - m_TimeOfTransitionChange).TotalSeconds >= (SecondsBetweenTransitions / Time.timeScale));
	}
	
	/// <summary>
	/// Picks a different art set for cells from now on and queues a TransitionStart tile, which
	/// CreateNextCell takes as its next forced cell.
	/// </summary>
	void SwitchTheme()
	{
		if(monthlyArt.ArtSets.Length > 1)
		{
			AGArtSet oldSet = m_CurrentArtSet;
			// Draws again until the choice differs from the old set; the Length check above
			// ensures there is another entry to pick.
			while(m_CurrentArtSet == oldSet)
			{
				m_CurrentArtSet = AVUtility.RandomFromArray<AGArtSet>(monthlyArt.ArtSets);
			}
			
			m_TimeOfTransitionChange = System.DateTime.Now;
			
			GameData.TileForceSpawnList.Add(enCellType.TransitionStart);
		}
	}
	
	/// <summary>
	/// Extends the track when the player is at or past the middle of the list and PlayerTimer is
	/// above 0.5, or whenever forced. Example: with 8 cells, index 4 passes because 4 &gt;= 8/2.
	/// New cells get their content and then their model. Unless forced, visited cells at or before
	/// the player's index are then recycled and removed.
	/// </summary>
	void CreateNewCellsIfNeeded(bool ForceCreate)
	{
		// IndexOf returns -1 when the current cell is not in the list, and -1 never reaches
		// Count/2, so then only a forced call builds cells.
		if((m_cells.IndexOf(GameData.PlayerCurrentCell) >= m_cells.Count/2 && GameData.PlayerTimer > 0.5f) || ForceCreate)
		{
			int index = m_cells.Count;
			
			CreateNextCell(m_cells[index-1], 0);
		
			// Generate objects for new cells
			for(int i=index; i<m_cells.Count; ++i)
			{
				stCell cell = m_cells[i];
				
				// Forced cells keep their queued type exactly, so they skip the punk, obstacle,
				// power-up and coin steps and only get a model.
				if (!cell.ForcedCellType)
				{
					CheckForChavBash(cell);
					
					if (cell.CellType != enCellType.ChavBash)
					{
						// On a forced build, new cells at indices 1 and 2 get no obstacle, so a
						// fresh or resurrected track opens with clear ground; CreatePowerup also
						// skips indices up to 2.
						if(!ForceCreate || i > 2)
						{
							GenerateObstacleForCell(cell);
						}
						CreatePowerup(cell);	
						CreateCoins(cell);
					}
				}
				
				// The model comes last because the type set by CheckForChavBash and
				// GenerateObstacleForCell chooses the prefab.
				CreateCellModel(cell);
			}
			
			// Forced builds happen on fresh tracks, where there are no visited cells to recycle.
			if(!ForceCreate)
			{
				// Destroy visited cells
				for(int i=m_cells.IndexOf(GameData.PlayerCurrentCell); i>=0; --i)
				{
					// The scan runs from the player's index down to 0, so RemoveAt only shifts
					// entries that have already been checked.
					if(m_cells[i].Visited && GameData.PlayerCurrentCell != m_cells[i])
					{
						// Recycle objects that are added upon creation
						for(int j=m_cells[i].m_deco.Count-1; j>=0; --j)
						{
							PoolingManager.Recycle(m_cells[i].m_deco[j]);
						}
						
						m_cells[i].m_deco.Clear();
						// ApplyCellDistanceCulling, which runs just before this in Update, has
						// already destroyed these coins, so only the list is cleared.
						m_cells[i].m_Coins.Clear();
						
						for(int j=0, count=m_cells[i].m_Powerups.Count;j<count;++j)
						{
							PoolingManager.Recycle(m_cells[i].m_Powerups[j].mesh);
						}
						
						m_cells[i].m_Powerups.Clear();
						
						PoolingManager.Recycle(m_cells[i].CellModel);
	
						if(m_cells[i].CarManager != null)
						{
							m_cells[i].CarManager.OnDestroy();
							m_cells[i].CarManager = null;
						}
						
						if(m_cells[i].m_Cables.Count > 0)
						{
							for(int j=m_cells[i].m_Cables.Count-1; j>=0; --j)
							{
								PoolingManager.Recycle(m_cells[i].m_Cables[j].gameObject);
							}
						}
						
						m_cells.RemoveAt(i);		
					}
				}
			}
		}
	}
	
	/// <summary>
	/// Turns a cell into a punk tile only when the art set uses obstacle tiles, the cooldown is
	/// spent, and the cell from GetNeighbour is a punk or plain run tile and not a corner. A punk
	/// run must also be armed. Each punk tile uses up one armed tile, and using the last one starts
	/// the 20-second cooldown. Example: 5 armed tiles give up to 5 punk cells in a row.
	/// </summary>
	void CheckForChavBash(stCell cell)
	{
		if(cell.ArtSet.UseObstacleTiles)
		{
		if(GameData.ChavTimeUntilAvailable <= 0 && (cell.GetNeighbour().CellType == enCellType.ChavBash || cell.GetNeighbour().CellType == enCellType.Run))
		{
			// Make sure not near a corner
			if(!cell.GetNeighbour().IsCorner())
			{ 
				// Punk bash
				if(GameData.ChavTilesRemaining > 0)
				{
					cell.CellType = enCellType.ChavBash;
					GameData.ChavTilesRemaining--;
					SpawnChavs(cell);
					
					if(GameData.ChavTilesRemaining <= 0)
					{
						GameData.ChavTimeUntilAvailable = SecondsBetweenTransitions;
					}
				}
			}
		}
		}
	}
	
	/// <summary>
	/// Places 1 to 4 punks, since an int Range excludes its maximum.
	/// </summary>
	void SpawnChavs(stCell cell)
	{
		SpawnChavs(cell, UnityEngine.Random.Range(1, 5));
	}
	
	/// <summary>
	/// Each punk gets its loop index, 0 up to num - 1, when added to the cell.
	/// </summary>
	void SpawnChavs(stCell cell, int num)
	{
		for(int i=0; i<num; ++i)
		{				
			m_ChavManager.AddChav(cell, i);
		}
	}
	
	
	//|| Returns Screen Rect
	public static Rect screenRect(float tx, float ty, float tw, float th)
	{
		// Turns screen fractions into pixels: (0.5, 0.25, 0.5, 0.5) on a 1920×1080 screen gives
		// Rect(960, 270, 960, 540).
		float x = tx * Screen.width;
		float y = ty * Screen.height;
		float widthInPx = tw * Screen.width;
		float heightInPx = th * Screen.height;
		return new Rect(x, y, widthInPx, heightInPx);
	}
	
	void CreatePlayer()
	{
		m_GamePlayer.CreatePlayer();
	}
	
	/// <summary>
	/// Tears down every cell from the end of the list. It sends decorations, power-up meshes and
	/// the model back to the pool, ends car managers and clears the daily letter. It then resets
	/// the theme so the next track starts on ArtSets[0].
	/// </summary>
	void DestroyAllCells()
	{
		for(int i=m_cells.Count - 1; i>=0; --i)
		{
			// Recycle objects that are added upon creation
			if(m_cells[i].m_deco.Count > 0)
			{
				for(int j=m_cells[i].m_deco.Count - 1; j >= 0; --j)
				{
					PoolingManager.Recycle(m_cells[i].m_deco[j]);
				}
				m_cells[i].m_deco.Clear();
			}
			
			// Coins are destroyed through the manager as a whole rather than per cell.
			m_CoinManager.DestroyAllCoins();
			
			if(m_cells[i].m_Powerups.Count > 0)
			{
				for(int j=m_cells[i].m_Powerups.Count-1;j>=0;--j)
				{
					PoolingManager.Recycle(m_cells[i].m_Powerups[j].mesh);
				}
			}
			
			PoolingManager.Recycle(m_cells[i].CellModel);

			if(m_cells[i].CarManager != null)
			{
				m_cells[i].CarManager.OnDestroy();
				m_cells[i].CarManager = null;
			}
			DailyTaskManager.Manager.KillLetter();
			m_cells.RemoveAt(i);
		}
		
		m_cells.Clear();
		
		// A new list instance: any outside holder of the old public list keeps the old, now empty
		// object.
		m_cells = new List<stCell>();
		
		ResetTheme();
	}
	
	/// <summary>
	/// Sets the coin skin and theme, then creates a start cell at the origin facing north. That
	/// cell's model is the month's start tile, which also provides the intro camera anchor and
	/// animation. It then queues tutorial cells if needed and builds the first chain with
	/// ForceCreate.
	/// </summary>
	void CreateCells()
	{
		// Set Skin
		m_CoinManager.SetActiveSkinPack();
		
		ResetTheme();
		
		// A fresh track starts on the current pack theme with a 30-second junction timer.
		GameData.CurrentTheme = enCellTheme.CurrentPack;
		GameData.ThemeChangeTimer = 30.0f;
		
		// Start Cell
		stCell startCell = new stCell(Vector3.zero, enCellDir.North, enCellType.Run);
		
		// Correct pos
		startCell.CellPosition.y = 0;
		m_cells.Add(startCell);
		
		// The start tile is instantiated rather than pooled, but it is later recycled through
		// PoolingManager like any other cell model.
		m_CutsceneTile = (GameObject)Instantiate(monthlyArt.StartTile, startCell.CellPosition, Quaternion.identity);
		// The start tile must contain a CutsceneAnimationObject, because .gameObject is read from
		// the lookup without a check. Without a CameraAttachment the intro flags are left as they
		// were.
		m_CameraTrail = m_CutsceneTile.GetComponentInChildren<CameraAttachment>();
		m_CutsceneTileAnimationObject = m_CutsceneTile.GetComponentInChildren<CutsceneAnimationObject>().gameObject;
		if(m_CameraTrail != null)
		{
			
			if(m_CutsceneTileAnimationObject == null)
			{
				TorriRo.Debug.Trace("csGranRun", "Animation Object NULL!!", LogType.Error);
			}
			
			
			if(!isRecordingFBVideo)
			{
				// Set to play once so it stops by itself; Update then replays it in menus and, in
				// play, detects the stop to trigger "start".
				m_CutsceneTileAnimationObject.animation["idle"].wrapMode = WrapMode.Once;
				m_CutsceneTileAnimationObject.animation.Play("idle");
			}
			else
			{
				// In recording mode the vehicles that start on the tile are hidden and the idle
				// animation is not started.
				CutsceneAnimationObject cutsceneAnimationObject = m_CutsceneTile.GetComponentInChildren<CutsceneAnimationObject>();
				foreach(GameObject g in cutsceneAnimationObject.startingVehicles)
				{
					g.SetActive(false);
				}
			}
		 
			m_HasPlayedCutscene = false;
			
			GameData.IsCameraInCutscene = true;
			GameData.IsCutscenePlaying = true;
		}
		
		// Tutorial
		if (PlayerPrefs.GetInt("FinishedTutorial", 0) == 0)
		{
			// While FinishedTutorial is 0 or unset, the queue is replaced with the tutorial
			// sequence; IsInTutorial also blocks theme switches.
			GameData.IsInTutorial = true;
			GameData.TileForceSpawnList.Clear();
			for (int i=0;i<GameConstants.TutorialCells.Length;i++)
			{
				GameData.TileForceSpawnList.Add(GameConstants.TutorialCells[i]);
			}
		}
		
		// The skybox switches to this month's material whenever the track is rebuilt.
		RenderSettings.skybox = monthlyArt.SkyboxMaterial;
		
		m_CutsceneTile.transform.parent = transform;
		// Storing the start tile as the cell's model lets culling and recycling handle it like any
		// other cell.
		startCell.CellModel = m_CutsceneTile;
		// Forced build: it does not depend on the player's position, keeps cells 1 and 2 clear and
		// recycles nothing.
		CreateNewCellsIfNeeded(true);
	}
	
	/// <summary>
	/// Gives a plain, non-forced straight cell at most one obstacle from a single roll, tried from
	/// the rarest band down. A cell needs both neighbours on its axis, so corners and the last cell
	/// of a chain get nothing. If a band's other conditions fail, lower bands can still take the
	/// same roll. Example at distance 2000 with obstacle tiles and the dinosaur ready: 0.85 gives a
	/// dinosaur, 0.75 a ledge, 0.68 a duck jump, 0.55 a duck obstacle, 0.4 a gap if the theme
	/// allows it, 0.2 a jump obstacle, and 0.05 nothing.
	/// </summary>
	void GenerateObstacleForCell(stCell cell)
	{
		// Not plain
		if (cell.CellType != enCellType.Run)
			return;
		
		// NOT FORCED
		if (cell.ForcedCellType)
			return;
		
		// if straight, check neighbours
		if (cell.CellDirection == enCellDir.North || cell.CellDirection == enCellDir.South)
		{
			// Neighbours on the far side are linked only once the next cell exists, so a cell at
			// the end of its chain fails this check.
			if (cell.NeighbourN == null || cell.NeighbourS == null)
				return;
		}
		else if (cell.CellDirection == enCellDir.East || cell.CellDirection == enCellDir.West)
		{
			if (cell.NeighbourE == null || cell.NeighbourW == null)
				return;
		}
		
		// One roll is shared by all bands below, so raising a threshold takes cases from the band
		// under it.
		float rand = UnityEngine.Random.Range(0.0f, 1.0f);
		
		// Dick Moves/////////////////////////////////////////////////////////////////////////////////////////////////////
		if(cell.ArtSet.UseObstacleTiles &&  rand > 0.99f && GameData.DistanceThisRun > 6000 && m_TimeSinceDickMoveTiles > SecondsBetweenTransitions)
		{
			// A 1% chance after 6000 distance queues 13 forced cells: two runs, left, run, right,
			// run, then left, right, left, right, a jump obstacle and two runs. The cell itself
			// stays plain.
			GameData.TileForceSpawnList.Add(enCellType.Run);
			GameData.TileForceSpawnList.Add(enCellType.Run);
			GameData.TileForceSpawnList.Add(enCellType.CornerLeft);
			GameData.TileForceSpawnList.Add(enCellType.Run);
			GameData.TileForceSpawnList.Add(enCellType.CornerRight);
			GameData.TileForceSpawnList.Add(enCellType.Run);
			GameData.TileForceSpawnList.Add(enCellType.CornerLeft);
			GameData.TileForceSpawnList.Add(enCellType.CornerRight);
			GameData.TileForceSpawnList.Add(enCellType.CornerLeft);
			GameData.TileForceSpawnList.Add(enCellType.CornerRight);
			GameData.TileForceSpawnList.Add(enCellType.JumpObstacle);
			GameData.TileForceSpawnList.Add(enCellType.Run);
			GameData.TileForceSpawnList.Add(enCellType.Run);
			
			m_TimeSinceDickMoveTiles = 0.0f;
	
			return;
		}
		//////////////////////////////////////////////////////////////////////////////////////////////////////////////////
		// Dinosaur
		if (rand > 0.80f && GameData.DistanceThisRun >= 1250 && timeUntilDinosaurAvailable <= 0)
		{
			// The dinosaur band then waits 25 seconds of play before it can be chosen again.
			timeUntilDinosaurAvailable = 25.0f;
			cell.CellType = enCellType.NonJump;
			return;
		}
		
		// Narrow obstacles
		if(cell.ArtSet.UseObstacleTiles && rand > 0.70f && GameData.DistanceThisRun >= 1000)
		{
			// Ledge band: needs obstacle tiles and at least 1000 distance.
			CreateNarrowObstacle(cell);
			return;
		}
		
		// Duck Jump
		if (cell.ArtSet.Crossroad != null && rand > 0.65f && GameData.DistanceThisRun >= 750)
		{
			// Duck-jump band: needs a crossroad prefab in the cell's art set and at least 750
			// distance.
			CreateDuckJumpObstacle(cell);
			return;
		}
		
		// Cars / shit / fish / spiders
		if (rand > 0.50f && GameData.DistanceThisRun >= 250)
		{
			// Duck-obstacle band from 250 distance; CreateDuckObstacle may still leave the cell
			// plain, and the return still skips the lower bands.
			CreateDuckObstacle(cell);
			return;
		}
	
		if(rand > 0.35f && AGTheme.CurrentTheme.ShouldUseMidHole)
		{
			// Gap band: any roll above 0.35 when the current theme uses mid holes.
			CreateBrokenObstacle(cell);
			return;
		}
		
		if (rand > 0.10f)
		{
			// Jump-obstacle band for rolls above 0.10, with no distance requirement.
			CreateJumpObstacle(cell);
			return;
		}
	}
	
	void CreateBrokenObstacle(stCell cell)
	{
		TorriRo.Debug.Trace("csGranRun","CreateBrokenObstacle");
		cell.CellType = enCellType.JumpGap;
	}
	
	void CreateNarrowObstacle(stCell cell)
	{
		// Even chance of either ledge side.
		cell.CellType = (UnityEngine.Random.Range(0.0f, 1.0f) >= 0.5f) ? enCellType.LedgeLeft : enCellType.LedgeRight;
	}
	
	void CreateJumpObstacle(stCell cell)
	{
		cell.CellType = enCellType.JumpObstacle;
		// Drops the cell to ground height for the jump obstacle.
		cell.CellPosition.y = 0;
	}
	
	void CreateDuckObstacle(stCell cell)
	{
		// No duck obstacle while boosting, super-boosting, sprinting or invincible; the cell then
		// stays a plain run.
		if (!GameData.IsBoosting && !GameData.IsInvincible && !GameData.IsSprinting && !GameData.IsSuperBoosting)
		{
			cell.CellType = enCellType.DuckObstacle;
		}
	}
	
	void CreateDuckJumpObstacle(stCell cell)
	{
		cell.CellType = enCellType.DuckJump;
	}
	
	/// <summary>
	/// Seconds of play required between collectables, rising with the number already found;
	/// example: 30 found falls in the under-50 band and returns 160.
	/// </summary>
	int SpawnCollectableTime()
	{
		int collectablesFound = MenuCollectables.GetCollectablesFound();
		
		// The first run of a new version has no wait, so a collectable can come right away. The
		// flag is cleared and saved when that collectable spawns, so this happens only once.
		if (isFirstPlayVersion)
		{
			return 0;
		}
		
		// Bands: under 10 gives 60, 10 to 24 gives 130, 25 to 49 gives 160, 50 to 74 gives 190, 75
		// to 99 gives 220, and 100 or more gives 0.
		if (collectablesFound < 10)
		{
			return 60;
		}
		else if (collectablesFound < 25)
		{
			return 130;
		}
		else if(collectablesFound < 50)
		{
			return 160;
		}
		else if(collectablesFound < 75)
		{
			return 190;
		}
		else if(collectablesFound < 100)
		{
			return 220;
		}
		else
		{
			return 0;
		}
	}
	
	/// <summary>
	/// Places at most one pickup on a cell. It skips cells while boosting, duck-obstacle and
	/// dinosaur cells, corners and the first three list entries. Priority runs daily letter, then
	/// collectable character, then mystery token, then one regular power-up chosen by a second
	/// roll.
	/// </summary>
	void CreatePowerup(stCell cell)
	{
		// Superboost hack
		if(GameData.IsBoosting || GameData.IsSuperBoosting)
		{
			return;
		}
		
		// Skipped because CreateCoinsDualLane also keeps coins low on these cell types and a
		// pickup would sit in the obstacle.
		if (cell.CellType == enCellType.DuckObstacle || cell.CellType == enCellType.NonJump)
			return;
			
		// Base chance 15% plus PowerupChanceIncrease: with an increase of 0.05 the roll must beat
		// 0.8, giving 20%.
		if (UnityEngine.Random.Range(0.0f, 1.0f) > (1.0f - (0.15f + PlayerData.PowerupChanceIncrease)) && m_cells.IndexOf(cell) > 2 && !cell.IsCorner())
		{
			float xOff = 0.0f;
			float zOff = 0.0f;
			
			// On a ledge cell the pickup moves 0.27 sideways, on the runner's left for LedgeLeft
			// and right for LedgeRight, whatever the cell's facing.
			if (cell.CellType == enCellType.LedgeLeft || cell.CellType == enCellType.LedgeRight)
			{
				switch (cell.CellDirection)
				{
				case enCellDir.North:
					xOff = (cell.CellType == enCellType.LedgeLeft) ? -0.27f : 0.27f;
					break;
				case enCellDir.East:
					zOff = (cell.CellType == enCellType.LedgeLeft) ? 0.27f : -0.27f;
					break;
				case enCellDir.South:
					xOff = (cell.CellType == enCellType.LedgeLeft) ? 0.27f : -0.27f;
					break;
				case enCellDir.West:
					zOff = (cell.CellType == enCellType.LedgeLeft) ? -0.27f : 0.27f;
					break;
				}
			}
			
			// The pickup floats 0.3 above the cell centre.
			Vector3 powerupPos = cell.CellPosition + new Vector3(xOff, 0.3f, zOff);
			
			// While daily letters are spawning, a letter takes the pickup slot and nothing else is
			// placed.
			if (DailyTaskManager.SpawningLetters)
			{
				if (DailyTaskManager.Manager != null)
				{
					DailyTaskManager.Manager.SpawnLetter(cell, powerupPos);
				}
			}
			else
			{
				// Spawn collectable thing
				if(!GameData.IsInTutorial)
				{
					// The collectable roll must exceed this value: normally 0.05, so it passes 95%
					// of the time, and 0.1 during the gacha-token event, so 90%.
					float chance = 0.05f;
					if(AGDailyEvents.Instance.IsEventActive() && AGDailyEvents.Instance.CurrentEvent.Type == AGEventType.IncreaseGachaTokenChance)
						chance *= 2.0f;
					
					// If this whole condition holds but the cut-off date has passed, nothing
					// spawns in this block and the regular power-up roll below runs. If the
					// condition fails, the mystery token is tried next.
					if(MenuCollectables.isCollectablesActive && 
						Time.time - lastCollectableTime >= SpawnCollectableTime() && !MenuCollectables.HasUnlocked() && 
						UnityEngine.Random.Range(0.0f, 1.0f) > chance)
					{	
						if(System.DateTime.Now <= monthlyCollectableCutOffDate)
						{
							// Saving the flag ends the zero-wait first collectable for this
							// version, also for later sessions.
							PlayerPrefs.SetInt("PlayVersion" + GameConstants.VersionNumber, 1);
							isFirstPlayVersion = false;
							lastCollectableTime = Time.time;
							// The collectable token distance moves on by 1500 to 1999.
							GameData.collectableTokenDistance += UnityEngine.Random.Range(1500, 2000);
							
							// Calc rotation
							float rot = 0.0f;
							// Turns the collectable to face along the cell's direction.
							switch(cell.CellDirection)
							{
							case enCellDir.North:
								break;
							case enCellDir.South:
								rot = 180.0f;
								break;
							case enCellDir.East:
								rot = 90.0f;
								break;
							case enCellDir.West:
								rot = 270.0f;
								break;
							}
							
							GameObject collectableCoin = Instantiate(monthlyArt.PickupPrefabs.CollectablesCharacterPrefab, powerupPos,  Quaternion.Euler(0.0f, rot, 0.0f)) as GameObject;
							// The list entry and cell.PowerUp are separate PowerUpObject instances
							// that share one mesh; recycling goes through the list.
							cell.m_Powerups.Add(new PowerUpObject(collectableCoin, PowerUpType.CollectablesCharacter));
							cell.PowerUp = new PowerUpObject(collectableCoin, PowerUpType.CollectablesCharacter);
							return;
						}
					}
					else // Spawn Mystery Box
					if(GameData.hasGotMysteryBoxTokenThisRun == false && GameData.DistanceThisRun >= GameData.mysteryTokenDistance)
					{
						// Mystery token once the run distance reaches the threshold and none has
						// been collected this run. The next threshold moves 1500 to 2000 further,
						// or 1200 to 1600 during the event.
						float chancemod = 1.0f;
						if(AGDailyEvents.Instance.IsEventActive() && AGDailyEvents.Instance.CurrentEvent.Type == AGEventType.IncreaseGachaTokenChance)
							chancemod = 0.8f;
						
						GameData.mysteryTokenDistance += (int)(UnityEngine.Random.Range(1500.0f, 2000.0f) * chancemod);
						
						GameObject mysteryTokenObject = Instantiate(monthlyArt.PickupPrefabs.MysteryBoxTokenPrefab, powerupPos,  Quaternion.identity) as GameObject;
						cell.m_Powerups.Add(new PowerUpObject(mysteryTokenObject, PowerUpType.MysteryBoxToken));
						cell.PowerUp = new PowerUpObject(mysteryTokenObject, PowerUpType.MysteryBoxToken);
						return;
					}
				}
				
				// Regular power-up roll with bands checked from the top. Without the Dino skin:
				// above 0.8 a sand timer, above 0.6 minus SprintChanceIncrease a sprint, above 0.4
				// invincibility, above 0.2 a magnet, above 0 a coin multiplier. With the Dino skin
				// the cut-offs are 0.9, 0.8, 0.75 and 0.5.
				float randPowerup = UnityEngine.Random.Range(0.0f, 1.0f);
				
				// A roll in this top band spawns nothing if the player owns no time-slow, because
				// the bands below sit in the else chain.
				if (randPowerup > (PlayerData.SkinSelected == AGCharacterData.Dino.ID ? 0.9f : 0.8f))
				{
					if (PlayerData.TimeSlow > 0)
					{
						GameObject sandTimerObject = Instantiate(monthlyArt.PickupPrefabs.SandTimerPrefab, powerupPos,  Quaternion.identity) as GameObject;
						cell.m_Powerups.Add(new PowerUpObject(sandTimerObject, PowerUpType.SlowTime));
						cell.PowerUp = new PowerUpObject(sandTimerObject, PowerUpType.SlowTime);
					}
				}
				else if (randPowerup > (PlayerData.SkinSelected == AGCharacterData.Dino.ID ? 0.8f : 0.6f) - PlayerData.SprintChanceIncrease && PlayerData.Sprint > 0 && !GameData.IsSprinting && !GameData.IsInvincible)
				{
					GameObject SprintObject = Instantiate(monthlyArt.PickupPrefabs.SprintPrefab, powerupPos,  Quaternion.identity) as GameObject;
					cell.m_Powerups.Add(new PowerUpObject(SprintObject, PowerUpType.Sprint));
					cell.PowerUp = new PowerUpObject(SprintObject, PowerUpType.Sprint);
				}
				else if (randPowerup > (PlayerData.SkinSelected == AGCharacterData.Dino.ID ? 0.75f : 0.4f) && PlayerData.Invincibility > 0 && !GameData.IsSprinting && !GameData.IsInvincible)
				{
					GameObject invincibilityObject = Instantiate(monthlyArt.PickupPrefabs.InvincibilityPrefab, powerupPos,  Quaternion.identity) as GameObject;
					cell.m_Powerups.Add(new PowerUpObject(invincibilityObject, PowerUpType.Invincibility));
					cell.PowerUp = new PowerUpObject(invincibilityObject, PowerUpType.Invincibility);
				}
				else if (randPowerup > (PlayerData.SkinSelected == AGCharacterData.Dino.ID ? 0.5f : 0.2f) && PlayerData.Magnet > 0)
				{
					GameObject magnetObject = Instantiate(monthlyArt.PickupPrefabs.MagnetPrefab, powerupPos,  Quaternion.identity) as GameObject;
					cell.m_Powerups.Add(new PowerUpObject(magnetObject, PowerUpType.Magnet));
					cell.PowerUp = new PowerUpObject(magnetObject, PowerUpType.Magnet);
				}
				else if(randPowerup > 0 && PlayerData.CoinMultiplier > 0)
				{
					GameObject multiplierObject = Instantiate(monthlyArt.PickupPrefabs.CoinMultiplierPrefab, powerupPos, Quaternion.identity) as GameObject;
					cell.m_Powerups.Add(new PowerUpObject(multiplierObject, PowerUpType.CoinMultiplier));
					cell.PowerUp = new PowerUpObject(multiplierObject, PowerUpType.CoinMultiplier);
				}
			}
		}
	}
	
	/// <summary>
	/// Coins for a non-corner cell, skipped in recording mode. 75% of cells get coins, as a single
	/// row until 300 coins have spawned this run. From 300, rows may run diagonally, and from 500
	/// some cells get two lanes. Forced ledge cells reach here from CreateNextCell, since
	/// CreateNewCellsIfNeeded skips forced cells.
	/// </summary>
	void CreateCoins(stCell cell)
	{
		if (cell.IsCorner() || 
			isRecordingFBVideo)
		{
			return;
		}
		
		if (UnityEngine.Random.Range(0.0f, 1.0f) > 0.25f)
		{
			if(GameCoinManager.CoinsSpawnedThisRun >= 300)
			{
				// From 500 coins, a 35% chance of two lanes, except on ledges where one side is
				// missing.
				if(GameCoinManager.CoinsSpawnedThisRun >= 500 && UnityEngine.Random.Range(0.0f, 1.0f) <= 0.35f &&
					cell.CellType != enCellType.LedgeLeft && cell.CellType != enCellType.LedgeRight)
				{
					CreateCoinsDualLane(cell);
				}
				else
				if(UnityEngine.Random.Range(0.0f, 1.0f) <= 0.8f && cell.CellType != enCellType.JumpGap && cell.CellType != enCellType.JumpObstacle && 
					cell.CellType != enCellType.DuckJump && cell.CellType != enCellType.LedgeLeft && cell.CellType != enCellType.LedgeRight)
				{
					// Diagonal rows stay low across the cell, so they are avoided on gaps, jump
					// obstacles, duck jumps and ledges; those get a normal row.
					CreateCoinsDiagonal(cell);
				}	
				else
				{
					CreateCoinsNormal(cell);
				}
			}
			else
			{
				CreateCoinsNormal(cell);
			}
		}
	}
	
	/// <summary>
	/// One row of 10 coins in a single lane. Ledge cells pick the lane from their facing, and cells
	/// the player must jump over get an arced row.
	/// </summary>
	void CreateCoinsNormal(stCell cell)
	{
		// The int Range excludes its maximum, so this gives lane -1, 0 or 1. The ledge rules
		// below override it.
		float lane = UnityEngine.Random.Range(-1,2);
		// LedgeLeft uses lane -1 when facing north or west and lane 1 otherwise; LedgeRight does
		// the reverse.
		if(cell.CellType == enCellType.LedgeLeft)
		{
			if(cell.CellDirection == enCellDir.North || cell.CellDirection == enCellDir.West)
			{
				lane = -1;
			}
			else
			{
				lane = 1;
			}
		}
		
		if(cell.CellType == enCellType.LedgeRight)
		{
			if(cell.CellDirection == enCellDir.North || cell.CellDirection == enCellDir.West)
			{
				lane = 1;
			}
			else
			{
				lane = -1;
			}
		}
		
		// Gaps and jump obstacles always arc, duck jumps arc half the time, and other cells stay
		// flat.
		bool jump = false;
		
		if (cell.CellType == enCellType.JumpGap || cell.CellType == enCellType.JumpObstacle)
		{
			jump = true;
		}
		else if (cell.CellType == enCellType.DuckJump)
		{
			jump = UnityEngine.Random.Range(0.0f, 1.0f) >= 0.5f;
		}
		else
		{
			jump = false;
		}
		
		// Equal start and end lanes give a straight row.
		CreateCoinsInLane(cell, lane, lane, 10, jump);
	}
	
	/// <summary>
	/// Ten flat coins crossing from one outer lane to the other, with the direction chosen 50/50.
	/// </summary>
	void CreateCoinsDiagonal(stCell cell)
	{	
		if(UnityEngine.Random.Range(0.0f, 1.0f) > 0.5f)
		{
			CreateCoinsInLane(cell, 1.0f, -1.0f, 10, false);
		}
		else
		{
			CreateCoinsInLane(cell, -1.0f, 1.0f, 10, false);
		}
	}
	
	void CreateCoinsDualLane(stCell cell)
	{	
		// Both draws are -1, 0 or 1. If they match, eLane is pushed to 1 or -1, so the two
		// rows always use different lanes.
		float sLane = UnityEngine.Random.Range(-1,2);
		
		float eLane = UnityEngine.Random.Range(-1,2);
		
		if(sLane == eLane)
		{
			if(eLane == -1)
			{
				eLane = 1;
			}
			else if(eLane == 0)
			{
				eLane = 1;
			}
			else
			{
				eLane = -1;
			}
		}
		
		// Each row arcs 50/50, but gaps and jump obstacles force both rows to arc and duck
		// obstacles and dinosaur cells force both flat.
		bool jump1 = UnityEngine.Random.Range(0.0f, 1.0f) >= 0.5f;
		bool jump2 = UnityEngine.Random.Range(0.0f, 1.0f) >= 0.5f;
		
		if (cell.CellType == enCellType.JumpGap || cell.CellType == enCellType.JumpObstacle)
		{
			jump1 = jump2 = true;
		}
		else if(cell.CellType == enCellType.DuckObstacle || cell.CellType == enCellType.NonJump)
		{
			jump1 = jump2 = false;
		}
		
		CreateCoinsInLane(cell, sLane, sLane, 10, jump1);
		CreateCoinsInLane(cell, eLane, eLane, 10, jump2);
	}
	
	/// <summary>
	/// Spreads coins over the middle of the cell along its direction and slides them sideways from
	/// startLane to endLane. The count drops to 9 past 6000 distance and to 8 past 8500.
	/// </summary>
	void CreateCoinsInLane(stCell cell, float startLane, float endLane, float coinsToSpawn, bool jump)
	{
		if (GameData.DistanceThisRun > 6000)
			--coinsToSpawn;
		
		if (GameData.DistanceThisRun > 8500)
			--coinsToSpawn;
		
		// Different for different cell types //
		float startPos = 0.3f;
		float endPos = 0.7f;
		
		// Example with 10 coins: each step adds 0.04 to k, from 0.3 until k reaches 0.7.
		float posIncrement = (endPos - startPos) / coinsToSpawn;
		float scaleValue = 1.0f / coinsToSpawn;
		
		int counter = 0;
		// The loop tests a float that is summed step by step, so the number of coins comes from k
		// reaching endPos rather than from coinsToSpawn itself.
		for (float k = startPos; k < endPos; k+= posIncrement)
		{
			Vector3 pos = cell.CellPosition;
			pos.y = 0.05f;
			
			// Maps k from 0.3–0.7 to -1.2–1.2 units from the cell centre; k = 0.3 gives -1.2 and k
			// = 0.66 gives 0.96.
			float off = (k * 6.0f) - 3.0f;
			switch (cell.CellDirection)
			{
			case enCellDir.North:
				pos.z += off;
				break;
			case enCellDir.South:
				pos.z -= off;
				break;
			case enCellDir.East:
				pos.x += off;
				break;
			case enCellDir.West:
				pos.x -= off;
				break;
			}
			
			if (jump)
			{
				// The arc's far end grows with run speed: at PlayerRunSpeed 1 the max is 1.4, and
				// k = 0.66 gives sin((0.36 / 1.1) × 3) × 0.3 ≈ 0.25 extra height.
				pos.y += JumpGapCoinHeightFormula(k, startPos, endPos * (GameData.PlayerRunSpeed * 2.0f));
			}
			
			// Keeps every coin at least 0.05 above the ground even when the arc formula goes
			// negative.
			if (pos.y < 0.05f)
			{
				pos.y = 0.05f;
			}
			
			Vector3 offset = Vector3.zero;
			
			// Lanes are 0.24 apart across the run direction. Example for a diagonal from 1 to -1
			// with 10 coins: coin 0 sits at 0.24, coin 5 at 0 and coin 9 at about -0.19.
			if (cell.CellDirection == enCellDir.North || cell.CellDirection == enCellDir.South)
			{
				offset.x = Mathf.Lerp(startLane, endLane, scaleValue * counter) * 0.24f;
			}
			if (cell.CellDirection == enCellDir.East || cell.CellDirection == enCellDir.West)
			{
				offset.z = Mathf.Lerp(startLane, endLane, scaleValue * counter) * 0.24f;
			}
			
			// SpawnCoin can return null, and only coins it returns are tracked on the cell.
			Coin newCoin = m_CoinManager.SpawnCoin(pos + offset);
			if (newCoin != null)
			{
				cell.m_Coins.Add(newCoin);
				newCoin.CurrentCell = cell;
			}
			
			++counter;
		}
	}
	
	/// <summary>
	/// Sine over 0 to 3 radians scaled by 0.3: peaks at 0.3 near the middle (π/2) and ends at about
	/// 0.04 when k reaches max.
	/// </summary>
	float JumpGapCoinHeightFormula(float k, float min, float max)
	{
		return Mathf.Sin(((k-min)/(max-min)) * 3) * 0.3f;
	}
	
	// RECURSIVE
	bool CreateNextCell(stCell previous, int cellCount)
	{
		// Recursive chain builder: the call with cellCount 0 creates at most four cells. It also
		// stops after any unvisited junction, whose secondary direction is set, so nothing is
		// built past a fork until the player reaches it. Returns false when it creates nothing.
		if (cellCount == 4)
			return false;
		
		if (!previous.Visited && previous.CellDirectionSecondary != enCellDir.None)
			return false;
		
		// Checked for every cell, so a switch queues TransitionStart and the queue read just below
		// takes it for this very cell.
		if(ShouldSwitchTheme())
		{
			SwitchTheme();
		}
		
		enCellType type = enCellType.Run;
		bool forced = false;
		
		// Check for forced cells first
		if (GameData.TileForceSpawnList.Count > 0)
		{
			// Forced types come from the front of the shared queue, one per cell, in the order
			// they were added.
			type = GameData.TileForceSpawnList[0];
			GameData.TileForceSpawnList.RemoveAt(0);
			forced = true;
		}

		int randSignForced = 0;
		
		// Queued left and right corners become a plain Corner with a fixed turn sign; other code
		// handles only Corner.
		if (type == enCellType.CornerLeft)
		{
			randSignForced = -1;
			type = enCellType.Corner;
		}
		if (type == enCellType.CornerRight)
		{
			randSignForced = 1;
			type = enCellType.Corner;
		}
		
		// Create new cell with random direction
		stCell cell = new stCell(Vector3.zero, enCellDir.North, type);
		cell.ForcedCellType = forced;
		
		cell.ArtSet = m_CurrentArtSet;
		
		// Set pos and dir
		enCellDir prevDir = previous.CellDirection;
		Vector3 newPos = previous.CellPosition;
		
		cell.CellTheme = GameData.CurrentTheme;
		
		// The new cell sits 6 units ahead along the previous cell's direction; example: previous
		// at (0, 0, 12) facing north puts it at (0, 0, 18).
		switch (prevDir)
		{
		case enCellDir.North:
			newPos.z += 6.0f;
			break;
		case enCellDir.South:
			newPos.z -= 6.0f;
			break;
		case enCellDir.East:
			newPos.x += 6.0f;
			break;
		case enCellDir.West:
			newPos.x -= 6.0f;
			break;
		}
		
		cell.CellPosition = newPos;
		// The cell inherits the previous direction and only turns below if it becomes a corner or
		// junction.
		cell.CellDirection = prevDir;
		
		bool createCornerConnector = false;
		bool createJunction = false;
		
		
		// All turning happens inside this check, so art sets without obstacle tiles make only
		// straight track.
		if(cell.ArtSet.UseObstacleTiles)
		{
		// A queued Corner becomes a Run cell that turns; CreateCellModel later picks a corner
		// model because its back neighbour is off its axis.
		if (cell.CellType == enCellType.Corner)
		{
			createCornerConnector = true;
			cell.CellType = enCellType.Run;
		}
		else if(!forced)
		{
			
			if(GameData.DistanceThisRun >= 500 && GameData.ChavTilesRemaining <= 0)
			{
				// Random corners from 500 distance while no punk tiles are armed: cellCount must
				// exceed 1 (75% of draws) or 2 (25%), then a 90% roll must pass. So the first cell
				// of each chain, and sometimes the second, never turns at random.
				createCornerConnector = cellCount > (UnityEngine.Random.Range(0.0f, 1.0f) > 0.25f ? 1 : 2) && (UnityEngine.Random.Range(0.0f, 1.0f) > 0.1f);
			}
			if(GameData.DistanceThisRun >= 1000)
			{
				// From 1000 distance, a corner made after the junction timer runs out becomes a
				// junction 95% of the time, and the timer resets either way.
				if(createCornerConnector && GameData.ThemeChangeTimer <= 0)
				{
					createJunction = UnityEngine.Random.Range(0.0f, 1.0f) > 0.05f;
					GameData.ThemeChangeTimer = 30.0f;
				}
			}
		}
		
		if (createCornerConnector)
		{
			// A negative value means a left turn.
			float randSign = UnityEngine.Random.Range(-1.0f, 1.0f);
			
			// After two turns the same way the sign is forced opposite, so the track cannot keep
			// turning one way.
			if (m_PreviousTurnsInDirection >= 2)
			{
				randSign = m_PreviousTurnLeft ? 1 : -1;
			}
			
			// A queued CornerLeft or CornerRight overrides both the random sign and the history
			// rule.
			if (randSignForced != 0)
			{
				randSign = randSignForced;
			}
	
			// Example: left, left gives a count of 2, so the next turn is forced right and the
			// count resets to 1 with m_PreviousTurnLeft false.
			if (randSign < 0)
			{
				if (!m_PreviousTurnLeft)
				{
					m_PreviousTurnsInDirection = 0;
				}
				m_PreviousTurnsInDirection++;
				m_PreviousTurnLeft = true;
			}
			else
			{
				if (m_PreviousTurnLeft)
				{
					m_PreviousTurnsInDirection = 0;
				}
				m_PreviousTurnsInDirection++;
				m_PreviousTurnLeft = false;
			}
			
			// A left turn from north goes west, from east goes north, from south goes east and
			// from west goes south. A junction ignores the sign and sets both sides, one as
			// primary and one as secondary, although the turn history above is still updated.
			switch (cell.CellDirection)
			{
			case enCellDir.North:
				if(createJunction)
				{
				cell.CellDirection = enCellDir.West;	
					cell.CellDirectionSecondary = enCellDir.East;
				}
				else
				{
					cell.CellDirection = (randSign < 0 ? enCellDir.West : enCellDir.East);
					cell.CellDirectionSecondary = enCellDir.None;
				}
				
				
				break;
			case enCellDir.South:
				if(createJunction)
				{
					cell.CellDirection = enCellDir.East;	
					cell.CellDirectionSecondary = enCellDir.West;
				}
				else
				{
					cell.CellDirection = (randSign < 0 ? enCellDir.East : enCellDir.West);
					cell.CellDirectionSecondary = enCellDir.None;
				}
				break;
			case enCellDir.East:
				if(createJunction)
				{
					cell.CellDirection = enCellDir.South;	
					cell.CellDirectionSecondary = enCellDir.North;
				}
				else
				{
					cell.CellDirection = (randSign < 0 ? enCellDir.North : enCellDir.South);
					cell.CellDirectionSecondary = enCellDir.None;
				}
				break;
			case enCellDir.West:
				if(createJunction)
				{
					cell.CellDirection = enCellDir.North;	
					cell.CellDirectionSecondary = enCellDir.South;
				}
				else
				{
					cell.CellDirection = (randSign < 0 ? enCellDir.South : enCellDir.North);
					cell.CellDirectionSecondary = enCellDir.None;
				}
				break;
			}
			
		}
		else 
		{
			// Straight cells have no secondary direction, so CreateNextCell's junction stop does
			// not apply to them.
			cell.CellDirectionSecondary = enCellDir.None;	
		}
		
		}
		
		
		// Link neighbours
		if (prevDir == enCellDir.North)
		{
			// Links use the previous cell's direction, the one before any turn. This is why
			// IsStraightCell and the corner and junction rotations can tell a turned cell by which
			// side holds its back neighbour.
			previous.NeighbourN = cell;
			cell.NeighbourS = previous;
		}
		if (prevDir == enCellDir.South)
		{
			previous.NeighbourS = cell;
			cell.NeighbourN = previous;
		}
		if (prevDir == enCellDir.East)
		{
			previous.NeighbourE = cell;
			cell.NeighbourW = previous;
		}
		if (prevDir == enCellDir.West)
		{
			previous.NeighbourW = cell;
			cell.NeighbourE = previous;
		}
		
		if(cell.ArtSet.UseObstacleTiles)
		{
		// ChavBash
		if (cell.CellType == enCellType.ChavBash)
		{
			// Only a queued punk cell reaches here, and it gets 4 punks; random punk tiles are set
			// later by CheckForChavBash with 1 to 4.
			SpawnChavs(cell, 4);
		}
		
		if (cell.CellType == enCellType.LedgeLeft || cell.CellType == enCellType.LedgeRight)
		{
			// Only forced ledges are ledges at this point, and CreateNewCellsIfNeeded skips forced
			// cells, so their coins are placed here.
			CreateCoins(cell);
		}
		}

		// Add to cells list
		m_cells.Add(cell);
		
		
		// Continue recursion
		CreateNextCell(cell, cellCount + 1);
		
		// Cells are appended before the recursive call, so the list stays in track order.
		return true;
	}
	
	/// <summary>
	/// Pooled scenery on a cell, kept in m_deco so recycling and DestroyAllCells can return it.
	/// </summary>
	GameObject CreateSceneryForCell(stCell cell, GameObject prefab, Vector3 offset, Quaternion rotation)
	{
		GameObject obstacle = PoolingManager.Create(prefab, cell.CellPosition + offset, rotation);
		cell.m_deco.Add(obstacle);
		
		return obstacle;
	}
	
	/// <summary>
	/// Chooses a jump prop. Normally there are 5 options. Without a crossroad prefab only the first
	/// three props are possible, and for the TOKYO theme the car option is dropped, leaving 4. The
	/// cola-can and car cases build their own street and return.
	/// </summary>
	void CreateJumpObstacleModel(stCell cell)
	{
		GameObject objectPrefab = null;
		
		int randObj = 5;
		
		if (cell.ArtSet.Crossroad == null)
		{
			randObj = 3;
		}
		else if (theme == AGTheme.ThemeEnum.TOKYO)
		{
			randObj = 4;
		}
		
		int rand = UnityEngine.Random.Range(0, randObj);
		switch (rand)
		{
		case 0:
			objectPrefab = monthlyArt.Obstacles.SceneryShitPilePrefab;
			cell.DeathReason = "Smelly!";
			break;
		case 1:
			objectPrefab = monthlyArt.Obstacles.SceneryFishyFlapsPrefab;
			cell.DeathReason = "Fishy Flaps";
			break;
		case 2:
			objectPrefab = monthlyArt.Obstacles.SceneryAlienShipPrefab;
			cell.DeathReason = "Aliens";
			break;
		case 3:
			CreateColaCanModel(cell);
			return;
		case 4:
			CreateCarModel(cell);
			return;
		}
		
		// The street faces the run direction and the prop is turned a further 180 degrees.
		float rot = 0.0f;
		switch (cell.CellDirection)
		{
		case enCellDir.South:
			rot = 180.0f;
			break;
		case enCellDir.East:
			rot = 90.0f;
			break;
		case enCellDir.West:
			rot = 270.0f;
			break;
		default:
			break;
		}
		
		
		CreateStraightStreetModel(cell, new Vector3(0.0f, rot, 0.0f));
		CreateSceneryForCell(cell, objectPrefab, Vector3.zero, Quaternion.Euler(0.0f, rot + 180.0f, 0.0f));
	}
	
	/// <summary>
	/// Makes a car crossroad: a new CarSceneryObjectManager gets a random prefab from
	/// SceneryYellowCabPrefab. Update ticks it every frame, and culling or recycling calls its
	/// OnDestroy.
	/// </summary>
	void CreateCarModel(stCell cell)
	{
		cell.CarManager = new GameObject().AddComponent<CarSceneryObjectManager>();
		cell.CarManager.CarMeshPrefab = monthlyArt.Obstacles.SceneryYellowCabPrefab[UnityEngine.Random.Range(0,monthlyArt.Obstacles.SceneryYellowCabPrefab.Length)];
		cell.CarManager.OnConstruct(7, cell);
		
		float rot = 0.0f;
	
		switch (cell.CellDirection)
		{
		case enCellDir.North:
			break;
		case enCellDir.East:
			rot = 90.0f;
			break;
		case enCellDir.West:
			rot = 270.0f;
			break;
		case enCellDir.South:
			rot = 180.0f;
			break;
		}
		
		// Falls back to a straight tile if the art set has no crossroad prefab.
		CreateCrossroadStreetModel(cell, new Vector3(0.0f, rot, 0.0f));
		cell.DeathReason = "Cars";
	}
	
	/// <summary>
	/// Puts three moving props from SceneryYellowCabPrefab on a straight street, at -0.2025, 0 and
	/// 0.2025 across the lane and 0.03 down.
	/// </summary>
	void CreateColaCanModel(stCell cell)
	{
		float rot = 0.0f;
		
		switch (cell.CellDirection)
		{
		case enCellDir.South:
			rot = 180.0f;
			break;
		case enCellDir.East:
			rot = 90.0f;
			break;
		case enCellDir.West:
			rot = 270.0f;
			break;
		default:
			break;
		}
		
		CreateStraightStreetModel(cell, new Vector3(0.0f, rot, 0.0f));
		
		const int cans = 3;
		
		float inc = 0.2025f;
		GameObject colaPrefab = monthlyArt.Obstacles.SceneryYellowCabPrefab[UnityEngine.Random.Range(0,monthlyArt.Obstacles.SceneryYellowCabPrefab.Length)];
		for(int i=0; i<cans;++i)
		{
			GameObject can = CreateSceneryForCell(cell, colaPrefab, new Vector3(0.0f, 0.0f, 0.0f), Quaternion.Euler(0.0f, rot, 0.0f));
			
			// Pooled objects may keep an old GameSceneryObject, so it is destroyed and a fresh one
			// is added; Destroy takes effect at the end of the frame.
			GameSceneryObject sceneryObject = can.GetComponent<GameSceneryObject>();
			
			// Kill old component
			GameObject.Destroy(sceneryObject);
			sceneryObject = can.AddComponent<GameSceneryObject>();
			
			if (cell.CellDirection == enCellDir.North || cell.CellDirection == enCellDir.South)
			{
				sceneryObject.PositionOffset = new Vector3(-inc + (inc * i), -0.03f, 0.0f);
			}
			else
			{
				sceneryObject.PositionOffset = new Vector3(0.0f, -0.03f, -inc + (inc * i));
			}
			
			sceneryObject.CurrentCell = cell;
			sceneryObject.IsMoving = true;
			sceneryObject.IsOnCrossroad = false;
			sceneryObject.OffsetMultiplier = 0.25f;
		}
		
		cell.DeathReason = "Cola Can";
	}
	
	/// <summary>
	/// Linear remap; example: ConvertRange(0, 10, 0, 100, 2.5) returns 25.
	/// </summary>
	public static float ConvertRange(float originalStart, float originalEnd, float newStart, float newEnd, float value)
	{
		float scale = (newEnd - newStart) / (originalEnd - originalStart);
		return newStart + (value - originalStart) * scale;
	}

	
	/// <summary>
	/// Crossroad street with one random duck obstacle placed at the cell. The prop's rotation and
	/// the street's angle are set per facing, with west keeping the defaults (prop 0, street 270).
	/// </summary>
	void CreateDuckObstacleModel(stCell cell)
	{
		Quaternion rotation = Quaternion.Euler(0.0f, 0.0f, 0.0f);
		
		float rot = 90.0f;
		if (cell.CellDirection == enCellDir.North)
		{
			rotation = Quaternion.Euler(0.0f, 90.0f, 0.0f);
			rot = 180.0f;
		}
		if (cell.CellDirection == enCellDir.South)
		{
			rotation = Quaternion.Euler(0.0f, 270.0f, 0.0f);
			rot = 0.0f;
		}
		if (cell.CellDirection == enCellDir.East)
		{
			rotation = Quaternion.Euler(0.0f, 180.0f, 0.0f);
			rot = 270.0f;
		}
		
		CreateCrossroadStreetModel(cell, new Vector3(0.0f, rot + 180.0f, 0.0f));
		
		// An empty list logs an error and pauses the editor before the random pick below.
		if(monthlyArt.Obstacles.DuckObstacles.Length <= 0)
		{
			Debug.LogError("Obstacles.DuckObstacles contains no obstacles");
			Debug.Break();
		}
		
		GameObject roadFurniture = CreateSceneryForCell(cell, AVUtility.RandomFromArray<GameObject>(monthlyArt.Obstacles.DuckObstacles), new Vector3(0.0f, 0.0f, 0.0f), rotation);
		GameSceneryObject sceneryObject = roadFurniture.AddComponent<GameSceneryObject>();
		sceneryObject.CurrentCell = cell;
		sceneryObject.IsOnCrossroad = true;
		
		sceneryObject.PositionOffset = new Vector3(0, 0, 0);
		
		cell.DeathReason = "Duck Obstacle";
	}
	
	/// <summary>
	/// Duck-jump crossroad that uses the art set's custom tile when it has one, plus a moving
	/// glass-carrier prop that rotates if the art set asks for it.
	/// </summary>
	void CreateDuckJumpModel(stCell cell)
	{
		Quaternion rotation = Quaternion.Euler(0,0,0);
		
		float rot = 90.0f;
		if (cell.CellDirection == enCellDir.North)
		{
			rotation = Quaternion.Euler(0, 90.0f, 0);
			rot = 180.0f;
		}
		if (cell.CellDirection == enCellDir.South)
		{
			rotation = Quaternion.Euler(0, 270.0f, 0);
			rot = 0.0f;
		}
		if (cell.CellDirection == enCellDir.East)
		{
			rotation = Quaternion.Euler(0, 180.0f, 0);
			rot = 270.0f;
		}
		
		// Passing true asks for CustomDuckJumpTile in place of the regular crossroad.
		CreateCrossroadStreetModel(cell, new Vector3(0.0f, rot + 180.0f, 0.0f), true);
		GameObject sceneryObject = CreateSceneryForCell(cell, monthlyArt.Obstacles.SceneryGlassCarrierPrefab, new Vector3(0, 0, 0), rotation);
		
		GameSceneryObject gameSceneryObject = sceneryObject.AddComponent<GameSceneryObject>();
		gameSceneryObject.CurrentCell = cell;
		gameSceneryObject.IsMoving = true;
		gameSceneryObject.IsRotating = cell.ArtSet.UseRotationForDuckJump;
		gameSceneryObject.IsOnCrossroad = true;
		
		// NO STREET on these types of cells so extend animation
		gameSceneryObject.OffsetMultiplier = 0.25f;
		gameSceneryObject.PositionOffset = new Vector3(0, 0, 0);
	        cell.DeathReason = "Glass Carriers";
	}
	
	void CreateClothesLine(stCell cell)
	{
	}
	
	/// <summary>
	/// Straight street with a moving dinosaur prop that starts on "idle" and switches to "run" when
	/// activated.
	/// </summary>
	void CreateDinosaur(stCell cell)
	{
		float rot = 0.0f;
		switch (cell.CellDirection)
		{
		case enCellDir.South:
			rot = 180.0f;
			break;
		case enCellDir.East:
			rot = 90.0f;
			break;
		case enCellDir.West:
			rot = 270.0f;
			break;
		default:
			break;
		}
		
		CreateStraightStreetModel(cell, new Vector3(0.0f, rot, 0.0f));
		
		GameObject dino = CreateSceneryForCell(cell, monthlyArt.Obstacles.SceneryDinosaurPrefab, new Vector3(0,0,0), Quaternion.Euler(0.0f, rot, 0.0f));
		
		GameSceneryObject gameSceneryObject = dino.AddComponent<GameSceneryObject>();
		gameSceneryObject.CurrentCell = cell;
		gameSceneryObject.IsMoving = true;
		gameSceneryObject.IsOnCrossroad = false;
		gameSceneryObject.AnimationToPlayOnStart = "idle";
		gameSceneryObject.AnimationToPlayOnActivate = "run";
	        cell.DeathReason = "Dinosaur";
	}
	
	/// <summary>
	/// Picks and spawns the model for a cell's type. Run and transition cells turn with their
	/// facing, north being unrotated. Run cells become straight, corner or junction tiles depending
	/// on their neighbour links. Each builder sets cell.CellModel, and most also set DeathReason.
	/// </summary>
	void CreateCellModel(stCell cell)
	{
		// A cell without an art set logs an error and pauses the editor; the builders below read
		// the art set.
		if(cell.ArtSet == null)
		{
			Debug.LogError("Art set for tile was null");
			Debug.Break();
		}
		
		Vector3 rotation = Vector3.zero;
		Quaternion theRotation = Quaternion.identity;
		if (cell.CellType == enCellType.Run || cell.CellType == enCellType.TransitionStart || cell.CellType == enCellType.TransitionMid || cell.CellType == enCellType.TransitionEnd)
		{
			switch (cell.CellDirection)
			{
			case enCellDir.East:
				theRotation = AVUtility.Quaternion90DegreesY;
				break;
			case enCellDir.South:
				theRotation = AVUtility.Quaternion180DegreesY;
				break;
			case enCellDir.West:
				theRotation = AVUtility.Quaternion270DegreesY;
				break;
			default:
				break;
			}
		}
		
		
		switch (cell.CellType)
		{
		case enCellType.ChavBash:
			switch (cell.CellDirection)
			{
			case enCellDir.East:
				theRotation = AVUtility.Quaternion90DegreesY;
				break;
			case enCellDir.South:
				theRotation = AVUtility.Quaternion180DegreesY;
				break;
			case enCellDir.West:
				theRotation = AVUtility.Quaternion270DegreesY;
				break;
			default:
				break;
			}
			
			CreateStraightStreetModel(cell, theRotation);
			break;
		case enCellType.NonJump:
			CreateDinosaur(cell);
			break;
		case enCellType.JumpObstacle:
			CreateJumpObstacleModel(cell);
			break;
		case enCellType.DuckObstacle:
			CreateDuckObstacleModel(cell);
			break;
		case enCellType.DuckJump:
			CreateDuckJumpModel(cell);
			break;
		case enCellType.LedgeLeft:
			CreateLedge(cell, true);
			break;
		case enCellType.LedgeRight:
			CreateLedge(cell, false);
			break;
		// Gap tiles use angles 180 degrees apart from the usual facing table: north 180, east 270,
		// west 90 and south 0.
		case enCellType.JumpGap:
			switch (cell.CellDirection)
			{
			case enCellDir.North:
				rotation = new Vector3(0.0f, 180.0f, 0.0f);
				break;
			case enCellDir.East:
				rotation = new Vector3(0.0f, 270.0f, 0.0f);
				break;
			case enCellDir.West:
				rotation = new Vector3(0.0f, 90.0f, 0.0f);
				break;
			default:
				break;
			}
			
			CreateBrokenStreetModel(cell, rotation);
			break;
		case enCellType.Run:
			// A Run cell is straight only when its back neighbour lies on its own axis.
			if (IsStraightCell(cell))
			{
				CreateStraightStreetModel(cell, theRotation);
				cell.DeathReason = "Run";
			}
			else
			{
				// A turned cell with a secondary direction is a junction; otherwise it is a
				// corner.
				if (cell.CellDirectionSecondary == enCellDir.None)
				{
					bool left = false;
					CreateCornerStreetModel(cell, new Vector3(0.0f, GetCornerCellRotation(cell, out left), 0.0f), left);
					cell.DeathReason = "Corner";
				}
				else
				{
					CreateJunctionStreetModel(cell, new Vector3(0.0f, GetJunctionCellRotation(cell), 0.0f));
					cell.DeathReason = "Junction";
				}
			}
			break;
		case enCellType.TransitionStart:
			CreateTransitionStartModel(cell, theRotation);			
			break;
		case enCellType.TransitionMid:
			CreateTransitionMidModel(cell, theRotation);			
			break;
		case enCellType.TransitionEnd:
			CreateTransitionEndModel(cell, theRotation);			
			break;
		}
	}
	
	/// <summary>
	/// True when the neighbour behind the cell's facing exists. Example: the previous cell faced
	/// north and this cell turned east, so the link is NeighbourS but east needs NeighbourW, giving
	/// false.
	/// </summary>
	bool IsStraightCell(stCell cell)
	{
		switch (cell.CellDirection)
		{
		case enCellDir.North:
			if (cell.NeighbourS != null)
				return true;
			break;
		case enCellDir.East:
			if (cell.NeighbourW != null)
				return true;
			break;
		case enCellDir.South:
			if (cell.NeighbourN != null)
				return true;
			break;
		case enCellDir.West:
			if (cell.NeighbourE != null)
				return true;
			break;
		}
		return false;
	}
	
	/// <summary>
	/// Angle and side of a corner from its facing and which back neighbour is linked. Example:
	/// facing north with NeighbourW set means the track came heading east and turned left, giving
	/// 270 and left = true.
	/// </summary>
	float GetCornerCellRotation(stCell cell, out bool left)
	{
		if (cell.CellDirection == enCellDir.North)
		{
			if (cell.NeighbourW != null)
			{
				left = true;
				return 270;
			}
			else
			{
				left = false;
				return 90;
			}
		}
		else if (cell.CellDirection == enCellDir.East)
		{
			if (cell.NeighbourS != null)
			{
				left = false;
				return 180;
			}
			else
			{
				left = true;
				return 0;
			}
		}
		else if (cell.CellDirection == enCellDir.South)
		{
			if (cell.NeighbourW != null)
			{
				left = false;
				return 270;
			}
			else
			{
				left = true;
				return 90;
			}
		}
		else if (cell.CellDirection == enCellDir.West)
		{
			if (cell.NeighbourS != null)
			{
				left = true;
				return 180;
			}
			else
			{
				left = false;
				return 0;
			}
		}
		
		left = false;
		return 0.0f;
	}
	
	/// <summary>
	/// Same angles as GetCornerCellRotation without the side, since a junction tile opens both
	/// ways.
	/// </summary>
	float GetJunctionCellRotation(stCell cell)
	{
		if (cell.CellDirection == enCellDir.North)
		{
			if (cell.NeighbourW != null)
			{
				return 270;
			}
			else
			{
				return 90;
			}
		}
		else if (cell.CellDirection == enCellDir.East)
		{
			if (cell.NeighbourS != null)
			{
				return 180;
			}
			else
			{
				return 0;
			}
		}
		else if (cell.CellDirection == enCellDir.South)
		{
			if (cell.NeighbourW != null)
			{
				return 270;
			}
			else
			{
				return 90;
			}
		}
		else if (cell.CellDirection == enCellDir.West)
		{
			if (cell.NeighbourS != null)
			{
				return 180;
			}
			else
			{
				return 0;
			}
		}
		
		return 0.0f;
	}
	
	/// <summary>
	/// Ledge tile turned 180 degrees plus the facing angle. LedgeLeft uses BrokenHalfTile and
	/// LedgeRight uses BrokenHalfTileLeft; a missing prefab logs the art-set index and its obstacle
	/// flag, then pauses the editor.
	/// </summary>
	void CreateLedge(stCell cell, bool left)
	{
		float rot = 180.0f;
		switch (cell.CellDirection)
		{
		case enCellDir.East:
			rot += 90.0f;
			break;
		case enCellDir.South:
			rot += 180.0f;
			break;
		case enCellDir.West:
			rot += 270.0f;
			break;
		}
		
		GameObject ledgeTile = null;
		if(left)
		{
			ledgeTile = GetThemePackForCell(cell).BrokenHalfTile;
		}
		else
		{
			ledgeTile = GetThemePackForCell(cell).BrokenHalfTileLeft;
		}
		
		if(ledgeTile == null)
		{
			Debug.LogError("Ledge Tile Prefab was null: " + GetArtSetIndex(cell.ArtSet) + " / " + cell.ArtSet.UseObstacleTiles);
			Debug.Break();
		}
		cell.CellModel = PoolingManager.Create(ledgeTile, cell.CellPosition, Quaternion.Euler(0.0f, rot, 0.0f));
		GenerateSceneryForTile(cell);
		cell.DeathReason = "Ledge";
	}
	
	/// <summary>
	/// Transition tiles come from the art set stored on the cell, so the start tile uses the set
	/// chosen by SwitchTheme.
	/// </summary>
	void CreateTransitionStartModel(stCell cell, Quaternion rotation)
	{
		cell.CellModel = PoolingManager.Create(GetThemePackForCell(cell).TransitionStart, cell.CellPosition, rotation);
	}
	
	void CreateTransitionMidModel(stCell cell, Quaternion rotation)
	{
		cell.CellModel = PoolingManager.Create(GetThemePackForCell(cell).TransitionMid, cell.CellPosition, rotation);
	}
	
	void CreateTransitionEndModel(stCell cell, Quaternion rotation)
	{
		cell.CellModel = PoolingManager.Create(GetThemePackForCell(cell).TransitionEnd, cell.CellPosition, rotation);
	}
	
	
	void CreateStraightStreetModel(stCell cell, Vector3 rotation)
	{
		CreateStraightStreetModel(cell, Quaternion.Euler(rotation));
	}
	
	/// <summary>
	/// One of the art set's straight tiles, picked at random.
	/// </summary>
	void CreateStraightStreetModel(stCell cell, Quaternion rotation)
	{
		cell.CellModel = PoolingManager.Create(AVUtility.RandomFromArray<GameObject>(GetThemePackForCell(cell).StraightTiles), cell.CellPosition, rotation);
		GenerateSceneryForTile(cell);
	}
	
	/// <summary>
	/// The two-argument form always builds a left corner.
	/// </summary>
	void CreateCornerStreetModel(stCell cell, Vector3 rotation)
	{
		CreateCornerStreetModel(cell, rotation, true);
	}
	
	void CreateCornerStreetModel(stCell cell, Vector3 rotation, bool left)
	{
		cell.CellModel = PoolingManager.Create(!left ? cell.ArtSet.CornerRight : cell.ArtSet.CornerLeft, cell.CellPosition, Quaternion.Euler(rotation));
		GenerateSceneryForTile(cell);
	}
	
	void CreateJunctionStreetModel(stCell cell, Vector3 rotation)
	{
		cell.CellModel = PoolingManager.Create(GetThemePackForCell(cell).Junction, cell.CellPosition, Quaternion.Euler(rotation));
		GenerateSceneryForTile(cell);
	}
	
	private void CreateCrossroadStreetModel(stCell cell, Vector3 rotation)
	{
		CreateCrossroadStreetModel(cell, rotation, false);
	}
	
	/// <summary>
	/// Uses the custom duck-jump tile when asked for and present, otherwise the crossroad, and
	/// falls back to a straight tile with the same rotation if neither exists.
	/// </summary>
	private void CreateCrossroadStreetModel(stCell cell, Vector3 rotation, bool customCrossroadTile)
	{
		AGArtSet set = GetThemePackForCell(cell);
		GameObject art = set.Crossroad;
		if(customCrossroadTile && set.CustomDuckJumpTile != null)
		{
			art = set.CustomDuckJumpTile;	
		}
		
		if(art == null)
		{
			CreateStraightStreetModel(cell, rotation);
			return;
		}
		
		cell.CellModel = PoolingManager.Create(art, cell.CellPosition, Quaternion.Euler(rotation.x, rotation.y, rotation.z));
		GenerateSceneryForTile(cell);
	}
	
	/// <summary>
	/// Gap tile from the cell's art set.
	/// </summary>
	private void CreateBrokenStreetModel(stCell cell, Vector3 rotation)
	{
		cell.DeathReason = "Street Gap";
		AGArtSet set = GetThemePackForCell(cell);
		
		cell.CellModel = PoolingManager.Create(set.BrokenTile, cell.CellPosition, Quaternion.Euler(rotation.x, rotation.y, rotation.z));
		GenerateSceneryForTile(cell);
	}
	
	/// <summary>
	/// Returns the set stored on the cell rather than the current one, so cells keep their look
	/// after a theme switch.
	/// </summary>
	private AGArtSet GetThemePackForCell(stCell cell)
	{
		return cell.ArtSet;
	}
	
	void GenerateSceneryForTile(stCell cell)
	{
	}

	/// <summary>
	/// Position of a set in monthlyArt.ArtSets by reference, or -1 if absent; used in the ledge
	/// error message.
	/// </summary>
	private int GetArtSetIndex(AGArtSet aSet)
	{
		for(int i=0; i<monthlyArt.ArtSets.Length; ++i)
		{
			if(monthlyArt.ArtSets[i] == aSet)
			{
				return i;
			}
		}
		
		return -1;
	}
}
