/*
 * Holds a fixed, indexed table of achievements and the static logic that loads, updates, counts
 * and reports their progress. Each Achievement's Progress setter is the single gate: it ignores
 * writes once the goal is reached, and the write that reaches the goal calls AwardAchievement.
 * LoadAchievements must run before play so that m_HasLoaded is set; until then, and while loading,
 * progress changes raise no notification and set no dirty flag. CheckAchievements derives several
 * entries from player and character data, SaveAchievements stores progress in PlayerPrefs under
 * index-based keys, and the send methods push completed entries to Facebook and Google Play.
 */
using UnityEngine;

public class AchievementData {
	
	/// <summary>
	/// One table entry, complete when Progress has reached Goal. Goal is 1 unless an entry sets it,
	/// so a single Progress = 1 completes most entries.
	/// </summary>
	public class Achievement {
		
		public string Title;
		public string Description;
		private int _Progress;
		/// <summary>
		/// Set by Progress writes made after loading. LoadAchievements clears it for restored
		/// entries, but saving does not clear it.
		/// </summary>
		public bool IsDirty;
		public int Goal = 1;
		public int Points;
		public string GCID = string.Empty;
		/// <summary>
		/// Entries below build this from m_GameCirclePrefix plus a lowercase, underscored name.
		/// </summary>
		public string GameCircleID = string.Empty;
		public string GooglePlayID = string.Empty;
		
		/// <summary>
		/// Writes are accepted only while progress is below Goal, so a completed entry stays fixed
		/// and is awarded once. For example, with Goal 50 and progress 49, setting 50 awards it,
		/// and a later set of 60 is ignored, leaving 50.
		/// </summary>
		public int Progress {
			get { return _Progress;}
			set {
				if (_Progress < Goal) {
					// if we are loading at the moment dont set dirty
					if (m_HasLoaded) {
						IsDirty = true;
					}
					
					_Progress = value;
					
					// Checked after the store so that the write reaching the goal triggers the
					// award; AwardAchievement then decides whether to notify.
					if (_Progress >= Goal) {
						AwardAchievement(this);
					}
				}
			}
		}
		
		/// <summary>
		/// Lowercases the title, turns spaces into underscores and drops apostrophes and
		/// exclamation marks, keeping other characters. For example, "Banker's Wage" becomes
		/// "bankers_wage" and "Low-Paid Wage" becomes "low-paid_wage".
		/// </summary>
		public string GetFilename()
		{
			return Title.ToLower().Replace(" ", "_")
				.Replace("'", string.Empty).Replace ("!", string.Empty);
		}
	}
	
	/// <summary>
	/// PlayerPrefs key prefix: each entry's key is this text followed by its array index.
	/// </summary>
	private const string m_AchievementPrefix = "0xB16B00B5";
	private const string m_GameCenterPrefix = "com.angry.gran.running.ach.";
	private const string m_GameCirclePrefix = "agr_achievement_";
	
	// loading
	private static int m_Iterator;
	/// <summary>
	/// Shared static loop counter and length, reused by both the load loop and the save loop
	/// instead of locals.
	/// </summary>
	private static int m_AchievementCount;
	
