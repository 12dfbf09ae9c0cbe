/*
 * Runs one player character along a chain of track cells, from setup through death. OnUpdate is
 * called from outside once per frame and splits the frame into steps of at most 1/60 s. Each step
 * calls UpdatePlayer, which reads input, moves GameData.PlayerTimer from 0 to 1 across the current
 * cell, places the body, applies tilt and checks coins, chavs, powerups and obstacle timing
 * windows. Most run state lives in the static GameData and PlayerData, which other classes share.
 * CreatePlayer must run before updating, because the update methods use its objects without null
 * checks. Death runs from KillPlayer through a death coroutine to a resurrection or the death
 * menu, and the death menu recycles those objects.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Diagnostics;
using System.Linq;
using UnityEngine;

// Defines methods for controlling the player
public partial class GamePlayer : MonoBehaviour
{
	#region ANIMATION CONSTS
	/// <summary>
	/// Clip names looked up on the character's legacy Animation component. The Set, Play and
	/// CrossFade helpers check HasAnimation first, so a skin that lacks a clip is skipped without
	/// error.
	/// </summary>
	public const string ANIM_ATTACK_1 = "kick";
	public const string ANIM_ATTACK_2 = "backflip";
	public const string ANIM_ATTACK_3 = "punch";
	public const string ANIM_DEATH_SPLAT = "death_splat";
	public const string ANIM_DEATH_TRIP = "death_trip";
	public const string ANIM_DOUBLE_JUMP = "jump_flip";
	public const string ANIM_JUMP = "jump";
	public const string ANIM_RUN = "run";
	public const string ANIM_SLIDE = "slide";
	public const string ANIM_RUN_LOOK = "run_look";
	public const string ANIM_TRIP = "trip";
	public const string ANIM_DIVE = "dive";
	#endregion ANIMATION CONSTS

	private const float AI_TIMESCALE = 5.0f;

	/// <summary>
	/// Resources folder prefix. GetSelectedCharacterResourcePath joins it to a
	/// PlayerMeshPrefabNames entry only when the character data has no ResourcePath.
	/// </summary>
	public const string PlayerPrefabPath = "Characters/Angry Gran/";

	private static bool m_AIActive = false;
	/// <summary>
	/// Static flag read by UpdateObstacles. While it is true, every death check in that method is
	/// skipped.
	/// </summary>
	private static bool m_TimeScaleIncreaseActive = false;

	private Transform PlayerTransform;
	/// <summary>
	/// Facing used for movement and body rotation. It only changes inside UpdateObstacles (and on
	/// resurrection or a reset), never directly from input.
	/// </summary>
	private enCellDir m_PlayerDirection;
	/// <summary>
	/// Facing asked for by a swipe or key. UpdateObstacles copies it into m_PlayerDirection once
	/// the player is halfway through a cell that turns.
	/// </summary>
	private enCellDir m_PlayerNextDirection;
	/// <summary>
	/// Direction of the cell just left. A mismatch with the current cell's direction marks the
	/// current cell as a corner that needs a turn.
	/// </summary>
	private enCellDir m_PlayerPreviousCellDirection;
	/// <summary>
	/// Seconds of slide left: 1.0, or 2.0 for the Hotdog skin. UpdateSlide counts it down, and any
	/// value above 0 counts as ducking in the obstacle checks.
	/// </summary>
	private float m_PlayerSlide;
	/// <summary>
	/// Jump height in jump units. Above 0 means airborne, and UpdateJump turns it into world height
	/// at a scale of 0.2.
	/// </summary>
	private float m_PlayerJumpHeight;
	/// <summary>
	/// Vertical speed of the jump. ApplyJumpForce sets it to 8, a slide sets it to -5, and gravity
	/// takes off 22 per second.
	/// </summary>
	private float m_PlayerJumpVelocity;
	private bool m_LeaningLeft;
	private bool m_LeaningRight;
	public FullRotate CollectRotate;
	public FadeInOut CollectSparkle;
	/// <summary>
	/// Tilt added per step from the accelerometer, before decay and clamping.
	/// </summary>
	private float m_TargetTilt = 0.0f;
	/// <summary>
	/// Sideways offset in the local right direction, clamped to ±0.27. Collision areas and ledge
	/// cells compare against it, so it decides which lane-like region the player is in.
	/// </summary>
	private float m_tilt = 0f;
	/// <summary>
	/// Stumble time left. While it is above 0, tilt input is ignored, the cell timer runs at a
	/// quarter of its speed, and the duck and jump checks treat the player as failing.
	/// </summary>
	private float m_Stumble = 0.0f;
	/// <summary>
	/// Allows one turn per cell. It is set by a left or right turn and cleared when the player
	/// enters the next cell.
	/// </summary>
	private bool m_HasTurned;

	// Component caching
	private InputManager m_InputManager;
	private csSmoothFollow m_CameraSmoothFollow;
	/// <summary>
	/// Accelerometer gain. SmoothTiltingStart keeps it at 0 for the first 25 distance, then ramps
	/// it up to 0.175.
	/// </summary>
	private float TiltSpeed = 0.0f;
	private ChavManager m_ChavManager;

	// And a few more, just getting things cached
	csGranRun TempleRunClass;
	GameCoinManager CoinManager;

	#region MODEL CHOICES
	public string[] PlayerMeshPrefabNames;
	public GameObject ShadowPrefab;
	public GameObject WingPrefab;
	public GameObject WingOrangePrefab;
	public ParticleSystem SmokeParticles;
	private Transform m_SmokeParticlesTransform;
	public ParticleSystem SlideDustParticles;
	private Transform m_DustParticlesTransform;
	public ParticleSystem CoinParticles;
	private Transform m_CoinParticlesTransform;
	public ParticleSystem PowerupStarsParticles;
	public GameObject ShieldPrefab;

	private GameObject m_CameraTarget;
	private Transform m_CameraTargetTransform;

	private GameObject m_PowerupBillboard;
	private GameObject m_PlayerObject;
	private GameObject m_WingsInstance;
	private GameObject m_WingsOrangeInstance;
	private GameObject m_PlayerShadow;
	private GameObject m_ShieldInstance;
	private Transform PlayerLeanRotationTransform;
	private Transform PlayerShadowTransform;

	public Material GranPoweredMaterial;
	public Material RezMaterial;
	public Material BoostMaterial;
	public Material SuperBoostMaterial;
	#endregion MODEL CHOICES

	#region PET FOLLOW STUFF
	private const float PET_FOLLOW_DAMPING = 10.0f;
	private const float PET_FOLLOW_DISTANCE = 0.2f;
	private GameObject m_PetFollowObject;
	private Transform m_PetFollowTransform;
	private GameObject m_PetObject;
	private Transform m_PetObjectTransform;
	#endregion PET FOLLOW STUFF

	// Pubically writeable positions for teleporting
	public Vector3 Position;

	// Just for our internal debug needs...if this is true, we'll ignore controls that set the player position/etc so we don't
	// lose the changes we make in the debug camera screen
	private bool DebuggingCamera;

	// A couple state machine thingies
	public bool IsDead = true;

	/// <summary>
	/// Loop bounds captured before iterating. UpdateCoins removes entries while it walks backwards,
	/// so the count is read once at the start.
	/// </summary>
	private int m_ChavCount;
	private int m_CoinCount;
	/// <summary>
	/// While true, UpdatePlayer returns at once, which freezes the run behind the resurrection
	/// prompt.
	/// </summary>
	private bool m_IsInResurrectionMenu = false;
	/// <summary>
	/// Set when a touch starts inside the resurrection button area. A release only activates the
	/// resurrection if this is set, so a drag that enters the area does not count.
	/// </summary>
	private bool rezTouchStart = false;

	private MenuDeath deathMenu;

	/// <summary>
	/// Goes true on the first OnUpdate after the cutscene. FireStartingSmokeParticles waits for it.
	/// </summary>
	private bool m_Playing = false;
	/// <summary>
	/// Speed scale for the run. Slow time pulls it toward 0.4, sprint and boosts push it toward
	/// 2.0, and otherwise it drifts back to 1.0. Any value above 1 blocks turning and skips the
	/// obstacle checks.
	/// </summary>
	private float PlayerUpdateTimeMultiplier = 1.0f;
	/// <summary>
	/// Holds the fraction left over from boost distance so that only whole units go to
	/// AddDistanceToRun. The remainder carries over to the next step.
	/// </summary>
	private float m_BoostDistanceFraction;
	/// <summary>
	/// Facing that yRotation was last worked out for. It starts as None so the first UpdatePosition
	/// always sets yRotation.
	/// </summary>
	private enCellDir yRotationDirection = enCellDir.None;
	private bool hasDoubleSlid = false;
	private float yRotation;
	private float m_TiltMultiplier = 1.0f;
	private Vector3 m_PreviousPositionForCoinCalc;
	/// <summary>
	/// Cleared by a double jump and set again by a ground jump, so each jump allows at most one
	/// double jump.
	/// </summary>
	private bool m_AllowDoubleJump = true;
	/// <summary>
	/// These flags both start and stop the flash coroutines. Each coroutine loops while its flag is
	/// true, and the flag stops a second copy from starting.
	/// </summary>
	private bool m_WingsFlashing = false;
	private bool m_ShieldFlashing = false;
	private bool m_MagnetFlashing = false;
	/// <summary>
	/// True during the trip death, when UpdatePlayer slides the body forward and along an arc
	/// instead of letting it sink. It also tells OnUpdate to stop the camera following.
	/// </summary>
	private bool rollingForward = false;
	/// <summary>
	/// Vertical speed of the trip-death arc. DiveAnimation sets it to 1.5, and it drops by 5 per
	/// second.
	/// </summary>
	private float deathYVel=0f;

	#region Startup
	/// <summary>
	/// Finds scene singletons once. The scene needs an object named DeathMenu, or the GetComponent
	/// call throws.
	/// </summary>
	void Awake() {
		TempleRunClass = FindObjectOfType(typeof(csGranRun)) as csGranRun;
		CoinManager = FindObjectOfType(typeof(GameCoinManager)) as GameCoinManager;
		m_InputManager = FindObjectOfType(typeof(InputManager)) as InputManager;

		deathMenu = GameObject.Find("DeathMenu").GetComponent<MenuDeath>();
	}

	// Create our objects
	void Start() {
		// Caches the camera follower and hooks input events. These handlers check
		// GameData.GameState themselves, so they are harmless outside a run.
		m_CameraSmoothFollow = CameraManager.Instance.MainCamera.GetComponent<csSmoothFollow>();

		// Keep good handles to some of our objects children
		m_SmokeParticlesTransform = SmokeParticles.transform;

		// Cache the chav manager...
		if (m_ChavManager == null) {
			// The chav manager is looked up lazily, because CreatePlayer may have found it first.
			m_ChavManager = FindObjectOfType(typeof(ChavManager)) as ChavManager;
		}

		#region set our player position
		m_DustParticlesTransform = SlideDustParticles.transform;
		m_CoinParticlesTransform = CoinParticles.transform;
		#endregion

		#region Set our swipe states

		// Set our swipe event delegates
		m_InputManager.TouchSwipe += new TouchSwipeEventHandler(OnSwipeReceived);
		// Touch begin and touch end together form a tap on the resurrection button; see
		// rezTouchStart.
		m_InputManager.TouchBegin += new TouchBeginEventHandler(HandleM_InputManagerTouchBegin);
		m_InputManager.TouchEnded += new TouchEndedEventHandler(HandleM_InputManagerTouchEnded);

		#endregion
	}
	#endregion

	#region Resource Management
	// Instantiates an object and returns it
	public static GameObject InstaniateObject(string stringName) {
		// Logs the resource path, then loads and instantiates it. The cast gives null when the
		// loaded asset is not a GameObject.
		print(stringName);
		return Instantiate(Resources.Load(stringName)) as GameObject;
	}

	// Destroys an object
	public static void DestroyObject(GameObject objectToDestroy) {
		Destroy(objectToDestroy);
	}
	#endregion

	#region Updating Functions
	// OnUpdate
	public void OnUpdate() {

		// During a cutscene only the smoke emitter follows Position. The player step does not run.
		if (!GameData.IsCutscenePlaying) {
			m_Playing = true;

			// Hands the camera to the player once the run is past the first cell (distance 25) or
			// past 0.7 of it.
			if (GameData.DistanceThisRun >= 25 || GameData.PlayerTimer > 0.7f) {
				GameData.IsCameraInCutscene = false;

				// During the trip-death roll the follow target is cleared, so the camera holds
				// still while the body moves on.
				if (!rollingForward) {
					m_CameraSmoothFollow.target = m_CameraTargetTransform;
				} else {
					m_CameraSmoothFollow.target = null;
				}

				CameraManager.Instance.MainCamera.fieldOfView = 60f;
			}

			GameData.AllowTilting = true;

			#region Smooth animations
			// Past 30 distance the start-of-run consumables are hidden and the follow damping
			// relaxes. Before that, a distance damping of 100 keeps the camera pinned.
			if (GameData.DistanceThisRun >= 30) {
				NMenuManager.Manager.OnHideStartingConsumables();
				m_CameraSmoothFollow.rotationDamping = 6.0f;
				m_CameraSmoothFollow.distanceDamping = 6.0f;
			} else {
				m_CameraSmoothFollow.distanceDamping = 100f;
			}
			#endregion
			#region Update positiom

			// What is the time slicing threshold for updating?
			const float sliceUpdateWhenGreaterthan = 1.0f / 60.0f;

			// Track the offset thats left over
			float deltaTime = Time.deltaTime;

			// Carve it up into multiple updates if needed
			while (deltaTime > 0.0f) {

				// Define the interval size for player updates
				float intervalSize = sliceUpdateWhenGreaterthan;

				// Make sure we take all the time
				if (deltaTime < intervalSize) {
					// The last slice takes what is left, so the slices add up exactly to the frame
					// time. For example, 0.04 s runs as 1/60, 1/60 and about 0.0067. Keeping steps
					// this short keeps narrow windows such as JumpObstacle's 0.49–0.51 from being
					// stepped over on a slow frame.
					intervalSize = deltaTime;
				}

				// Adjust some things before updating them...
				SmoothTiltingStart(intervalSize);

				// Update the player and all that...
				UpdatePlayer(intervalSize);

				// Take away what we just updated...
				deltaTime -= intervalSize;
			}
			#endregion

			// The emitters are moved to the character's feet once per frame, after all slices.
			// m_PlayerObject must exist, so CreatePlayer has to run before the first non-cutscene
			// OnUpdate.
			m_DustParticlesTransform.position = m_PlayerObject.transform.position + new Vector3(0.0f, 0.05f, 0.0f);
			// Coin particles take the character's Euler angles plus a fixed offset, so the spray
			// turns with the player.
			m_CoinParticlesTransform.rotation = Quaternion.Euler(m_PlayerObject.transform.rotation.eulerAngles + new Vector3(320f, 290f, 180f));
			m_CoinParticlesTransform.position = m_PlayerObject.transform.position + new Vector3(0.0f, 0.05f, 0.0f);

			PowerupStarsParticles.transform.position = m_PlayerObject.transform.position + new Vector3(0.0f, 0.05f, 0.0f);

			// The camera sits at 0.6 while alive and pulls back to 1.0 once IsDead is set.
			m_CameraSmoothFollow.TargetDistance = 0.6f;

			if (IsDead == true) {
				m_CameraSmoothFollow.TargetDistance = 1.0f;
			}
		} else {
			m_SmokeParticlesTransform.position = Position + new Vector3(0.0f, 0.05f, 0.0f);
		}
	}

	// Fires the player starting particles off when the player can move again
	IEnumerator FireStartingSmokeParticles() {
		// Polls every frame until the cutscene ends or play starts (either one ends the loop).
		while (GameData.IsCutscenePlaying == true && m_Playing == false) {
			yield return new WaitForEndOfFrame();
		}
		// Turning the emitter off and on restarts it before the burst of 20. The run is then
		// counted once for the PlayGame mission and saved.
		SmokeParticles.transform.position = new Vector3(0.0f, 0.05f, -0.5f);
		SmokeParticles.gameObject.SetActive(false);
		SmokeParticles.gameObject.SetActive(true);
		SmokeParticles.Emit(20);

		Mission.AddProgressToMissions(MissionType.PlayGame, 1);
		Mission.SaveAll();
	}

	// Smooths out some things a little before updates...
	private void SmoothTiltingStart(float dt) {
		// The gain grows by 0.1 per second of scaled time. At a multiplier of 1, it goes from 0 to
		// the 0.175 cap in 1.75 s.
		if (GameData.DistanceThisRun >= 25) {
			GameData.AllowTilting = true;

			if (TiltSpeed < 0.175f) {
				TiltSpeed += 0.1f * (dt * PlayerUpdateTimeMultiplier);

				if (TiltSpeed > 0.175f) {
					TiltSpeed = 0.175f;
				}
			}
		} else {
			TiltSpeed = 0f;
		}
	}

	/// <summary>
	/// Prefers the character data's ResourcePath. The fallback indexes PlayerMeshPrefabNames by the
	/// skin ID, so that array must have an entry at that ID.
	/// </summary>
	string GetSelectedCharacterResourcePath() {
		//Remap to character selection data instead of index;
		AGCharacterData selectedCharacterData = AGCharacterData.GetDataForID(PlayerData.SkinSelected);
		if (string.IsNullOrEmpty(selectedCharacterData.ResourcePath)) {
			string playerPrefabName = PlayerMeshPrefabNames[PlayerData.SkinSelected];
			UnityEngine.Debug.LogWarning("Should move prefab path to character data: " + playerPrefabName);
			return PlayerPrefabPath + playerPrefabName;
		}
		return selectedCharacterData.ResourcePath;
	}

	// Called at the start of a run to start things going again...
	public void CreatePlayer() {
		// The lines up to the early return run on every call, so sensitivity changes apply even
		// when the character already exists.
		Resources.UnloadUnusedAssets();
		m_Playing = false;
		rollingForward = false;
		GameData.HitHighscore = false;
		GameData.OptionSensitivity = PlayerData.Sensitivity;

		// Sensitivity has a floor of 0.1, so a setting of 0.05 tilts as if it were 0.1.
		m_TiltMultiplier = GameData.OptionSensitivity >= 0.1f ? GameData.OptionSensitivity : 0.1f;

		// Check to see if the player exists...if it does, we dont have to create a player
		if (m_PlayerObject != null) {
			// An existing character means CleanupPlayerObjects has not run. The per-run reset and
			// object creation below are skipped.
			return;
		}

		#region Reset/SetupVariables
		GameData.LoadSavedData();

		GameData.ScoreThisRun = 0.0f;
		GameData.MultiplierHeight = 0.0f;
		GameData.ScoreCoinMultiplier = 0;
		// ChavsHit multiplies chav score and starts at 1, so the first bash scores 1 × 50 × the
		// in-game multiplier.
		GameData.ChavsHit = 1;
		GameData.CoinsCollectedOnRun = 0;
		GameData.CoinHUDString = "0";
		GameData.DoubleJumpHUDString = GameData.DoubleJumpQuantity.ToString();
		GameData.ResurrectionHUDString = GameData.ResurrectionQuantity.ToString();

		GameData.ChavsSpawned = 0;
		GameData.ChavsAboutToSpawn = 0;
		GameData.ChavsBashedOnRun = 0;
		GameData.CoinsSpawned = 0;
		GameData.CoinsMissed = 0;
		GameData.ResurrectionsThisRun = 0;

		GameData.PowerupsCollected = 0;

		GameData.HasPostedToFacebook = false;
		GameData.HasPostedToTwitter = false;

		GameData.HasSeenDeathScreenThisRun = false;

		GameData.HasJustBeenInRun = true;

		// make sure all chavs are destroyed
		if (m_ChavManager == null) {
			m_ChavManager = FindObjectOfType(typeof(ChavManager)) as ChavManager;
		}
		// Removes any chavs left from the last run before the new one starts.
		m_ChavManager.DestroyAll();
		#endregion

		GameData.DoubleJumpQuantity = PlayerData.DoubleJump;
		GameData.ResurrectionQuantity = PlayerData.Resurrection;
		GameData.BoostQuantity = PlayerData.Boost;
		GameData.SuperBoostQuantity = PlayerData.SuperBoost;
		GameData.HasDoubleCoinsUpgrade = false;

		// The double-coins upgrade is on only when the secure pref holds exactly 1.
		GameData.HasDoubleCoinsUpgrade = PlayerData.GetIntSecure("dblCoins") == 1;

		#region Player creation

		// Disable tilting for now to prevent issues with accelerometer startup crazy values
		GameData.AllowTilting = false;

		AGCharacterData currentCharacterData = AGCharacterData.GetDataForID(PlayerData.SkinSelected);

		// The character spawns far below the track and stays there until UpdatePosition places it
		// on the first cell.
		m_PlayerObject = Instantiate(Resources.Load(GetSelectedCharacterResourcePath()),
			new Vector3(0.13f, -100.7f, -2.1f), Quaternion.Euler(0, 0, 0)) as GameObject;

		// Populate some of our component cache
		PlayerTransform = m_PlayerObject.transform;
		m_PreviousPositionForCoinCalc = Vector3.zero;

		// Setup hotdog animation slowdown

		if ( PlayerData.SkinSelected == AGCharacterData.Hotdog.ID ) {
			GameConstants.AnimationSpeedSlide = 0.35f;
		} else {
			GameConstants.AnimationSpeedSlide = 0.7f;
		}
		#region animation speed, with gamedata.playerrunspeed modifiers
		// Base run speed 0.55 times two upgrade factors. UpdateTimer then grows it and clamps it
		// to 0.4–1.15.
		GameData.PlayerRunSpeed = (0.55f * PlayerData.FasterSpeed * PlayerData.FasterSpeed2);

		// Must come after PlayerRunSpeed and AnimationSpeedSlide are set, because both go into the
		// clip speeds.
		InitializePlayerAnimations();
		#endregion

		// Camera Lookat
		m_CameraTarget = new GameObject();
		// The look-at point starts 0.25 above and 0.1 ahead of the body. UpdatePosition rewrites
		// its pose every step, so it is not parented here.
		m_CameraTarget.name = "Camera Lookat";
		m_CameraTarget.transform.position = PlayerTransform.position;
		m_CameraTarget.transform.position += new Vector3(0.0f, 0.25f, 0.1f);

		m_CameraTargetTransform = m_CameraTarget.transform;

		// Reinitialize the player's values
		GameData.PlayerCurrentCell = TempleRunClass.m_cells[0];
		m_PlayerDirection = enCellDir.North;
		m_PlayerNextDirection = enCellDir.North;
		m_PlayerPreviousCellDirection = enCellDir.North;

		m_PlayerSlide = 0.0f;
		#region Wings/Shield setup
		GameData.DistanceThisRun = 0;

		// A ShieldPoint child, when the model has one, is where wings and shield attach. Without
		// it they attach to the skinned mesh's transform at zero offset.
		ShieldPoint shieldPoint = m_PlayerObject.GetComponentInChildren<ShieldPoint>();

		bool renderShield = shieldPoint == null;
		Transform shieldTransform = (shieldPoint == null) ?
			m_PlayerObject.GetComponentInChildren<SkinnedMeshRenderer>().transform
			: shieldPoint.transform;

		Vector3 resPos = PlayerTransform.position + new Vector3(0.0f,0.02f,-0.001f);
		m_WingsInstance = Instantiate(WingPrefab, resPos, Quaternion.Euler(0, 180, 0)) as GameObject;
		// The wing clip idles at 1.4 speed. Both wing sets stay hidden until a resurrection turns
		// them on.
		SetAnimationSpeed(m_WingsInstance, "idle", 1.4f);
		m_WingsInstance.transform.parent = shieldTransform;
		m_WingsInstance.SetActive(false);

		m_WingsOrangeInstance = Instantiate(WingOrangePrefab, resPos, Quaternion.Euler(0, 180, 0)) as GameObject;
		SetAnimationSpeed(m_WingsOrangeInstance, "idle", 1.4f);
		m_WingsOrangeInstance.transform.parent = shieldTransform;
		m_WingsOrangeInstance.SetActive(false);

		// The shadow spawns far away until UpdateLean places it under the body at height 0.01.
		m_PlayerShadow = Instantiate(ShadowPrefab, new Vector3(-10000.0f, -10000.0f, -10000.0f), Quaternion.identity) as GameObject;
		PlayerShadowTransform = m_PlayerShadow.transform;

		// Billboard for the magnet icon, parented to the character and hidden. A magnet pickup
		// gives it the pickup's material and shows it.
		m_PowerupBillboard = AVUtility.CreateBillboardWithMaterial(null, 0.02f);
		m_PowerupBillboard.transform.position = m_PlayerObject.transform.position;
		m_PowerupBillboard.transform.parent = m_PlayerObject.transform;
		m_PowerupBillboard.renderer.enabled = false;

		// The shield is hidden until SetPlayerAsPowered shows it. UpdatePowerupEffects spins and
		// hides it.
		m_ShieldInstance = AVUtility.Instantiate(ShieldPrefab) as GameObject;
		m_ShieldInstance.transform.parent = shieldTransform;
		m_ShieldInstance.transform.localPosition = new Vector3(0,0,0);

		// Only models with a ShieldPoint get the per-character shield and wing offsets, plus a
		// wing rotation when an override is set.
		if ( !renderShield ) {
			m_ShieldInstance.transform.localPosition = currentCharacterData.ShieldPositionOffset;
			m_WingsInstance.transform.localPosition = m_WingsOrangeInstance.transform.localPosition = currentCharacterData.WingsPositionOffset;

			if ( currentCharacterData.UseWingRotationOverride ) {
				m_WingsInstance.transform.localRotation = m_WingsOrangeInstance.transform.localRotation = Quaternion.Euler(currentCharacterData.WingsRotation);
			}
		}

		m_ShieldInstance.transform.localScale = new Vector3(1.0f, 1.0f, 1.0f);

		m_ShieldInstance.renderer.enabled = false;

		// A 4 s cooldown blocks ActivateResurrection at the start of a run. It counts down only
		// while no resurrection is active.
		GameData.ResurrectionCooldownLeft = 4f;

		#endregion

		#region start the starting particles after an update occurs
		StartCoroutine(FireStartingSmokeParticles());
		#endregion
		#endregion

		// Cleared last, so UpdatePlayer's live branch starts only after every object it touches
		// exists.
		IsDead = false;
	}
	#endregion

	#region PLAYER ANIMATING
	/// <summary>
	/// Skins without the flip clip use the plain jump clip for both jumps.
	/// </summary>
	public void AnimateJump(bool doubleJump) {
		if ( HasAnimation(ANIM_DOUBLE_JUMP) ) {
			CrossFadeAnimation(doubleJump ? ANIM_DOUBLE_JUMP : ANIM_JUMP, 0.3f);
		} else
			CrossFadeAnimation(ANIM_JUMP, 0.3f);
	}

	public void AnimateSlide() {
		// When any clip is playing, everything stops and the slide plays from the start. Otherwise
		// the slide is blended in.
		if ( m_PlayerObject.animation.IsPlaying(ANIM_SLIDE) || m_PlayerObject.animation.isPlaying) {
			m_PlayerObject.animation.Stop();
			m_PlayerObject.animation.Play(ANIM_SLIDE, PlayMode.StopAll);
		} else
			m_PlayerObject.animation.Blend(ANIM_SLIDE);
	}

	public void AnimateAttack() {
		// The integer Range excludes 3, so each of the three attacks has a one-in-three chance: 2
		// gives backflip, 1 gives kick, 0 gives punch.
		int attackType = UnityEngine.Random.Range(0, 3);
		switch (attackType) {
		case 2:
			CrossFadeAnimation(ANIM_ATTACK_2, 0.1f);
			break;
		case 1:
			CrossFadeAnimation(ANIM_ATTACK_1, 0.1f);
			break;
		default:
			CrossFadeAnimation(ANIM_ATTACK_3, 0.1f);
			break;
		}
	}

	public void AnimateSplatDeath() {
		// Characters with the newer clip set get death_splat. Cupid falls back to trip, and
		// everyone else to run_look.
		if ( AGCharacterData.GetDataForID(PlayerData.SkinSelected).UsingV2AnimationNames ) {
			PlayAnimation(ANIM_DEATH_SPLAT);
		} else if ( PlayerData.SkinSelected == AGCharacterData.Cupid.ID) {
			m_PlayerObject.animation.Play(ANIM_TRIP);
		} else {
			m_PlayerObject.animation.Play(ANIM_RUN_LOOK);
		}
	}

	public void AnimateTripDeath() {
		// Older clip sets fake the trip death with trip followed by a queued dive.
		if ( AGCharacterData.GetDataForID(PlayerData.SkinSelected).UsingV2AnimationNames ) {
			PlayAnimation(ANIM_DEATH_TRIP);
		} else {
			m_PlayerObject.animation.Play(ANIM_TRIP);
			m_PlayerObject.animation.PlayQueued(ANIM_DIVE);
		}
	}

	// Called on the end of the animations...
	public void OnAnimationFinished() {
		// Called every step from UpdateJump while grounded and from UpdateSlide while not sliding.
		// The run clip only restarts when the player is on the ground, not sliding, not attacking
		// and alive.
		if (m_PlayerSlide <= 0.0f && m_PlayerJumpHeight <= 0.0f && !IsPlayingAttackAnimation() && !IsDead) {
			// Perpetuate the running animation..
			m_PlayerObject.animation.Play(ANIM_RUN);
		}
	}

	bool IsPlayingAttackAnimation() {
		return (IsPlaying(ANIM_ATTACK_1) || IsPlaying(ANIM_ATTACK_2) || IsPlaying(ANIM_ATTACK_3));
	}

	void InitializePlayerAnimations() {
		// Run speed is PlayerRunSpeed × 3.5 × multiplier, so the base 0.55 gives 1.925. Cupid's
		// jumps play 2.5 times faster and its slide 1.5 times faster.
		SetAnimationSpeed(ANIM_RUN,		GameData.PlayerRunSpeed * 3.5f * PlayerUpdateTimeMultiplier);
		SetAnimationSpeed(ANIM_RUN_LOOK, 0.5f);
		//Cupid uses different speeds. lighter = faster animations
		if ( PlayerData.SkinSelected == AGCharacterData.Cupid.ID ) {
			SetAnimationSpeed(ANIM_DOUBLE_JUMP, 1.0f * PlayerUpdateTimeMultiplier * 2.5f);
			SetAnimationSpeed(ANIM_JUMP,		1.0f * PlayerUpdateTimeMultiplier * 2.5f);
			SetAnimationSpeed(ANIM_SLIDE,		GameConstants.AnimationSpeedSlide * PlayerUpdateTimeMultiplier * 1.5f);
		} else {
			SetAnimationSpeed(ANIM_DOUBLE_JUMP, 1.0f * PlayerUpdateTimeMultiplier);
			SetAnimationSpeed(ANIM_JUMP,		1.0f * PlayerUpdateTimeMultiplier);
			SetAnimationSpeed(ANIM_SLIDE,		GameConstants.AnimationSpeedSlide * PlayerUpdateTimeMultiplier);
		}
		SetAnimationSpeed(ANIM_ATTACK_1,	1.5f * PlayerUpdateTimeMultiplier);
		SetAnimationSpeed(ANIM_ATTACK_2,	1.5f * PlayerUpdateTimeMultiplier);
		SetAnimationSpeed(ANIM_ATTACK_3,	1.5f * PlayerUpdateTimeMultiplier);
	}

	void UpdateAnimationSpeeds() {
		// The run clip follows the current run speed every step. The other clips are only rescaled
		// when the multiplier is not 1.
		SetAnimationSpeed(ANIM_RUN,     3.5f * PlayerUpdateTimeMultiplier * GameData.PlayerRunSpeed);
		if ( PlayerUpdateTimeMultiplier != 1 ) {
			// Jump and slide are capped at their base speed, matching UpdateJump and UpdateSlide,
			// which cap dt the same way. At 0.4 the jump plays at 0.4; at 2.0 it stays at 1.0,
			// while attacks go to 3.0.
			SetAnimationSpeed(ANIM_JUMP,        1.0f * (PlayerUpdateTimeMultiplier >= 1.0f ? 1.0f : PlayerUpdateTimeMultiplier));
			SetAnimationSpeed(ANIM_SLIDE,       GameConstants.AnimationSpeedSlide * (PlayerUpdateTimeMultiplier >= 1.0f ? 1.0f : PlayerUpdateTimeMultiplier));
			SetAnimationSpeed(ANIM_ATTACK_1,    1.5f * PlayerUpdateTimeMultiplier);
			SetAnimationSpeed(ANIM_ATTACK_2,    1.5f * PlayerUpdateTimeMultiplier);
			SetAnimationSpeed(ANIM_ATTACK_3,    1.5f * PlayerUpdateTimeMultiplier);
		}
	}

	bool IsPlaying(string animationName) {
		return IsPlaying(m_PlayerObject, animationName);
	}
	bool IsPlaying(GameObject go, string animationName) {
		return HasAnimation(go, animationName) && GetAnimation(go).IsPlaying(animationName);
	}

	bool HasAnimation(string animationName) {
		return HasAnimation(m_PlayerObject, animationName);
	}
	bool HasAnimation(GameObject go, string animationName) {
		// The Animation indexer gives null for an unknown clip name, which is what makes every
		// helper below a silent no-op for missing clips.
		return GetAnimation(go)[animationName] != null;
	}

	void SetAnimationSpeed(string animationName, float speed) {
		SetAnimationSpeed(m_PlayerObject, animationName, speed);
	}

	void SetAnimationSpeed(GameObject go, string animationName, float speed) {
		if(!HasAnimation(go, animationName))
			return;
		GetAnimation(go)[animationName].speed = speed;
	}

	void PlayAnimation(string animationName) {
		PlayAnimation(m_PlayerObject, animationName);
	}
	void PlayAnimation(GameObject go, string animationName) {
		if(!HasAnimation(go, animationName))
			return;
		GetAnimation(go).Play(animationName);
	}

	void CrossFadeAnimation(string animationName, float fadeLength = 0.3f) {
		CrossFadeAnimation(m_PlayerObject, animationName, fadeLength);
	}
	void CrossFadeAnimation(GameObject go, string animationName, float fadeLength = 0.3f) {
		if(!HasAnimation(go, animationName))
			return;
		GetAnimation(go).CrossFade(animationName, fadeLength);
	}

	Animation GetAnimation(GameObject go) {
		return go.animation;
	}

	/// <summary>
	/// Calls to this method are compiled out unless DEBUG_ANIMATIONS is defined.
	/// </summary>
	[Conditional("DEBUG_ANIMATIONS")]
	void AnimationLog(string msg) {
		UnityEngine.Debug.LogWarning("Player Animation: " + msg);
	}
	#endregion

	#region Updating Swipes, etc
	void OnSwipeUp() {
		Jump();
	}

	void OnSwipeDown() {
		SLIDEMOFO();
	}

	void OnSwipeLeft() {
		// Keyboard input also comes through here, so the touch guards are repeated. Only the
		// requested facing changes; the turn takes effect in UpdateObstacles.
		if (GameData.GameState == GameState.Playing && !IsDead && !GameData.IsPaused && !GameData.IsInvincible && PlayerUpdateTimeMultiplier <= 1.0f && !m_HasTurned) {

			// A left turn rotates counter-clockwise: North to West, East to North, South to East,
			// West to South. m_PlayerDirection does not change inside these ifs, so only one of
			// them matches.
			if (m_PlayerDirection == enCellDir.North) {
				m_PlayerNextDirection = enCellDir.West;
			}
			if (m_PlayerDirection == enCellDir.East) {
				m_PlayerNextDirection = enCellDir.North;
			}
			if (m_PlayerDirection == enCellDir.South) {
				m_PlayerNextDirection = enCellDir.East;
			}
			if (m_PlayerDirection == enCellDir.West) {
				m_PlayerNextDirection = enCellDir.South;
			}

			m_HasTurned = true;
		}
	}

	void OnSwipeRight() {
		if (GameData.GameState == GameState.Playing && !IsDead && !GameData.IsPaused && !GameData.IsInvincible && PlayerUpdateTimeMultiplier <= 1.0f && !m_HasTurned) {

			// A right turn rotates clockwise: North to East, East to South, South to West, West to
			// North.
			if (m_PlayerDirection == enCellDir.North) {
				m_PlayerNextDirection = enCellDir.East;
			}
			if (m_PlayerDirection == enCellDir.East) {
				m_PlayerNextDirection = enCellDir.South;
			}
			if (m_PlayerDirection == enCellDir.South) {
				m_PlayerNextDirection = enCellDir.West;
			}
			if (m_PlayerDirection == enCellDir.West) {
				m_PlayerNextDirection = enCellDir.North;
			}
			m_HasTurned = true;
		}
	}



	void HandleM_InputManagerTouchBegin(object sender, Touch t) {
		if (GameData.GameState == GameState.Playing) {
			// The button area is the right 120 pixels of the screen. Its height spans 150 ×
			// HeightMultiplier, with the bottom edge 250 × HeightMultiplier below the top. Touch
			// positions start at the bottom-left, so on a 1080-pixel screen with multiplier 1 the
			// area covers y from 830 to 980.
			Rect resurrectionRect = new Rect(Screen.width - 120, Screen.height - 250 * DrawingSettings.HeightMultiplier, 120, 150 * DrawingSettings.HeightMultiplier);

			if (resurrectionRect.Contains(t.position)) {
				rezTouchStart = true;
			}
		}
	}

	void HandleM_InputManagerTouchEnded(object sender, Touch t) {
		if (GameData.GameState == GameState.Playing) {
			Rect resurrectionRect = new Rect(Screen.width - 120, Screen.height - 250 * DrawingSettings.HeightMultiplier, 120, 150 * DrawingSettings.HeightMultiplier);

			// Fires only when both the press and the release were inside the area. The start flag
			// is cleared after every release, whatever the game state.
			if (resurrectionRect.Contains(t.position) && rezTouchStart == true) {
				ActivateResurrection();
			}
		}

		// Reset the touch start
		rezTouchStart = false;
	}

	void Jump() {
		// During a cutscene an up swipe only plays the jump sound.
		if (!GameData.IsCutscenePlaying) {
			// A grounded player jumps. An airborne one tries a double jump instead.
			if (m_PlayerJumpHeight <= 0.0f) {
				AudioManager.PlayJump();
				ApplyJumpForce(false);
			} else {
				DoubleJump();
			}
		} else {
			AudioManager.PlayJump();
		}

	}

	void DoubleJump() {
		if (m_AllowDoubleJump) {
			// The permanent upgrade skips the consumable count. Without it, a double jump uses up
			// one charge, and with no charges left nothing happens.
			if (PlayerData.PermaDoubleJump == 1) {
				AudioManager.PlayJump();
				ApplyJumpForce(true);
			} else if (GameData.DoubleJumpQuantity > 0) {
				GameData.DoubleJumpQuantity--;
				GameData.DoubleJumpHUDString = GameData.DoubleJumpQuantity.ToString();
				AudioManager.PlayJump();
				ApplyJumpForce(true);
			}
		}
	}

	void ApplyJumpForce(bool doubleJump) {
		m_AllowDoubleJump = !doubleJump;
		// A start speed of 8 against gravity of 22 peaks after about 0.36 s, at height 8²/(2×22) ≈
		// 1.45. UpdateJump scales that to about 0.29 in world units. Jumping also cancels any
		// slide.
		m_PlayerJumpVelocity = 8.0f;
		m_PlayerSlide = 0.0f;
		AnimateJump(doubleJump);

		Mission.AddProgressToMissions(doubleJump ? MissionType.DoubleJumps : MissionType.Jumps, 1);
	}

	#region AI Calculations
	/// <summary>
	/// Empty in this class, and calls to it are compiled out outside the editor.
	/// </summary>
	[Conditional("UNITY_EDITOR")]
	void UpdateAIController() {
	}
	#endregion

	private void AI_TakeScreenshot() {
		if (GameConstants.screenshotMode) {
			NGUIResolutionManager.SaveScreenshot();
		}

	}

	public void ChangeSkin() {
		GameObject characterPrefab = Resources.Load(GetSelectedCharacterResourcePath()) as GameObject;
		// Spawns the new model off-track, the same way CreatePlayer does. Wings, shield, shadow
		// and billboard are not created here.
		m_PlayerObject = Instantiate(characterPrefab,
			new Vector3(0.13f, -100.7f, -2.1f), Quaternion.Euler(0, 0, 0)) as GameObject;

		// Populate some of our component cache
		PlayerTransform = m_PlayerObject.transform;

		#region animation speed
		GameData.PlayerRunSpeed = (0.55f * PlayerData.FasterSpeed * PlayerData.FasterSpeed2);

		#region Simple animation speeds (non Cupid)
		// Uses the non-Cupid speeds for every skin. It also sets trip and roll to 3.0, which
		// InitializePlayerAnimations leaves alone.
		SetAnimationSpeed(ANIM_RUN, GameData.PlayerRunSpeed * 3.5f * PlayerUpdateTimeMultiplier);
		SetAnimationSpeed(ANIM_RUN_LOOK, 0.5f);
		SetAnimationSpeed(ANIM_JUMP, 1.0f * PlayerUpdateTimeMultiplier);
		SetAnimationSpeed(ANIM_SLIDE, GameConstants.AnimationSpeedSlide * PlayerUpdateTimeMultiplier);
		SetAnimationSpeed(ANIM_ATTACK_1, 1.5f * PlayerUpdateTimeMultiplier);
		SetAnimationSpeed(ANIM_ATTACK_2, 1.5f * PlayerUpdateTimeMultiplier);
		SetAnimationSpeed(ANIM_ATTACK_3, 1.5f * PlayerUpdateTimeMultiplier);
		#endregion
		SetAnimationSpeed("trip", 3.0f);
		SetAnimationSpeed("roll", 3.0f);
		#endregion

		m_CameraTarget = new GameObject();
		m_CameraTarget.name = "Camera Lookat";
		m_CameraTarget.transform.position = PlayerTransform.position;
		// Unlike CreatePlayer, the look-at point is parented to the body here, so it moves with it
		// before the 0.25 and 0.1 offset is added.
		m_CameraTarget.transform.parent = PlayerTransform;
		m_CameraTarget.transform.position += new Vector3(0.0f, 0.25f, 0.1f);

		m_CameraTargetTransform = m_CameraTarget.transform;

	}
	#endregion

	#region GET/SET
	// Update the player
	public void UpdatePlayer(float dt) {
		// The prompt freezes the whole step, including achievement checks.
		if (m_IsInResurrectionMenu) {
			return;
		}

		// The alive branch runs in a fixed order. Position is set from the cell before lean
		// offsets it sideways, collisions read the leaned position, and obstacle checks come after
		// pickups.
		if (IsDead == false) {
			#region	Billboards and updating inputs

			// Lean flags last one step, because the keyboard sets them only on key-down.
			m_LeaningLeft = false;
			m_LeaningRight = false;

			// Keeps the magnet billboard 0.25 above the body.
			m_PowerupBillboard.transform.position = m_PlayerObject.transform.position + new Vector3(0.0f, 0.25f, 0.0f);

			UpdateInput();
			#endregion

			#region Update off each little thing

			UpdateTimer(dt);
			UpdatePosition(dt);
			UpdateLean(dt);
			UpdateCollisions(dt);
			UpdatePowerupEffects(dt);

			UpdateAnimationSpeeds();

			UpdateTutorial();

			UpdateStumble(dt);

			UpdateResurrectionTimers(dt);

			#endregion



		} else if (rollingForward) {

			// Trip death: the body moves forward 1.2 units per second and rises and falls with
			// deathYVel, which loses 5 per second. It is held at ground level once it comes down.
			PlayerTransform.Translate(Vector3.forward * 1.2f * dt);
			PlayerTransform.position += new Vector3(0f, deathYVel * dt, 0f);
			deathYVel -= 5f * dt;

			if (PlayerTransform.position.y < 0) {
				PlayerTransform.position = new Vector3(PlayerTransform.position.x, 0, PlayerTransform.position.z);
			}
		} else if (PlayerTransform.position.y > 0) {
			// Any other death sinks the body 1 unit per second while it is above ground.
			PlayerTransform.Translate(Vector3.up * -1.0f * dt);
		}

		#region Awarding achievements (not end of run ones, just ones during a run)

		// Runs every step, alive or dead. Setting Progress to 1 again has no further effect.
		AwardAchievementsBeforeEnd();

		#endregion
	}

	void UpdateCollisions(float dt) {
		// The position is read once, so coins, chavs and powerups are tested against the same
		// point. UpdateObstacles runs last because it may move the player to the next cell.
		Vector3 playerPosition = PlayerTransform.position;

		UpdateCoins(playerPosition);
		UpdatePowerUpCollisions(playerPosition);
		UpdateChavs(playerPosition);
		UpdateObstacles();
	}

	void UpdateTutorial() {
		// The tutorial ends after 100 distance, once the player is on a cell that is not forced.
		// Distance drops back to 25, the finished flag is saved, and analytics events are sent.
		if (GameData.PlayerCurrentCell.ForcedCellType == false && GameData.DistanceThisRun > 100 && GameData.IsInTutorial == true) {
			GameData.IsInTutorial = false;
			GameData.DistanceThisRun = 25;
			PlayerPrefs.SetInt("FinishedTutorial", 1);
			PlayerData.SaveAll();

			Flurry.TrackEvent("FinishedTutorial");
			GA.Event("FirstOpen", "TutorialCompleted", PlayerPrefs.GetInt("TotalNumberOfRuns", 0).ToString());
		}
	}

	void OnSwipeReceived(object sender, InputManager.Swipe s) {

		// Touch swipes. Left and right also need the turn guards; up and down only need a live,
		// unpaused run.
		if (GameData.GameState == GameState.Playing && !IsDead && !GameData.IsPaused) {

			// Only turns on a grid if we arent a jump
			if (!GameData.IsInvincible && PlayerUpdateTimeMultiplier <= 1.0f && !m_HasTurned) {
				if (s == InputManager.Swipe.Left) {
					OnSwipeLeft();
				}
				if (s == InputManager.Swipe.Right) {
					OnSwipeRight();
				}
			}

			if (s == InputManager.Swipe.Down) {
				OnSwipeDown();
			}
			if (s == InputManager.Swipe.Up) {
				OnSwipeUp();
			}
		}
	}

	void SLIDEMOFO() {
		// A new slide can start only when 0.2 s or less is left, so it can be chained near the end
		// of the last one. The -5 speed pulls the player down out of a jump.
		if (m_PlayerSlide <= 0.2f) {
			if ( PlayerData.SkinSelected == AGCharacterData.Hotdog.ID ) {
				m_PlayerSlide = 2.0f;
			} else {
				m_PlayerSlide = 1.0f;
			}
			m_PlayerJumpVelocity = -5.0f;
			AnimateSlide();
			AudioManager.Manager.PlaySound(AudioManager.Manager.GranSlide);
			Mission.AddProgressToMissions(MissionType.Slides, 1);
		} else if (m_PlayerSlide < 1.0f) {
			if (hasDoubleSlid == false) {
				hasDoubleSlid = true;
			}
		}
	}

	// Updates all movement for player/directions
	private void UpdateInput() {

		// Attempted Optimization
		if (GameData.DistanceThisRun < 25) {
			// No input is read in the first cell, so early double taps, keys and resurrections are
			// ignored.
			return;
		}

		// If we are jumping, we have to defer to the cell direction 1st because we dont make the turn until after we land
		if (PlayerUpdateTimeMultiplier > 1.0f || GameData.IsInvincible == true) {
			m_PlayerNextDirection = GameData.PlayerCurrentCell.CellDirection;
		}

		// A double tap anywhere is another way to trigger a resurrection.
		if ( m_InputManager.HasDoubleTapped() ) {
			ActivateResurrection();
		}

		// Handle debugging AI (only compiled in the editor)
		UpdateAIController();

		#region Keyboard input swipes
		if (AVApplication.HasKeyboard()) {
			if (Input.GetKeyDown(KeyCode.LeftArrow) ||
				Input.GetKeyDown(KeyCode.A)) {
				// Keyboard turns are refused while sliding. Touch turns are not.
				if (m_PlayerSlide <= 0.0f) {
					OnSwipeLeft();
				}
			}
			if (Input.GetKeyDown(KeyCode.RightArrow) ||
				Input.GetKeyDown(KeyCode.D)) {
				if (m_PlayerSlide <= 0.0f) {
					OnSwipeRight();
				}
			}
			if (Input.GetKeyDown(KeyCode.DownArrow)) {
				OnSwipeDown();
			}
			if (Input.GetKeyDown(KeyCode.UpArrow)) {
				OnSwipeUp();
			}
			if (Input.GetKeyDown(KeyCode.Space)) {
				ActivateResurrection();
			}
			// Z and X lean, and A and D also set the lean flags, so those keys both turn and lean.
			if (Input.GetKeyDown(KeyCode.Z) ||
				Input.GetKeyDown(KeyCode.A)) {
				m_LeaningLeft = true;
			}
			if (Input.GetKeyDown(KeyCode.X) ||
				Input.GetKeyDown(KeyCode.D)) {
				m_LeaningRight = true;
			}
		}
		#endregion
	}

	public void ActivateResurrection() {

		// Refused outside Playing or while any resurrection is running.
		if (CanUseResurrect() == false) {
			return;
		}

		// Dont allow activation if no resurrections are available to use
		if (GameData.ResurrectionQuantity <= 0) {
			return;
		}

		// Also refused while the cooldown is above 0. Cooldown is 4 s at run start and after each
		// use.
		if (GameData.ResurrectionCooldownLeft > 0.0f) {
			return;
		}


		// The protection lasts 29 s. The charge is spent and written to PlayerData straight away,
		// not only when the run is saved.
		GameData.ResurrectionTimeLeft = 29;
		GameData.ResurrectionQuantity--;
		PlayerData.Resurrection = GameData.ResurrectionQuantity;
		GameData.IsResurrectionActive = true;
		GameData.ResurrectionHUDString = GameData.ResurrectionQuantity.ToString();
		m_WingsInstance.SetActive(true);
		m_WingsInstance.GetComponentInChildren<SkinnedMeshRenderer>().enabled = true;

		Mission.AddProgressToMissions(MissionType.Resurrections, 1);

		NMenuManager.Manager.OnResurrectionUsed();
	}

	/// <summary>
	/// Grants protection without spending a charge or showing wings. It lines the facing up with
	/// the current cell so the corner check does not kill again straight away.
	/// </summary>
	public void ActivatePaidResurrection() {
		GameData.IsResurrectionActive = true;

		m_PlayerDirection = GameData.PlayerCurrentCell.CellDirection;
		m_PlayerNextDirection = m_PlayerDirection;

		NMenuManager.Manager.OnResurrectionUsed();
	}

	public void ActivateSuperResurrection() {
		// Dont allow activation if no resurrections are available to use, or we are already active on one
		if (CanUseResurrect() == true && GameData.SuperResurrectionQuantity > 0) {
			GameData.SuperResurrectionQuantity--;
			PlayerData.SuperResurrection = GameData.SuperResurrectionQuantity;
			GameData.IsSuperResurrectionActive = true;
			m_WingsOrangeInstance.SetActive(true);
			m_WingsOrangeInstance.GetComponentInChildren<SkinnedMeshRenderer>().enabled = true;
		}
	}

	bool CanUseResurrect() {
		return GameData.GameState == GameState.Playing && !GameData.IsResurrectionActive && !GameData.IsSuperResurrectionActive;
	}

	public void UpdateResurrectionTimers(float dt) {
		if (GameData.IsResurrectionActive == true) {
			// Counts down only the standard resurrection. The super one has no timer here.
			GameData.ResurrectionTimeLeft -= dt;

			// If we are about to run out, start her up
			if (GameData.ResurrectionTimeLeft <= 3.0f && m_WingsFlashing == false) {
				m_WingsFlashing = true;
				StartCoroutine(FlashObject(m_WingsInstance, 0.1f));
			}

			// When our resurrection is done, reset everything
			if (GameData.ResurrectionTimeLeft <= 0.0f) {
				m_WingsFlashing = false;

				SkinnedMeshRenderer wingsRendered = m_WingsInstance.GetComponentInChildren<SkinnedMeshRenderer>();

				if (wingsRendered != null) {
					wingsRendered.enabled = false;
				}

				wingsRendered = m_WingsOrangeInstance.GetComponentInChildren<SkinnedMeshRenderer>();

				if (wingsRendered != null) {
					wingsRendered.enabled = false;
				}


				if (GameData.PlayerTimer < 0.3f) {
					GameData.IsResurrectionActive = false;
					Mission.AddProgressToMissions(MissionType.ResurrectionsWithoutUse, 1);
				} else {
					if (GameData.PlayerCurrentCell.RezUsedOnCell == false) {
						GameData.PlayerCurrentCell.RezUsedOnCell = true;
						Mission.AddProgressToMissions(MissionType.ResurrectionsWithoutUse, 1);
					}
				}
			}
		}

		// Decrement the cooldown
		if (GameData.IsResurrectionActive == false && GameData.IsSuperResurrectionActive == false) {
			GameData.ResurrectionCooldownLeft -= dt;
		}
	}

	void OnUsedResurrection() {
		// Ends both kinds of resurrection and restarts the 4 s cooldown. Clearing the flag stops
		// the flash loop, and the renderers are hidden so none is left showing.
		GameData.ResurrectionTimeLeft = 0.0f;
		GameData.IsResurrectionActive = false;
		GameData.IsSuperResurrectionActive = false;
		GameData.ResurrectionCooldownLeft = 4.0f;
		m_WingsFlashing = false;
		SkinnedMeshRenderer wingsRendered = m_WingsInstance.GetComponentInChildren<SkinnedMeshRenderer>();

		if (wingsRendered != null) {
			wingsRendered.enabled = false;
		}

		wingsRendered = m_WingsOrangeInstance.GetComponentInChildren<SkinnedMeshRenderer>();

		if (wingsRendered != null) {
			wingsRendered.enabled = false;
		}
	}

	// Updates the player timer and the game state
	void UpdateTimer(float dt) {
		if (GameData.GameState != GameState.Pause && !GameData.IsInTutorial) {
			// Speed grows by 0.0015 per scaled second inside the 0.4–1.15 clamp. From 0.55 it
			// needs about 400 s at multiplier 1 to reach the cap.
			GameData.PlayerRunSpeed += (dt * PlayerUpdateTimeMultiplier * 0.0015f);
			GameData.PlayerRunSpeed = Mathf.Clamp(GameData.PlayerRunSpeed, 0.4f, 1.15f);
		}

		if (!DebuggingCamera && !IsDead) {
			// At speed 0.55 a cell takes about 1.82 s, and a stumble makes it four times slower.
			// Score builds at 100 × speed × in-game multiplier per second, without the time
			// multiplier.
			GameData.PlayerTimer += dt * PlayerUpdateTimeMultiplier * (m_Stumble <= 0 ? GameData.PlayerRunSpeed : GameData.PlayerRunSpeed / 4f);
			GameData.AddScoreToRun(100f * dt * GameData.PlayerRunSpeed * GameData.GetCurrentInGameMultiplier());
		}
	}

	void UpdateStumble(float dt) {
		// Handle our stumble
		if (m_Stumble > 0) {
			// Stumble wears off 1 per scaled second. While it lasts, the camera gets random yaw of
			// up to ±5 degrees per unit of stumble left.
			m_Stumble -= dt * PlayerUpdateTimeMultiplier * 1.0f;

			// cap the stumble
			if (m_Stumble <= 0) {
				m_Stumble = 0;
			}

			// put some camera shake when we stumble...
			CameraManager.Instance.MainCamera.transform.Rotate(Vector3.up, UnityEngine.Random.Range(m_Stumble * -5.0f, m_Stumble * 5.0f));
		}
	}

	// Updates the cells we are going through and if we have a collide of some kind, we go boom
	void UpdateObstacles() {

		// We are currently at the end of a cell...move us to the next one and clear some flags as well
		if (GameData.PlayerTimer >= 1.0f) {
			// At the end of a cell: the turn is allowed again, 25 distance is added and the timer
			// goes back to 0. Any progress past 1 is dropped.
			m_HasTurned = false;

			GameData.AddDistanceToRun(25);
			GameData.PlayerTimer = 0.0f;
			m_PlayerPreviousCellDirection = GameData.PlayerCurrentCell.CellDirection;

			// A resurrection that saved the player on the cell just left is used up here. It is
			// counted for the run, and OnUsedResurrection ends it.
			if (GameData.PlayerCurrentCell.RezUsedOnCell == true) {
				GameData.ResurrectionsThisRun++;
				AchievementData.Achievements[13].Progress = 1;

				if (GameData.ResurrectionsThisRun == 2) {
					AchievementData.Achievements[22].Progress = 1;
				}

				OnUsedResurrection();
			}

			// The finished cell is kept so that leaving it can be scored below.
			stCell prevCell = GameData.PlayerCurrentCell;
			#region next cell assignment
			// Move us to the next cell
			switch (GameData.PlayerCurrentCell.CellDirection) {
			case enCellDir.North:
				GameData.PlayerCurrentCell = GameData.PlayerCurrentCell.NeighbourN;
				break;
			case enCellDir.East:
				GameData.PlayerCurrentCell = GameData.PlayerCurrentCell.NeighbourE;
				break;
			case enCellDir.West:
				GameData.PlayerCurrentCell = GameData.PlayerCurrentCell.NeighbourW;
				break;
			case enCellDir.South:
				GameData.PlayerCurrentCell = GameData.PlayerCurrentCell.NeighbourS;
				break;
			}
			#endregion

			// On leaving a chav bash stretch, each active chav not smashed counts as missed. The
			// combo goes back to 1 and all chavs are removed.
			if (prevCell.CellType == enCellType.ChavBash && GameData.PlayerCurrentCell.CellType != enCellType.ChavBash) {
				GameData.ChavsHit = 1;
				#region Increment missed chav counts
				foreach (Chav myChav in m_ChavManager.Chavs) {
					if (!myChav.Smashed && myChav.ChavActive) {
						Mission.AddProgressToMissions(MissionType.MissChavs, 1);
					}
				}
				#endregion
				m_ChavManager.DestroyAll();
			}


			// Leaving an obstacle cell alive counts as clearing it. DuckJump counts for both jump
			// and duck.
			if (prevCell.CellType == enCellType.JumpObstacle ||
				prevCell.CellType == enCellType.JumpGap ||
				prevCell.CellType == enCellType.DuckJump) {
				Mission.AddProgressToMissions(MissionType.JumpObstacle, 1);
			}

			if (prevCell.CellType == enCellType.DuckObstacle ||
				prevCell.CellType == enCellType.DuckJump) {
				Mission.AddProgressToMissions(MissionType.DuckObstacle, 1);
			}
		}

		// Make sure the current cell isnt undefined for some reason..reset it if it is...
		if (GameData.PlayerCurrentCell == null) {
			// With no current cell, the player falls back to the first cell facing North.
			GameData.PlayerCurrentCell = TempleRunClass.m_cells[0];
			m_PlayerDirection = enCellDir.North;
			m_PlayerNextDirection = enCellDir.North;
			m_PlayerPreviousCellDirection = enCellDir.North;
		} else {		// Mark the current cell as visited
			GameData.PlayerCurrentCell.Visited = true;
		}

		// Handle collisions only if invincibility/sprinting/timeslow are off
		if (!GameData.IsInvincible && !m_TimeScaleIncreaseActive && !GameData.IsSprinting && PlayerUpdateTimeMultiplier <= 1.0f && !GameData.IsBoosting && !GameData.IsSuperBoosting) {
			// Determine other collision areas
			if (GameData.PlayerCurrentCell.ContainedCollisionAreas != null) {
				foreach (CellCollisionArea cca in GameData.PlayerCurrentCell.ContainedCollisionAreas) {
					// An area kills while the timer is inside [LengthStart, LengthEnd] and the
					// tilt inside [LeanStart, LeanEnd]. The exceptions are a jumpable area while
					// airborne and a duckable area while sliding.
					if (GameData.PlayerTimer >= cca.LengthStart &&
						GameData.PlayerTimer <= cca.LengthEnd &&
						m_tilt <= cca.LeanEnd &&
						m_tilt >= cca.LeanStart) {
						if (cca.Jumpable == false || m_PlayerJumpHeight <= 0.0f) {
							if (cca.Duckable == false || m_PlayerSlide <= 0.0f) {
								HitObstacle();
							}
						}
					}
				}
			}

			if (GameData.PlayerCurrentCell.CellType == enCellType.DuckJump) {
				// DuckJump needs a jump or a slide between 0.475 and 0.525. A stumble fails it
				// either way.
				if (GameData.PlayerTimer >= 0.475f && GameData.PlayerTimer <= 0.525f) {
					if ( (m_PlayerJumpHeight <= 0.0f &&	m_PlayerSlide <= 0.0f) || m_Stumble > 0) {
						if (GameData.IsResurrectionActive == false && GameData.IsSuperResurrectionActive == false) {
							KillPlayer(false);
						} else {
							GameData.PlayerCurrentCell.RezUsedOnCell = true;
						}
					}
				}
			}

			if (GameData.PlayerCurrentCell.CellType == enCellType.DuckObstacle) {
				// DuckObstacle needs a slide between 0.45 and 0.55.
				if (GameData.PlayerTimer >= 0.45f && GameData.PlayerTimer <= 0.55f) {
					if (m_PlayerSlide <= 0.0f	|| m_Stumble > 0) {
						if (GameData.IsResurrectionActive == false && GameData.IsSuperResurrectionActive == false) {
							KillPlayer(false);
						} else {
							GameData.PlayerCurrentCell.RezUsedOnCell = true;
						}
					}
				}
			}

			if (GameData.PlayerCurrentCell.CellType == enCellType.NonJump) {
				// NonJump needs the player on the ground between 0.45 and 0.55.
				if (GameData.PlayerTimer >= 0.45f && GameData.PlayerTimer <= 0.55f) {
					if (m_PlayerJumpHeight > 0.0f || m_Stumble > 0) {
						if (GameData.IsResurrectionActive == false && GameData.IsSuperResurrectionActive == false) {
							KillPlayer(false);
						} else {
							GameData.PlayerCurrentCell.RezUsedOnCell = true;
						}
					}
				}
			}

			if (GameData.PlayerCurrentCell.CellType == enCellType.JumpObstacle) {
				// The window is only 0.02 wide. At speed 0.55 with 1/60 s steps the timer moves
				// about 0.0092 per step, so about two steps land inside it.
				if (GameData.PlayerTimer >= 0.49f && GameData.PlayerTimer <= 0.51f) {
					if (m_PlayerJumpHeight <= 0.0f	|| m_Stumble > 0) {
						if (GameData.IsResurrectionActive == false && GameData.IsSuperResurrectionActive == false) {
							KillPlayer(false);
						} else {
							GameData.PlayerCurrentCell.RezUsedOnCell = true;
						}
					}
				}
			}

			if (GameData.PlayerCurrentCell.CellType == enCellType.LedgeLeft) {
				// Between 0.3 and 0.6, a tilt of 0.05 or more (toward local right) kills on a
				// LedgeLeft cell unless the player is airborne. Stumble plays no part here.
				if (GameData.PlayerTimer >= 0.3f && GameData.PlayerTimer <= 0.6f && m_tilt >= 0.05f && m_PlayerJumpHeight <= 0.0f) {
					if (GameData.IsResurrectionActive == false && GameData.IsSuperResurrectionActive == false) {
						KillPlayer(false);
					} else {
						GameData.PlayerCurrentCell.RezUsedOnCell = true;
					}
				}
			}

			if (GameData.PlayerCurrentCell.CellType == enCellType.LedgeRight) {
				// Mirror of LedgeLeft: a tilt of -0.05 or less kills.
				if (GameData.PlayerTimer >= 0.3f && GameData.PlayerTimer <= 0.6f && m_tilt <= -0.05f && m_PlayerJumpHeight <= 0.0f) {
					if (GameData.IsResurrectionActive == false && GameData.IsSuperResurrectionActive == false) {
						KillPlayer(false);
					} else {
						GameData.PlayerCurrentCell.RezUsedOnCell = true;
					}
				}
			}

			if (GameData.PlayerCurrentCell.CellType == enCellType.JumpGap) {
				// JumpGap uses open bounds, 0.425 to 0.575, and a stumble fails it too.
				if (GameData.PlayerTimer > 0.425f && GameData.PlayerTimer < 0.575f) {
					if (m_PlayerJumpHeight <= 0.0f	|| m_Stumble > 0) {
						if (GameData.IsResurrectionActive == false && GameData.IsSuperResurrectionActive == false) {
							KillPlayer(false);
						} else {
							GameData.PlayerCurrentCell.RezUsedOnCell = true;
						}
					}
				}
			}
		}

		// Manage direction changing animations as well
		#region Change Player Direction
		if (GameData.PlayerTimer >= 0.5f && m_PlayerPreviousCellDirection != GameData.PlayerCurrentCell.CellDirection) {
			if (m_PlayerDirection != m_PlayerNextDirection) {
				m_PlayerDirection = m_PlayerNextDirection;
			}

			// Were we supposed to be moved to a cell but we werent for some reason and we are switching cells?...die
			if (m_PlayerDirection != GameData.PlayerCurrentCell.CellDirection && m_PlayerDirection != GameData.PlayerCurrentCell.CellDirectionSecondary) {

				if (GameData.IsResurrectionActive == false && GameData.IsSuperResurrectionActive == false) {
					PlayerTransform.Translate(Vector3.forward * 0.35f);

					if (m_PlayerJumpHeight > 0.0f) {
						KillPlayer(false);
					} else {
						KillPlayer(false);
					}

				} else {
					m_PlayerDirection = GameData.PlayerCurrentCell.CellDirection;
					m_PlayerNextDirection = m_PlayerDirection;
					GameData.PlayerCurrentCell.RezUsedOnCell = true;
				}
			} else {
				// At a fork the chosen branch becomes the cell's direction. The cell-end move then
				// follows it.
				if (GameData.PlayerCurrentCell.CellDirectionSecondary != enCellDir.None) {
					GameData.PlayerCurrentCell.CellDirection = m_PlayerDirection;
				}
			}
		}
		#endregion
	}

	void HitObstacle() {
		// Same rule as the inline checks: die, unless a resurrection is active, in which case the
		// cell is marked for UpdateObstacles to use up.
		if (GameData.IsResurrectionActive == false && GameData.IsSuperResurrectionActive == false) {
			KillPlayer(false);
		} else {
			GameData.PlayerCurrentCell.RezUsedOnCell = true;
		}
	}

	void UpdateJump(float dt) {
		// Handle our jumping up and down
		m_PlayerJumpHeight += m_PlayerJumpVelocity * (dt * (PlayerUpdateTimeMultiplier >= 1.0f ? 1.0f : PlayerUpdateTimeMultiplier));

		// Handle gravity!!
		if (m_PlayerJumpHeight <= 0.0f) {
			// We are on the ground - reset gravity
			m_PlayerJumpHeight = 0.0f;
			// On landing, height and speed go to 0 and the run clip may restart.
			m_PlayerJumpVelocity = 0.0f;

			OnAnimationFinished();
		} else {
			// We are in the air - continue falling
			m_PlayerJumpVelocity += -22f * (dt * (PlayerUpdateTimeMultiplier >= 1.0f ? 1.0f : PlayerUpdateTimeMultiplier));
		}

		// Raise the player by a share of the jump height
		Position.y += m_PlayerJumpHeight * 0.2f;
	}

	void UpdateSlide(float dt) {
		// Handle our sliding state
		if (m_PlayerSlide > 0.0f) {
			// The slide uses the same capped dt. Dust comes out while between 0.3 and 0.7 s are
			// left.
			m_PlayerSlide -= dt * (PlayerUpdateTimeMultiplier >= 1.0f ? 1.0f : PlayerUpdateTimeMultiplier);

			if (m_PlayerSlide > 0.3f && m_PlayerSlide < 0.7f) {
				SlideDustParticles.Emit(1);
			}
		} else {
			OnAnimationFinished();
		}
	}

	private void UpdatePosition(float dt) {

		#region Decorative


		#region Rotate if neccessary
		// yRotation is worked out only when the facing changes; yRotationDirection holds the last
		// facing converted.
		if (m_PlayerDirection != yRotationDirection) {
			switch (m_PlayerDirection) {
			case enCellDir.North:
				yRotation = 0f;
				break;
			case enCellDir.South:
				yRotation = 180.0f;
				break;
			case enCellDir.East:
				yRotation = 90.0f;
				break;
			case enCellDir.West:
				yRotation = 270.0f;
				break;
			}
			yRotationDirection = m_PlayerDirection;
		}
		#endregion

		#endregion

		// Position is rebuilt from the cell every step, so anything written to it between steps is
		// overwritten.
		Position = GameData.PlayerCurrentCell.CellPosition;

		// Maps progress to an offset along the facing: timer 0 gives -3, 0.5 gives 0 (the cell
		// centre) and 1 gives +3. Cells are 6 units long, and after a turn at 0.5 the body carries
		// on from the centre in the new direction.
		float movePlayer = GameData.PlayerTimer * 6.0f - 3.0f;

		switch (m_PlayerDirection) {
		case enCellDir.North:
			Position.z += movePlayer;
			break;
		case enCellDir.East:
			Position.x += movePlayer;
			break;
		case enCellDir.West:
			Position.x -= movePlayer;
			break;
		case enCellDir.South:
			Position.z -= movePlayer;
			break;
		}

		// Pitch stays at 0, so only the yaw from the facing rotates the body.
		float _targetRotation = 0f;

		// Make sure we are on the ground first....then handle jump calculation
		Position.y = 0.0f;

		// Jump is applied before the transform is written. The slide only changes timers and
		// effects.
		UpdateJump(dt);
		UpdateSlide(dt);

		PlayerTransform.position = Position;
		PlayerTransform.rotation = Quaternion.Euler(_targetRotation, yRotation, 0);

		// The look-at point copies the body's pose, then moves 0.1 forward and 0.25 up in its own
		// local axes.
		m_CameraTarget.transform.position = Position;
		m_CameraTarget.transform.rotation = Quaternion.Euler(_targetRotation, yRotation, 0);
		m_CameraTarget.transform.Translate(Vector3.forward * 0.1f);
		m_CameraTarget.transform.Translate(Vector3.up * 0.25f);
	}

	// Updates the player leaning based off the schem they used at the start of the session
	void UpdateLean(float dt) {
		// When tilting, we have to account for a few things:
		//	1) The current reading of the accelerometer, which could cause a full lean...so we slerp into it
		//	2) When we stop tilting, slowly drift to the middle...again, slerp into it
		#region Tilting Controls
		if (GameData.AllowTilting == true) {
			#region Tilting Controls
			if (m_Stumble <= 0) {

				// Each step adds accel.x × TiltSpeed × sensitivity × 60 × dt. For example, accel
				// 0.5 at full gain and sensitivity 1 adds about 0.0875 per 1/60 s step, which
				// reaches the 0.27 clamp in about four steps.
				m_TargetTilt = Input.acceleration.x * TiltSpeed * m_TiltMultiplier;
				m_tilt += m_TargetTilt * 60.0f * dt;
			}
			// Camera roll is -10 times the tilt, taken before the decay and clamp below.
			GameData.CameraZRotation = -m_tilt * 10.0f;

			// With no input, the tilt eases back to centre, losing 1.5 × scaled dt of its value
			// per step (2.5% at 1/60 s).
			m_tilt = Mathf.Lerp(m_tilt, 0.0f, dt * PlayerUpdateTimeMultiplier * 1.5f);

			m_tilt = Mathf.Clamp(m_tilt, -0.27f, 0.27f);

			// The offset is added after UpdatePosition reset the transform. m_tilt itself stays
			// sideways, but the translation does not build up from step to step.
			PlayerTransform.Translate(Vector3.right * m_tilt);
			m_CameraTarget.transform.Translate(Vector3.right * m_tilt * 1.0f);
			#endregion
		}
		#endregion

		// The shadow follows the body's ground position even when tilting is off.
		PlayerShadowTransform.position = new Vector3(PlayerTransform.position.x, 0.01f, PlayerTransform.position.z);
	}

	// Updates the coins that are being close to us
	void UpdateCoins(Vector3 playerPosition) {

		m_CoinCount = GameData.PlayerCurrentCell.m_Coins.Count;

		if (m_CoinCount > 0) {
			// Walks backwards because collected coins are removed from this list during the loop.
			for (int i = m_CoinCount - 1; i >= 0; i--) {
				Coin coin = GameData.PlayerCurrentCell.m_Coins[i];

				if (coin.IsActive) {
					// A coin is picked up within 0.1 in x and z (0.2 while the magnet runs) and
					// within 0.15 vertically.
					if ((Mathf.Abs(playerPosition.x - coin.Position.x)) <= 0.1f * (GameData.MagnetTimeRemaining <= 0.0f ? 1 : 2)) {
						if ((Mathf.Abs(playerPosition.z - coin.Position.z)) <= 0.1f * (GameData.MagnetTimeRemaining <= 0.0f ? 1 : 2) && (Mathf.Abs(playerPosition.y - coin.Position.y)) <= 0.15f) {
							GameData.AddCoinsToRun(coin.MonetaryValue);
							NMenuManager.Manager.UpdateCoinDisplay();
							GameData.CoinHUDString = GameData.CoinsCollectedOnRun.ToString();
							GameData.AddScoreToRun(10 * GameData.GetCurrentInGameMultiplier());
							// The coin leaves the cell's list before the manager destroys it, so
							// later steps do not see it again.
							GameData.PlayerCurrentCell.m_Coins.RemoveAt(i);
							CoinManager.DestroyCoin(coin, CoinDestroyReason.PLAYER_PICKUP);
							AudioManager.Manager.PlaySound(AudioManager.Manager.MoneyChing);
							// Each coin fills the multiplier bar by 0.01, so about 100 coins raise
							// ScoreCoinMultiplier by one and light the glow for 3 s.
							GameData.MultiplierHeight += 0.01f;
							if (GameData.MultiplierHeight >= 1.00f) {
								GameData.MultiplierHeight = 0.0f;
								GameData.ScoreCoinMultiplier++;
								GameData.MultiplierGlowTime = 3.0f;
								NMenuManager.Manager.UpdateMultiplierDisplay();
							}

							if (!GameConstants.screenshotMode) {
								CoinParticles.Emit(1);
							}
						}
					}
				}
			}
		}
	}

	// Updates the chavs that are being close to us
	void UpdateChavs(Vector3 playerPosition) {
		// Chavs waiting to spawn are counted as spawned once the player is in a chav bash cell.
		if (GameData.PlayerCurrentCell.CellType == enCellType.ChavBash && GameData.ChavsAboutToSpawn > 0) {
			GameData.ChavsSpawned += GameData.ChavsAboutToSpawn;
			GameData.ChavsAboutToSpawn = 0;
		}

		m_ChavCount = m_ChavManager.Chavs.Count;

		if (m_ChavCount > 0) {
			for (int i = m_ChavCount - 1; i >= 0; i--) {
				Chav myChav = m_ChavManager.Chavs[i];

				if (myChav.gameObject.activeSelf) {
					// The attack zone is stretched along the running axis: 0.1 across and 0.75
					// along. The attack clip therefore starts up to 0.75 ahead, and only once per
					// chav.
					bool runsNorthSouth = false;
					if (GameData.PlayerCurrentCell.CellDirection == enCellDir.North || GameData.PlayerCurrentCell.CellDirection == enCellDir.South) {
						runsNorthSouth = true;
					}

					if ((Mathf.Abs(playerPosition.x - myChav.Position.x)) < (runsNorthSouth ? 0.1f : 0.75f)) {
						if ((Mathf.Abs(playerPosition.z - myChav.Position.z)) < (runsNorthSouth ? 0.75f : 0.1f) && (Mathf.Abs(playerPosition.y - myChav.Position.y)) < 0.15f) {
							if (myChav.AttackAnimationApplied == false) {
								myChav.AttackAnimationApplied = true;

								AnimateAttack();
							}
						}
					}

					// The smash itself needs the chav within 0.1 on every axis. Each chav is
					// smashed only once.
					if (Mathf.Abs(playerPosition.x - myChav.Position.x) < 0.1f && Mathf.Abs(playerPosition.z - myChav.Position.z) < 0.1f &&
						Mathf.Abs(playerPosition.y - myChav.Position.y) < 0.1f && myChav.Smashed == false) {
						myChav.Smashed = true;
						myChav.animation.Play("death");
						// Score is the combo × 50 × in-game multiplier × punk multiplier, and the
						// combo grows after each smash. At multiplier 2 and punk 1 a streak scores
						// 100, 200, 300.
						GameData.AddScoreToRun(GameData.ChavsHit * (50 * GameData.GetCurrentInGameMultiplier()) * PlayerData.PunkPointMultiplier);
						GameData.ChavsHit++;
						GameData.ChavsBashedOnRun++;

						Mission.AddProgressToMissions(MissionType.HitChavs, 1);

						// Coins and particles are 2 × punk × Cupid multipliers, truncated. For
						// example 1.5 and 1 give 3.
						CoinParticles.Emit((int)(2*PlayerData.PunkCoinMultiplier*PlayerData.CupidCoinMultiplier));
						// A smash fills the multiplier bar twice as fast as a coin, 0.02 each.
						GameData.MultiplierHeight += 0.02f;
						if (GameData.MultiplierHeight >= 1.0f) {
							GameData.MultiplierHeight = 0.0f;
							GameData.ScoreCoinMultiplier++;
							GameData.MultiplierGlowTime = 3.0f;
							NMenuManager.Manager.UpdateMultiplierDisplay();
						}
						GameData.AddCoinsToRun((int)(2*PlayerData.PunkCoinMultiplier*PlayerData.CupidCoinMultiplier));
						NMenuManager.Manager.UpdateCoinDisplay();
						GameData.CoinHUDString = GameData.CoinsCollectedOnRun.ToString();
						// Chavs with index 1 use the female death sound. Every other index uses
						// the male one.
						if (myChav.index == 1) {
							AudioManager.PlayFemaleDeath();
						} else {
							AudioManager.PlayMaleDeath();
						}
					}
				}
			}
		}
	}

	// Updates the powerups that are walking along
	private void UpdatePowerUpCollisions(Vector3 playerPosition) {
		// Only the current cell's powerup is tested, and it needs the player within 0.1 on every
		// axis.
		if (GameData.PlayerCurrentCell.PowerUp == null) {
			return;
		}

		Vector3 powerupPos = GameData.PlayerCurrentCell.PowerUp.mesh.transform.position;

		if (Mathf.Abs(playerPosition.x - powerupPos.x) < 0.1f && Mathf.Abs(playerPosition.z - powerupPos.z) < 0.1f && Mathf.Abs(playerPosition.y - powerupPos.y) < 0.1f) {
			PowerUpType type = GameData.PlayerCurrentCell.PowerUp.type;

			switch (type) {
			case PowerUpType.SlowTime:
				Mission.AddProgressToMissions(MissionType.PowerupSlowTime, 1);
				Mission.AddProgressToMissions(MissionType.Powerups, 1);
				GameData.TimeSlowRemaining = PlayerData.SlowTime;
				break;
			case PowerUpType.CoinMultiplier:
				Mission.AddProgressToMissions(MissionType.PowerupCoinMultiplier, 1);
				Mission.AddProgressToMissions(MissionType.Powerups, 1);
				// Multiplies the coins already collected this run by the level's amount, adding
				// the difference. For example 40 coins at 1.5 adds 20.
				GameData.AddCoinsToRun((int)(GameData.CoinsCollectedOnRun * PlayerData.CoinMultiplierAmounts[GameData.CoinMultiplierLevel]) - GameData.CoinsCollectedOnRun);
				GameData.CoinHUDString = GameData.CoinsCollectedOnRun.ToString();
				break;
			case PowerUpType.Sprint:
				Mission.AddProgressToMissions(MissionType.PowerupSprint, 1);
				Mission.AddProgressToMissions(MissionType.Powerups, 1);
				// The run distance and the pickup mark both become the distance minus the pet's
				// PowerupDistance stat. Sprint then lasts while distance − mark stays below
				// SprintDistances[SprintLevel].
				GameData.SprintDistancePickup = GameData.DistanceThisRun = GameData.DistanceThisRun - Pet.GetStat("PowerupDistance");
				SetPlayerAsPowered();
				break;
			case PowerUpType.Invincibility:
				Mission.AddProgressToMissions(MissionType.PowerupInvincibility, 1);
				Mission.AddProgressToMissions(MissionType.Powerups, 1);
				GameData.InvincibilityDistancePickup = GameData.DistanceThisRun = GameData.DistanceThisRun - Pet.GetStat("PowerupDistance");
				SetPlayerAsPowered();
				break;
			case PowerUpType.Magnet:
				Mission.AddProgressToMissions(MissionType.PowerupMagnet, 1);
				Mission.AddProgressToMissions(MissionType.Powerups, 1);
				GameData.MagnetTimeRemaining = PlayerData.MagnetTime;
				m_PowerupBillboard.renderer.enabled = true;
				m_MagnetFlashing = false;
				break;
			case PowerUpType.TripleValue:
				// Only records where the pickup happened.
				GameData.TripleValueDistancePickup = GameData.DistanceThisRun;
				break;
			case PowerUpType.DailyTaskLetter:
				DailyTaskManager.Manager.AwardLetter();
				break;
			case PowerUpType.MysteryBoxToken:
				GameData.hasGotMysteryBoxTokenThisRun = true;
				break;
			case PowerUpType.CollectablesCharacter:
				CollectRotate.StartRotation();
				CollectSparkle.gameObject.SetActive(true);
				NMenuManager.Manager.GetCollectablesMenu().AddCollectable();
				GameData.hasGotCollectableThisRun = true;
				break;
			}

			GameData.PowerupsCollected++;

			PowerupStarsParticles.Emit(20);
			AudioManager.Manager.PlaySound(AudioManager.Manager.Powerup);
			NMenuManager.Manager.UpdateCoinDisplay();

			// The magnet billboard takes the pickup's material so it shows that powerup's look.
			if (m_PowerupBillboard != null && GameData.PlayerCurrentCell.PowerUp.type == PowerUpType.Magnet) {
				m_PowerupBillboard.renderer.material = GameData.PlayerCurrentCell.PowerUp.mesh.renderer.material;
			}

			// Any pickup recycles and clears the powerup on every cell. Collecting one removes all
			// the others on the track.
			for (int i = 0; i < TempleRunClass.m_cells.Count; i++) {
				if (TempleRunClass.m_cells[i].PowerUp != null) {
					PoolingManager.Recycle(TempleRunClass.m_cells[i].PowerUp.mesh);
					TempleRunClass.m_cells[i].PowerUp = null;
				}
			}
		}
	}

	IEnumerator FlashObject(GameObject obj, float time) {
		// Toggles the standard wing renderer every `time` seconds until m_WingsFlashing is
		// cleared. The renderer may end up on or off, which is why the timers hide it explicitly.
		Renderer wingRender = m_WingsInstance.GetComponentInChildren<SkinnedMeshRenderer>();

		if (wingRender != null) {
			while (m_WingsFlashing == true) {
				wingRender.enabled = !wingRender.enabled;
				yield return new WaitForSeconds(time);
			}
		}
	}

	IEnumerator FlashShield(float time) {
		// Shield blink loop. All three shield timers share m_ShieldFlashing, so only one blink
		// coroutine runs at a time.
		Renderer shieldRenderer = m_ShieldInstance.GetComponent<Renderer>();

		while (m_ShieldFlashing == true) {
			shieldRenderer.enabled = !shieldRenderer.enabled;
			yield return new WaitForSeconds(time);
		}
	}

	IEnumerator FlashMagnet(float time) {
		// Magnet blink loop. It ends when the flag clears or the billboard has no renderer.
		Renderer magnetRenderer = m_PowerupBillboard.GetComponent<Renderer>();

		while (m_MagnetFlashing == true && magnetRenderer != null) {
			magnetRenderer.enabled = !magnetRenderer.enabled;
			yield return new WaitForSeconds(time);
		}
	}

	// Updates the state of our powerup effects
	private void UpdatePowerupEffects(float dt) {
		// Spins 10 degrees per step with no dt, so the spin speed depends on how many slices run.
		// playerFacingPowered records whether any effect is holding the multiplier this step.
		m_ShieldInstance.transform.Rotate(0.0f, 10.0f, 0.0f);
		bool playerFacingPowered = false;

		// Decrement time for our time powerup
		if (GameData.TimeSlowRemaining > 0.0f) {
			playerFacingPowered = true;
			GameData.TimeSlowRemaining -= dt;
			// Slow time brings the multiplier down by 0.32 per second to a floor of 0.4, about 1.9
			// s from 1.0.
			if (PlayerUpdateTimeMultiplier > 0.40f) {
				PlayerUpdateTimeMultiplier -= 0.32f * dt;
				if (PlayerUpdateTimeMultiplier < 0.4f) {
					PlayerUpdateTimeMultiplier = 0.4f;
				}
			}
		}

		// Track for our sprint powerup
		if (GameData.DistanceThisRun - GameData.SprintDistancePickup < PlayerData.SprintDistances[GameData.SprintLevel]) {
			playerFacingPowered = true;
			GameData.IsSprinting = true;

			// Start flashing
			if ((GameData.DistanceThisRun - GameData.SprintDistancePickup) > PlayerData.SprintDistances[GameData.SprintLevel] - 100 && m_ShieldFlashing == false) {
				m_ShieldFlashing = true;
				StartCoroutine(FlashShield(0.1f));
			}

			// Sprint raises the multiplier by 0.6 per second to a cap of 2.0, about 1.7 s from
			// 1.0.
			if (PlayerUpdateTimeMultiplier < 2) {
				PlayerUpdateTimeMultiplier += 0.6f * dt;
				if (PlayerUpdateTimeMultiplier > 2.0f) {
					PlayerUpdateTimeMultiplier = 2.0f;
				}
			}
		} else {
			// The sprint flag drops only after 0.7 of a cell. The shield is hidden only if no
			// other shielding effect remains.
			if (GameData.PlayerTimer > 0.7f) {
				GameData.IsSprinting = false;

				if (GameData.IsInvincible == false && GameData.IsBoosting == false && GameData.IsSuperBoosting == false && m_ShieldFlashing == true) {
					m_ShieldFlashing = false;
					m_ShieldInstance.renderer.enabled = false;
				}
			}
		}

		// Track for our boosts
		if (GameData.IsBoosting == true || GameData.IsSuperBoosting == true) {
			playerFacingPowered = true;

			if (PlayerUpdateTimeMultiplier < 2.0) {
				PlayerUpdateTimeMultiplier += 0.6f * dt;
				if (PlayerUpdateTimeMultiplier > 2.0f) {
					PlayerUpdateTimeMultiplier = 2.0f;
				}
			}

			// Start flashing
			if (GameData.IsBoosting == true) {
				// Boost distances are absolute marks compared directly with DistanceThisRun. The
				// shield blinks within 100 of the mark.
				if (GameData.DistanceThisRun >= (PlayerData.BoostDistance - 100) && m_ShieldFlashing == false) {
					m_ShieldFlashing = true;
					StartCoroutine(FlashShield(0.1f));
				}
			}

			if (GameData.IsSuperBoosting == true) {
				if (GameData.DistanceThisRun >= (PlayerData.SuperBoostDistance - 100) && m_ShieldFlashing == false) {
					m_ShieldFlashing = true;
					StartCoroutine(FlashShield(0.1f));
				}
			}

			// At the boost mark the distance is clamped to the mark, the shield is hidden and run
			// speed is set to 0.65.
			if (GameData.IsBoosting == true && GameData.DistanceThisRun >= PlayerData.BoostDistance) {
				GameData.IsBoosting = false;
				GameData.DistanceThisRun = PlayerData.BoostDistance;
				m_ShieldFlashing = false;
				m_ShieldInstance.renderer.enabled = false;
				GameData.PlayerRunSpeed = 0.65000004f;
			} else {
				// Adds 25 distance per second through the fraction carry. At 1/60 s each step adds
				// 0.4167, so a whole unit goes in roughly every 2.4 steps.
				m_BoostDistanceFraction += 25f * dt;
				GameData.AddDistanceToRun((int)m_BoostDistanceFraction);
				m_BoostDistanceFraction -= (int)m_BoostDistanceFraction;
				GameData.PlayerRunSpeed = GameData.PlayerRunSpeed;
			}

			if (GameData.IsSuperBoosting == true && GameData.DistanceThisRun >= PlayerData.SuperBoostDistance) {
				GameData.IsSuperBoosting = false;
				GameData.DistanceThisRun = PlayerData.SuperBoostDistance;
				m_ShieldFlashing = false;
				m_ShieldInstance.renderer.enabled = false;
				// The super boost ends at 0.8 run speed. Until then it adds (int)(100 × dt) per
				// step, which is 1 at 1/60 s.
				GameData.PlayerRunSpeed = 0.8000001f;
			} else {
				GameData.AddDistanceToRun((int)(100f * dt));
				GameData.PlayerRunSpeed = GameData.PlayerRunSpeed;
			}
		} // Make sure we dont have any fractions left if we do the full powerups...
		else {
			// With no boost running, the distance goes through AVUtility.RoundToNumber with 25 on
			// every step.
			GameData.DistanceThisRun = AVUtility.RoundToNumber(GameData.DistanceThisRun, 25);
		}

		// Track for our shield
		if (GameData.DistanceThisRun - GameData.InvincibilityDistancePickup < PlayerData.InvincibilityDistance) {
			// Invincibility works like sprint: distance − pickup mark against
			// InvincibilityDistance, with a blink in the last 100.
			if (GameData.DistanceThisRun - GameData.InvincibilityDistancePickup > PlayerData.InvincibilityDistance - 100 && m_ShieldFlashing == false) {
				m_ShieldFlashing = true;
				StartCoroutine(FlashShield(0.1f));
			}

			GameData.IsInvincible = true;
			playerFacingPowered = true;
		} else {
			// Invincibility, like sprint, only ends after 0.7 of a cell. The shield stays if
			// sprint or a boost still needs it.
			if (GameData.PlayerTimer > 0.7f) {
				GameData.IsInvincible = false;

				if (GameData.IsSprinting == false && GameData.IsBoosting == false && GameData.IsSuperBoosting == false && m_ShieldFlashing == true) {
					m_ShieldFlashing = false;
					m_ShieldInstance.renderer.enabled = false;
				}
			}
		}

		// Check our magnet and pull the coins in if it is active
		if (GameData.MagnetTimeRemaining > 0.0f) {
			// Start flashing
			if (GameData.MagnetTimeRemaining < 3.0f && m_MagnetFlashing == false) {
				// The magnet blinks in its last 3 s and pulls coins while any time is left. At 0
				// the billboard is hidden.
				m_MagnetFlashing = true;
				StartCoroutine(FlashMagnet(0.1f));
			}

			GameData.MagnetTimeRemaining -= dt;
			UpdateMagnetPowerup();
		} else {
			m_PowerupBillboard.renderer.enabled = false;
			m_MagnetFlashing = false;
		}

		// With no effect active, the multiplier returns toward 1.0: up by 0.32 per second from
		// below, down by 0.6 per second from above, clamped at 1.0 both ways.
		if (playerFacingPowered == false) {
			if (PlayerUpdateTimeMultiplier < 1.0f) {
				PlayerUpdateTimeMultiplier += 0.32f * dt;
				if (PlayerUpdateTimeMultiplier > 1.0f) {
					PlayerUpdateTimeMultiplier = 1.0f;
				}
			}


			if (PlayerUpdateTimeMultiplier > 1.0f) {
				PlayerUpdateTimeMultiplier -= 0.60f * dt;
				if (PlayerUpdateTimeMultiplier < 1.0f) {
					PlayerUpdateTimeMultiplier = 1.0f;
				}
			}
		}
	}

	// Sets the player to powered after we pickup in our portal gun...
	public void SetPlayerAsPowered() {
		// Only shows the shield. Its hiding is left to the sprint, boost and invincibility timers.
		m_ShieldInstance.renderer.enabled = true;
	}

	private void UpdateMagnetPowerup() {
		Vector3 playerPos = PlayerTransform.position;

		// Each active coin on the current cell moves 0.15 toward the body every step, with no dt.
		// Together with the doubled pickup radius in UpdateCoins, this draws them in quickly.
		for (int i = 0; i < GameData.PlayerCurrentCell.m_Coins.Count; i++) {
			Coin coin = GameData.PlayerCurrentCell.m_Coins[i];

			if (coin.IsActive) {
				Vector3 diff = playerPos - coin.m_ObjectTransform.position;

				coin.Position += diff.normalized * 0.15f;
				coin.transform.position = coin.Position;
			}
		}
	}

	// Forces the player to die...
	public void KillPlayer(bool forceDeath) {
		// Credits the part of the cell covered: a timer of 0.6 adds 15 distance.
		GameData.AddDistanceToRun((int)(GameData.PlayerTimer * 25));

		// Should we force a death or just die after a small amount of wait time?
		if (forceDeath) {
			Mission.ResetOneRunMissions();
			ResetPlayerData();
			SaveToPrefs();

			DailyTaskManager.Manager.Save();

			CleanupPlayerObjects();
		} else {
			StartCoroutine(PlayDeathAnimation());
		}
	}

	public void SaveToPrefs() {
		// Copies the run's consumable counts back to the saved player data.
		PlayerData.DoubleJump = GameData.DoubleJumpQuantity;
		PlayerData.Resurrection = GameData.ResurrectionQuantity;
		PlayerData.Boost = GameData.BoostQuantity;
		PlayerData.SuperBoost = GameData.SuperBoostQuantity;
	}

	private IEnumerator PlayDeathAnimation() {
		// Set before the first yield, so the live branch of UpdatePlayer stops on the very next
		// step.
		IsDead = true;

		// Determine which is the proper death animation to use
		enCellType lastCellType = GameData.PlayerCurrentCell.CellType;
		// Dying at a jump gap or obstacle uses the forward dive. Other deaths splat, with the
		// cell's own sound or the default splat.
		if (lastCellType == enCellType.JumpGap || lastCellType == enCellType.JumpObstacle) {
			DiveAnimation();
		} else {
			AnimateSplatDeath();
			if (GameData.PlayerCurrentCell.DeathSoundEffect != null) {
				AudioManager.Manager.PlaySound(GameData.PlayerCurrentCell.DeathSoundEffect);
			} else
				AudioManager.Manager.PlaySound(AudioManager.Manager.Splat);
		}
		yield return new WaitForSeconds(1.6f);

		// After 1.6 s, an active resurrection revives the player. Otherwise the gem prompt appears
		// outside the tutorial when gems are in use, or the run goes to the death menu.
		if (GameData.IsResurrectionActive == true || GameData.IsSuperResurrectionActive == true) {
			GameData.PlayerCurrentCell.RezUsedOnCell = true;
			OnMenuResurrect();
		} else {
			if (!GameData.IsInTutorial && GameConstants.UsingGems()) {
				OpenResurrectionPrompt();
			} else {
				SendToDeathMenu();
			}
		}
	}

	public void ResetPlayerData() {
		GameData.IsResurrectionActive = false;
		GameData.IsSuperResurrectionActive = false;
		m_ChavManager.DestroyAll();

		if (m_PowerupBillboard != null && m_PowerupBillboard.renderer != null) {
			m_PowerupBillboard.renderer.enabled = false;
		}

		GameData.MagnetTimeRemaining = 0.0f;
		// A mark of -10000 puts distance − mark at least 10000 above the run distance. This closes
		// the sprint and invincibility windows in UpdatePowerupEffects.
		GameData.SlowTimePickup = -10000;
		GameData.SprintDistancePickup = -10000;
		GameData.InvincibilityDistancePickup = -10000;
		GameData.TripleValueDistancePickup = -10000;
		GameData.IsBoosting = false;
		GameData.IsSuperBoosting = false;
		GameData.ChavTilesRemaining = 0;
		GameData.ChavTimeUntilAvailable = 10.0f;
		GameData.TimeSlowRemaining = 0.0f;
		m_tilt = 0.0f;
		m_PlayerJumpHeight = 0.0f;
		m_PlayerJumpVelocity = 0.0f;
		m_Stumble = 0.0f;
		m_PlayerSlide = 0.0f;
		GameData.BoughtResurrectionsThisRun = 0;

		IsDead = true;
		m_IsInResurrectionMenu = false;

		// Leaves IsDead false, which is why SendToDeathMenu sets it true again after calling this
		// method.
		IsDead = false;

		rollingForward = false;
		// Clears queued forced tiles so the next run starts without them.
		GameData.TileForceSpawnList.Clear();
	}

	public void SendToDeathMenu() {
		
		// Runs of 750 or less add one to this achievement's progress.
		if (GameData.DistanceThisRun <= 750) {
			AchievementData.Achievements[10].Progress++;
		}

		Mission.ResetOneRunMissions();

		ResetPlayerData();
		NMenuManager.Manager.OnDeathMenuShow();
		GameData.GameState = GameState.Death;
		IsDead = true;
		// Cleanup nulls m_PlayerObject, so the next CreatePlayer rebuilds everything instead of
		// returning early.
		CleanupPlayerObjects();

		SavePlayerData();
		PlayerData.SaveAll();
	}

	public void OnMenuResurrect() {
		StartCoroutine(WaitForResurrection());
	}

	IEnumerator WaitForResurrection() {
		// A 0.5 s white flash covers the revive. The player is then brought back facing the
		// current cell, and new cells are built ahead.
		NMenuManager.Manager.OpenResurrectionWhiteBack();
		yield return new WaitForSeconds(0.5f);
		NMenuManager.Manager.CloseResurrectionWhiteBack();

		m_IsInResurrectionMenu = false;

		IsDead = false;
		rollingForward = false;

		ActivatePaidResurrection();
		TempleRunClass.CreateResurrectionCells();
	}

	public void OpenResurrectionPrompt() {
		// Freezes UpdatePlayer until WaitForResurrection clears the flag or the run ends.
		m_IsInResurrectionMenu = true;

		NMenuManager.Manager.OpenResurrectionMenu();
	}

	public void SavePlayerData() {
		// Save our statistics & highscore
		PlayerData.TotalDistance += GameData.DistanceThisRun;
		PlayerData.TotalCoins += GameData.CoinsCollectedOnRun;

		if (PlayerData.MostCoins < GameData.CoinsCollectedOnRun) {
			PlayerData.MostCoins = GameData.CoinsCollectedOnRun;
		}

		if (PlayerData.FurthestDistance < GameData.DistanceThisRun) {
			PlayerData.FurthestDistance = GameData.DistanceThisRun;
			AVAndroidInterface.GooglePlay.UpdateLeaderboard(AGTheme.CurrentTheme.LeaderboardAndroidID, PlayerData.FurthestDistance);
		}

		// Save our coins
		PlayerData.Coins += GameData.CoinsCollectedOnRun;
		// Coins from the run go into the spendable balance right away.
		GameData.CoinsToSpend = PlayerData.Coins;

		DailyTaskManager.Manager.Save();


		PlayerData.DoubleJump = GameData.DoubleJumpQuantity;
		PlayerData.Resurrection = GameData.ResurrectionQuantity;
		PlayerData.Boost = GameData.BoostQuantity;
		PlayerData.SuperBoost = GameData.SuperBoostQuantity;

		AwardAchievements();
		AchievementData.SaveAchievements();
		Mission.AddProgressToMissions(MissionType.Die, 1);
		Mission.SaveAll();

		if (PlayerData.BestScore < GameData.ScoreThisRun) {
			PlayerData.BestScore = GameData.ScoreThisRun;
			GameData.BestScore = (int)GameData.ScoreThisRun;
			GameData.HitHighscore = true;
			AVAndroidInterface.GooglePlay.UpdateLeaderboard("YOUR_LEADERBOARD_ID", GameData.BestScore);
		}

		if (AVFacebookManager.Instance().SupportedPlatforms()) {
			AVFacebookManager.Instance().PublishScore(GameData.BestScore);
		}
	}

	private void CleanupPlayerObjects() {
		if (m_WingsInstance != null) {
			// Each object goes back to the pool and its reference is nulled. Nulling
			// m_PlayerObject is what lets CreatePlayer run its full setup again.
			PoolingManager.Recycle(m_WingsInstance);
			m_WingsInstance = null;
		}
		if (m_WingsOrangeInstance != null) {
			PoolingManager.Recycle(m_WingsOrangeInstance);
			m_WingsOrangeInstance = null;
		}
		if (m_PlayerShadow != null) {
			PoolingManager.Recycle(m_PlayerShadow);
			m_PlayerShadow = null;
			PlayerShadowTransform = null;
		}

		if (m_PowerupBillboard != null) {
			PoolingManager.Recycle(m_PowerupBillboard);
			m_PowerupBillboard = null;
		}

		if (m_ShieldInstance != null) {
			PoolingManager.Recycle(m_ShieldInstance);
			m_ShieldInstance = null;
		}

		if (m_CameraTarget != null) {
			PoolingManager.Recycle(m_CameraTarget);
			m_CameraTarget = null;
			m_CameraTargetTransform = null;
		}

		if (m_PlayerObject != null) {
			PoolingManager.Recycle(m_PlayerObject);
			m_PlayerObject = null;
		}
	}

	private void DiveAnimation() {
		if (GameData.PlayerCurrentCell.DeathSoundEffect != null) {
			AudioManager.Manager.PlaySound(GameData.PlayerCurrentCell.DeathSoundEffect);
		}

		AudioManager.Manager.PlaySound(AudioManager.Manager.GranTripSplat);

		AnimateTripDeath();

		// Starts the roll in UpdatePlayer. An upward speed of 1.5 against 5 per second of fall
		// rises about 0.22 before the body comes down and is held at ground level.
		rollingForward = true;
		deathYVel = 1.5f;
	}

	private IEnumerator KillPlayer(float timeTillMenu) {
		// Waits, then goes straight to the death menu, skipping the resurrection paths.
		yield return new WaitForSeconds(timeTillMenu);

		SendToDeathMenu();
	}

	#region Achievements
	void AwardAchievements() {

		if (GameData.DistanceThisRun >= 500) {
			AchievementData.Achievements[0].Progress = 1;
		}

		if (GameData.CoinsCollectedOnRun >= 100) {
			AchievementData.Achievements[1].Progress = 1;
		}

		if (GameData.ScoreThisRun >= 25000) {
			AchievementData.Achievements[2].Progress = 1;
		}

		if (GameData.DistanceThisRun >= 1000) {
			AchievementData.Achievements[3].Progress = 1;
		}


		if (GameData.CoinsCollectedOnRun >= 250) {
			AchievementData.Achievements[5].Progress = 1;
		}

		if (GameData.ScoreThisRun >= 50000) {
			AchievementData.Achievements[6].Progress = 1;
		}

		if (GameData.ScoreCoinMultiplier >= 4) {
			AchievementData.Achievements[7].Progress = 1;
		}

		if (GameData.DistanceThisRun >= 2500) {
			AchievementData.Achievements[8].Progress = 1;
		}


		if (GameData.CoinsCollectedOnRun >= 500) {
			AchievementData.Achievements[9].Progress = 1;
		}

		if (GameData.ScoreThisRun >= 100000) {
			AchievementData.Achievements[15].Progress = 1;
		}

		if (GameData.CoinsCollectedOnRun >= 750) {
			AchievementData.Achievements[16].Progress = 1;
		}

		if (GameData.DistanceThisRun >= 5000) {
			AchievementData.Achievements[20].Progress = 1;
		}

		if (GameData.ScoreThisRun >= 250000) {
			AchievementData.Achievements[21].Progress = 1;
		}

		if (GameData.CoinsCollectedOnRun >= 1000) {
			AchievementData.Achievements[23].Progress = 1;
		}

		if (GameData.ScoreThisRun >= 500000) {
			AchievementData.Achievements[24].Progress = 1;
		}

		if (GameData.ScoreThisRun >= 1000000) {
			AchievementData.Achievements[27].Progress = 1;
		}

		if (GameData.CoinsCollectedOnRun >= 2500) {
			AchievementData.Achievements[28].Progress = 1;
		}

		if (GameData.DistanceThisRun >= 10000) {
			AchievementData.Achievements[31].Progress = 1;
		}

		if (GameData.CoinsCollectedOnRun >= 5000) {
			AchievementData.Achievements[32].Progress = 1;
		}

		if (GameData.ScoreThisRun >= 2500000) {
			AchievementData.Achievements[33].Progress = 1;
		}

		if (GameData.ScoreThisRun >= 5000000) {
			AchievementData.Achievements[34].Progress = 1;
		}

		if (GameData.ScoreThisRun >= 10000000) {
			AchievementData.Achievements[36].Progress = 1;
		}
	}

	void AwardAchievementsBeforeEnd() {
		AwardAchievements();

		// In-run conditions that rely on something not having happened yet, such as no coins or no
		// chavs bashed by a given distance.
		if (GameData.DistanceThisRun >= 500 && GameData.CoinsCollectedOnRun <= 0) {
			AchievementData.Achievements[4].Progress = 1;
		}

		if (GameData.DistanceThisRun >= 2000 && GameData.ChavsBashedOnRun <= 0) {
			AchievementData.Achievements[11].Progress = 1;
		}

		// With no chavs spawned, both counts are 0, so this condition holds at 2000 distance.
		if (GameData.DistanceThisRun >= 2000 && GameData.ChavsBashedOnRun >= GameData.ChavsSpawned) {
			AchievementData.Achievements[12].Progress = 1;
		}

		if (GameData.IsBoosting || GameData.IsSuperBoosting) {
			AchievementData.Achievements[17].Progress = 1;
		}

		if (GameData.DistanceThisRun >= 1000 && GameData.CoinsCollectedOnRun <= 0) {
			AchievementData.Achievements[18].Progress = 1;
		}

		if (GameData.CoinsCollectedOnRun >= 500 && GameData.CoinsMissed <= 0) {
			AchievementData.Achievements[19].Progress = 1;
		}

		if (GameData.ScoreThisRun >= 1000000 && GameData.PowerupsCollected <= 0) {
			AchievementData.Achievements[35].Progress = 1;
		}
	}
	#endregion
	#endregion

}