    /// <summary>
    /// Array order matters. Save keys use the index, and CheckAchievements sets entries 14, 25, 26,
    /// 29 and 30 by position, so inserting or reordering entries moves stored progress and
    /// hard-coded awards onto other achievements.
    /// </summary>
    public static Achievement[] Achievements = new Achievement[] {
		new Achievement {
			Title = "Baby Steps",
			Description = "Ran 500 Meters",
			Points = 10,
			GCID = "babysteps",
			GameCircleID = m_GameCirclePrefix + "baby_steps",
			GooglePlayID = "CgkIlYrUstAfEAIQAA"
		},
		new Achievement {
			Title = "Easy Winnings",
			Description = "Collected 100 Coins",
			Points = 10,
			GCID = "easywinnings",
			GameCircleID = m_GameCirclePrefix + "easy_winnings",
			GooglePlayID = "CgkIlYrUstAfEAIQAQ"
		},
		new Achievement {
			Title = "Low Scorer",
			Description = "Scored 25,000 points",
			Points = 10,
			GCID = "lowscorer",
			GameCircleID = m_GameCirclePrefix + "low_scorer",
			GooglePlayID = "CgkIlYrUstAfEAIQAg"
		},
		new Achievement {
			Title = "The Kilometer",
			Description = "Ran 1,000 Meters",
			Points = 10,
			GCID = "thekilometer",
			GameCircleID = m_GameCirclePrefix + "the_kilometer",
			GooglePlayID = "CgkIlYrUstAfEAIQAw"
		},
		new Achievement {
			Title = "Not Interested",
			Description = "500m collecting no coins",
			Points = 10,
			GCID = "notinterested",
			GameCircleID = m_GameCirclePrefix + "not_interested",
			GooglePlayID = "CgkIlYrUstAfEAIQBA"
		},
		new Achievement {
			Title = "Low-Paid Wage",
			Description = "Collected 250 coins",
			Points = 10,
			GCID = "lowpaidwage",
			GameCircleID = m_GameCirclePrefix + "low_paid_wage",
			GooglePlayID = "CgkIlYrUstAfEAIQBQ"
		},
		new Achievement {
			Title = "Competitor",
			Description = "Scored 50,000 points",
			Points = 10,
			GCID = "competitor",
			GameCircleID = m_GameCirclePrefix + "competitor",
			GooglePlayID = "CgkIlYrUstAfEAIQBg"
		},
		new Achievement {
			Title = "Coin Grinder",
			Description = "Filled the score multiplier 4x",
			Points = 10,
			GCID = "coingrinder",
			GameCircleID = m_GameCirclePrefix + "coin_grinder",
			GooglePlayID = "CgkIlYrUstAfEAIQBw"
		},
		new Achievement {
			Title = "Endurance Run",
			Description = "Ran 2,500 Meters",
			Points = 10,
			GCID = "endurancerun",
			GameCircleID = m_GameCirclePrefix + "endurance_run",
			GooglePlayID = "CgkIlYrUstAfEAIQCA"
		},
		new Achievement {
			Title = "Pay Rise",
			Description = "Collected 500 coins",
			Points = 10,
			GCID = "payrise",
			GameCircleID = m_GameCirclePrefix + "pay_rise",
			GooglePlayID = "CgkIlYrUstAfEAIQCQ"
		},
		new Achievement {
			Title = "Bad Luck Brian",
			Description = "Fail to reach 750m 50 times.",
			Points = 10,
			GCID = "badluckbrian",
			Goal = 50,
			GameCircleID = m_GameCirclePrefix + "bad_luck_brian",
			GooglePlayID = "CgkIlYrUstAfEAIQCg"
		},
		new Achievement {
			Title = "Good Guy Greg",
			Description = "Miss every enemy for 2,000m",
			Points = 10,
			GCID = "goodguygreg",
			GameCircleID = m_GameCirclePrefix + "good_guy_greg",
			GooglePlayID = "CgkIlYrUstAfEAIQCw"
		},
		new Achievement {
			Title = "Scumbag Steve",
			Description = "Hit every enemy for 2,000m",
			Points = 10,
			GCID = "scumbagsteve",
			GameCircleID = m_GameCirclePrefix + "scumbag_steve",
			GooglePlayID = "CgkIlYrUstAfEAIQDA"
		},
		new Achievement {
			Title = "Resurrection",
			Description = "Resurrected after dying",
			Points = 10,
			GCID = "resurrection",
			GameCircleID = m_GameCirclePrefix + "resurrection",
			GooglePlayID = "CgkIlYrUstAfEAIQDQ"
		},
		new Achievement {
			Title = "Early Upgrades",
			Description = "All level 1 powerups",
			Points = 10,
			GCID = "earlyupgrades",
			GameCircleID = m_GameCirclePrefix + "early_upgrades",
			GooglePlayID = "CgkIlYrUstAfEAIQDg"
		},
		new Achievement {
			Title = "Qualifying Score",
			Description = "Scored 100,000 points",
			Points = 20,
			GCID = "qualifyingscore",
			GameCircleID = m_GameCirclePrefix + "qualifying_score",
			GooglePlayID = "CgkIlYrUstAfEAIQDw"
		},
		new Achievement {
			Title = "Yearly Bonus",
			Description = "Collected 750 coins",
			Points = 20,
			GCID = "yearlybonus",
			GameCircleID = m_GameCirclePrefix + "yearly_bonus",
			GooglePlayID = "CgkIlYrUstAfEAIQEA"
		},
		new Achievement {
			Title = "Flying Start",
			Description = "Used a boost",
			Points = 20,
			GCID = "flyingstart",
			GameCircleID = m_GameCirclePrefix + "flying_start",
			GooglePlayID = "CgkIlYrUstAfEAIQEQ"
		},
		new Achievement {
			Title = "Dodger",
			Description = "1,000m collecting no coins",
			Points = 20,
			GCID = "dodger",
			GameCircleID = m_GameCirclePrefix + "dodger",
			GooglePlayID = "CgkIlYrUstAfEAIQEg"
		},
		new Achievement {
			Title = "High Five",
			Description = "Collect first 500 coins in a row",
			Points = 20,
			GCID = "highfive",
			GameCircleID = m_GameCirclePrefix + "high_five",
			GooglePlayID = "CgkIlYrUstAfEAIQEw"
		},
		new Achievement {
			Title = "5K Runs You",
			Description = "Ran 5,000 meters",
			Points = 20,
			GCID = "5krunsyou",
			GameCircleID = m_GameCirclePrefix + "5k_runs_you",
			GooglePlayID = "CgkIlYrUstAfEAIQFA"
		},
		new Achievement {
			Title = "Quarter Way There",
			Description = "Scored 250,000 points",
			Points = 30,
			GCID = "quarterwaythere",
			GameCircleID = m_GameCirclePrefix + "quarter_way_there",
			GooglePlayID = "CgkIlYrUstAfEAIQFQ"
		},
		new Achievement {
			Title = "Too Young To Die",
			Description = "Resurrected twice in one run",
			Points = 30,
			GCID = "tooyoungtodie",
			GameCircleID = m_GameCirclePrefix + "too_young_to_die",
			GooglePlayID = "CgkIlYrUstAfEAIQFg"
		},
		new Achievement {
			Title = "Banker's Wage",
			Description = "Collected 1,000 coins",
			Points = 30,
			GCID = "bankerswage",
			GameCircleID = m_GameCirclePrefix + "bankers_wage",
			GooglePlayID = "CgkIlYrUstAfEAIQFw"
		},
		new Achievement {
			Title = "Half Way There",
			Description = "Scored 500,000 points",
			Points = 30,
			GCID = "halfwaythere",
			GameCircleID = m_GameCirclePrefix + "half_way_there",
			GooglePlayID = "CgkIlYrUstAfEAIQGA"
		},
		new Achievement {
			Title = "Wonder Gran",
			Description = "All level 5 powerups",
			Points = 30,
			GCID = "wondergran",
			GameCircleID = m_GameCirclePrefix + "wonder_gran",
			GooglePlayID = "CgkIlYrUstAfEAIQGQ"
		},
		new Achievement {
			Title = "Hen Party",
			Description = "Unlock one costume",
			Points = 30,
			GCID = "henparty",
			GameCircleID = m_GameCirclePrefix + "hen_party",
			GooglePlayID = "CgkIlYrUstAfEAIQGg"
		},
		new Achievement {
			Title = "One Mil Mark",
			Description = "Scored 1,000,000 points",
			Points = 40,
			GCID = "onemilmark",
			GameCircleID = m_GameCirclePrefix + "one_mil_mark",
			GooglePlayID = "CgkIlYrUstAfEAIQGw"
		},
		new Achievement {
			Title = "High Roller",
			Description = "Collected 2,500 coins",
			Points = 40,
			GCID = "highroller",
			GameCircleID = m_GameCirclePrefix + "high_roller",
			GooglePlayID = "CgkIlYrUstAfEAIQHA"
		},
		new Achievement {
			Title = "Fancy Dress",
			Description = "Unlock two costumes",
			Points = 40,
			GCID = "fancydress",
			GameCircleID = m_GameCirclePrefix + "fancy_dress",
			GooglePlayID = "CgkIlYrUstAfEAIQHQ"
		},
		new Achievement {
			Title = "Party Goer",
			Description = "Unlock four costumes",
			Points = 50,
			GCID = "partygoer",
			GameCircleID = m_GameCirclePrefix + "party_goer",
			GooglePlayID = "CgkIlYrUstAfEAIQHg"
		},
		new Achievement {
			Title = "Mega Runner",
			Description = "Run 10,000 meters",
			Points = 50,
			GCID = "megarunner",
			GameCircleID = m_GameCirclePrefix + "mega_runner",
			GooglePlayID = "CgkIlYrUstAfEAIQHw"
		},
		new Achievement {
			Title = "Lotto Winner",
			Description = "Collect 5,000 coins",
			Points = 50,
			GCID = "lottowinner",
			GameCircleID = m_GameCirclePrefix + "lotto_winner",
			GooglePlayID = "CgkIlYrUstAfEAIQIA"
		},
		new Achievement {
			Title = "Getting Ridiculous",
			Description = "Score 2,500,000 points",
			Points = 50,
			GCID = "gettingridiculous",
			GameCircleID = m_GameCirclePrefix + "getting_ridiculous",
			GooglePlayID = "CgkIlYrUstAfEAIQIQ"
		},
		new Achievement {
			Title = "Ridiculous",
			Description = "Score 5,000,000 points",
			Points = 50,
			GCID = "ridiculous",
			GameCircleID = m_GameCirclePrefix + "ridiculous",
			GooglePlayID = "CgkIlYrUstAfEAIQIg"
		},
		new Achievement {
			Title = "AAAAND It's Gone",
			Description = "1m points without powerups",
			Points = 50,
			GCID = "aaaanditsgone",
			GameCircleID = m_GameCirclePrefix + "and_its_gone",
			GooglePlayID = "CgkIlYrUstAfEAIQIw"
		},
		new Achievement {
			Title = "Beat That Chuck Norris!",
			Description = "Score 10,000,000 points",
			Points = 100,
			GCID = "beatthatchucknorris",
			GameCircleID = m_GameCirclePrefix + "beat_that_chuck_norris",
			GooglePlayID = "CgkIlYrUstAfEAIQJA"
		}
    };
	
	private static bool loading = false;
	
	// loading data check
	private static bool m_HasLoaded = false;
	
	/// <summary>
	/// Notifies and logs only after LoadAchievements has finished, so restoring already completed
	/// entries from PlayerPrefs raises no popup or analytics event.
	/// </summary>
	private static void AwardAchievement(Achievement achievement)
	{
		// dont award achievements in the initial pass
		if (m_HasLoaded && !loading)
		{
			NMenuManager.Manager.SendNotification("Achievement Unlocked", 
				achievement.Title, "achievement-icon2");
		
			Flurry.TrackEvent("AchievementEarned", achievement.Title, "Title");
		}
	}
	
	/// <summary>
	/// Sets powerup and costume achievements from the current player state. Repeated calls change
	/// nothing once those entries are complete, because completed entries ignore further writes.
	/// </summary>
	public static void CheckAchievements()
	{
		// time manipulator stuff
		int lowestPowerupLevel = PlayerData.TimeSlow;
		// The minimum of the six powerup levels is the level every powerup has reached. For
		// example, levels 3, 5, 5, 5, 5 and 5 give 3, which completes entry 14 but not 25.
		lowestPowerupLevel = Mathf.Min (lowestPowerupLevel, PlayerData.Sprint);
		lowestPowerupLevel = Mathf.Min (lowestPowerupLevel, PlayerData.Invincibility);
		lowestPowerupLevel = Mathf.Min (lowestPowerupLevel, PlayerData.CoinMultiplier);
		lowestPowerupLevel = Mathf.Min (lowestPowerupLevel, PlayerData.Magnet);
		lowestPowerupLevel = Mathf.Min (lowestPowerupLevel, PlayerData.TripleValue);
		
		if (lowestPowerupLevel > 0) {
			Achievements[14].Progress = 1;
			
			if (lowestPowerupLevel > 4) {
				Achievements[25].Progress = 1;
			}
		}
		
		// unlock costumes
		int numberCostumes = 0;
		foreach(AGCharacterData chara in AGCharacterData.StaticList )
		{
			// Free characters are not counted; only paid characters that are unlocked are.
			if (!chara.IsFree && chara.IsUnlocked) {
				numberCostumes++;
			}
		}
		
		// The thresholds are cumulative: for example, three counted costumes complete entries 26
		// and 29 but not 30.
		if(numberCostumes >= 1)
		{
			Achievements[26].Progress = 1;
		}
		
		if(numberCostumes >= 2)
		{
			Achievements[29].Progress = 1;
		}
		
		if(numberCostumes >= 4)
		{
			Achievements[30].Progress = 1;
		}
	}
	
	
	/// <summary>
	/// Reports each completed achievement to Facebook once.
	/// </summary>
	public static void SendAchievementsToFacebook() {
		// Nothing is sent unless the platform is supported and a user is logged in; completed
		// entries then wait for a later call.
		if (AVFacebookManager.Instance().SupportedPlatforms() && AVFacebookManager.Instance().IsLoggedIn()) {
			foreach (Achievement ach in Achievements) {
				
				if (ach.Progress >= ach.Goal) {
					
					// only do if not already done for this user
					string sentKey = "AchSentToFB" + ach.GetFilename();
					
					// if 1, sent hence already done
					if (PlayerPrefs.GetInt(sentKey) == 0) {
						
						// A missing key reads as 0, which marks an unsent entry. The flag is
						// written before the send, so each entry is attempted once for this
						// PlayerPrefs store whatever the send's outcome.
						PlayerPrefs.SetInt (sentKey, 1);
						
						AVFacebookManager.Instance().SendAchivement (ach.GetFilename());
					}
				}
			}
		}
	}
	
	/// <summary>
	/// Unlocks every completed entry on Google Play through AVAndroidInterface on each call. No
	/// sent flag is kept, so ids that are already unlocked are sent again.
	/// </summary>
	public static void SendAchievementsToGameCenter()
	{
		foreach (Achievement ach in Achievements) {
			if (ach.Progress >= ach.Goal) {
				AVAndroidInterface.GooglePlay.UnlockAchievement (ach.GooglePlayID);
			}
		}
	}

	/// <summary>
	/// Restores progress through the Progress setter while loading is set, so completed entries are
	/// not re-announced. Entries without a saved key keep their current value.
	/// </summary>
	public static void LoadAchievements () {
		loading = true;
		
		m_AchievementCount = Achievements.Length;
		
		for (m_Iterator = 0; m_Iterator < m_AchievementCount; ++m_Iterator) {
			string theKey = m_AchievementPrefix + m_Iterator;
			
			if (PlayerPrefs.HasKey(theKey)) {
				// Goes through the setter, so an entry already complete in memory keeps its value
				// and the saved one is ignored.
				Achievements[m_Iterator].Progress = PlayerPrefs.GetInt(theKey);
				// Cleared because a second load, run after m_HasLoaded is set, would otherwise
				// mark restored entries dirty.
				Achievements[m_Iterator].IsDirty = false;
			}
		}
		
		loading = false;
		// Set only after the loop, so from here on Progress writes mark entries dirty and
		// AwardAchievement notifies.
		m_HasLoaded = true;
		
		// Runs once per PlayerPrefs store, because ReportAllCompletedAchievements sets this flag
		// to 1 and later loads skip the call.
		if (PlayerPrefs.GetInt("avgoogleplayachievementsrecovered", 0) != 1) {
			ReportAllCompletedAchievements ();
		}
	}
	
	/// <summary>
	/// Writes every entry's progress under its index key, dirty or not. It neither clears IsDirty
	/// nor calls PlayerPrefs.Save.
	/// </summary>
	public static void SaveAchievements()
	{
		m_AchievementCount = Achievements.Length;
		
		for (m_Iterator = 0; m_Iterator < m_AchievementCount; ++m_Iterator) {
			string theKey = m_AchievementPrefix + m_Iterator;
			
			PlayerPrefs.SetInt(theKey, Achievements[m_Iterator].Progress);
		}
	}
	
	/// <summary>
	/// Counts entries at or above their goal; with the current table of 37 entries the result is
	/// between 0 and 37.
	/// </summary>
	public static int CompletedAchievements()
	{
		int count = 0;
		foreach (Achievement ach in Achievements) {
			if (ach.Progress >= ach.Goal) {
				count++;
			}
		}
		
		return count;
	}
	
	/// <summary>
	/// Stores the flag that LoadAchievements checks and saves PlayerPrefs at once.
	/// </summary>
	private static void ReportAllCompletedAchievements() {
		PlayerPrefs.SetInt ("avgoogleplayachievementsrecovered", 1);
		PlayerPrefs.Save ();
	}
}
