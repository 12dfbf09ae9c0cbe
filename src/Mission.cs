/*
 * Tracks player missions in a fixed, ordered ladder of sets, each set holding three missions.
 * Every constructed Mission adds itself to the static m_MissionList, which SaveAll and LoadAll
 * walk to persist progress through PlayerData. Gameplay code reports events through
 * AddProgressToMissions, which only touches missions of the set at CurrentMissionIndex. When a
 * mission's Progress reaches its Goal, the setter clamps it, sends notifications and analytics,
 * and calls UpdateCurrentMissionSet. That method moves CurrentMissionIndex to the first incomplete
 * set, activates that set, and deactivates the sets before it.
 */
using System;
using System.Collections.Generic;

/// <summary>
/// Groups three missions that are activated, deactivated and judged complete together. The set is
/// complete only when all three have reached their goals.
/// </summary>
public class MissionSet {
	
    public MissionSet(Mission a, Mission b, Mission c) {
        MissionA = a;
		MissionB = b;
		MissionC = c;
    }
	
	public void Activate() {
		// Chained assignment sets Active on all three missions. Active gates the Progress setter,
		// so missions in an inactive set ignore progress writes.
		MissionA.Active = MissionB.Active = MissionC.Active = true;
	}
	
	public void Deactivate() {
		MissionA.Active = MissionB.Active = MissionC.Active = false;
	}
	
	public bool IsComplete() {
		// Compares the stored progress with the goal directly, whatever the value of Active. A
		// goal of 0 therefore counts as met at once.
		if ((MissionA.Progress >= MissionA.Goal) && (MissionB.Progress >= MissionB.Goal) && (MissionC.Progress >= MissionC.Goal)) {
			return true;
		}
		return false;
	}
	
	public Mission MissionA;
	public Mission MissionB;
	public Mission MissionC;
}

public class Mission
{
	/// <summary>
	/// Leaves the name as INVALID NAME and the goal at 0, but still registers the mission for
	/// SaveAll and LoadAll.
	/// </summary>
	public Mission()
	{
		m_MissionList.Add( this );
	}
	
	/// <summary>
	/// m_OneRun stays false here, so progress made with this constructor carries over between runs.
	/// </summary>
	public Mission( string name, float goal, int cost, MissionType type )
	{
        m_Name = name;
        m_Goal = goal;
		m_Cost = cost;
		m_MissionType = type;
		
        m_MissionList.Add( this );
	}
	
    /// <summary>
    /// oneRun marks a mission whose unfinished progress ResetOneRunMissions clears, and whose
    /// description ends with "in one run".
    /// </summary>
    public Mission( string name, float goal, int cost, MissionType type, bool oneRun )
    {
        m_Name = name;
        m_Goal = goal;
        m_Cost = cost;
        m_MissionType = type;
        m_OneRun = oneRun;
        m_MissionList.Add( this );
    }
	
	/// <summary>
	/// Static field initializers run in textual order, so this list exists before the MissionSets
	/// initializer below constructs its missions. Each of those constructors adds to it, so the
	/// list holds every set mission in declaration order.
	/// </summary>
	public static List<Mission> m_MissionList = new List<Mission>();
    public static List<int> MissionSetsCompletedThisRun = new List<int>();
    /// <summary>
    /// Index of the set that receives progress. It equals MissionSets.Length once every set is
    /// complete, which AddProgressToMissions and HasCompletedGoal check before indexing.
    /// </summary>
    public static int CurrentMissionIndex = 0;
    /// <summary>
    /// Array order is play order, because UpdateCurrentMissionSet activates the lowest-indexed
    /// incomplete set. Each mission's name is also its save key, after an M prefix, so renaming a
    /// mission loses its stored progress. The three missions in a set share one cost, and the cost
    /// never falls from one set to the next.
    /// </summary>
    public static MissionSet[] MissionSets =
	{
        new MissionSet(
            new Mission("Mission 1", 500, 500, MissionType.CollectCoins),
            new Mission("Mission 2", 2000, 500, MissionType.RunDistance),
            new Mission("Mission 3", (50 * 1000), 500, MissionType.GainPoints)
        ),
        new MissionSet(
            new Mission("Mission 4", 75, 1200, MissionType.HitChavs),
            new Mission("Mission 5", 200, 1200, MissionType.CollectCoins, true),
            new Mission("Mission 6", 20, 1200, MissionType.Jumps)
        ),
        new MissionSet(
            new Mission("Mission 7", 3, 1500, MissionType.Powerups),
            new Mission("Mission 8", 30, 1500, MissionType.Slides),
            new Mission("Mission 9", 2000, 1500, MissionType.SpendCoins)
        ),
        new MissionSet(
            new Mission("Mission 10", 1, 1600, MissionType.CompleteDailyTask),
            new Mission("Mission 11", 20, 1600, MissionType.DuckObstacle),
            new Mission("Mission 12", (250 * 1000), 1600, MissionType.GainPoints, true)
        ),
        new MissionSet(
            new Mission("Mission 13", 2500, 1700, MissionType.CollectCoins),
            new Mission("Mission 14", 30, 1700, MissionType.Jumps, true),
            new Mission("Mission 15", 2, 1700, MissionType.DoubleJumps)
        ),
        new MissionSet(
            new Mission("Mission 16", 1, 1900, MissionType.Resurrections),
            new Mission("Mission 17", 5, 1900, MissionType.PowerupMagnet),
            new Mission("Mission 18", 2, 1900, MissionType.Die)
        ),
        new MissionSet(
            new Mission("Mission 19", 2, 2100, MissionType.PowerupSprint),
            new Mission("Mission 20", 1, 2100, MissionType.BeatFriend),
            new Mission("Mission 21", 1, 2100, MissionType.Boost)
        ),
        new MissionSet(
            new Mission("Mission 22", 20, 2300, MissionType.DoubleJumps),
            new Mission("Mission 23", 200, 2300, MissionType.PickupWithMagnet),
            new Mission("Mission 24", 2000, 2300, MissionType.RunDistance, true)
        ),
        new MissionSet(
            new Mission("Mission 25", 1, 2500, MissionType.ResurrectionsWithoutUse),
            new Mission("Mission 26", 300, 2500, MissionType.HitChavs),
            new Mission("Mission 27", 100, 2500, MissionType.Slides)
        ),
        new MissionSet(
            new Mission("Mission 28", (1 * 1000 * 1000), 2700, MissionType.GainPoints),
            new Mission("Mission 29", 12, 2700, MissionType.Powerups),
            new Mission("Mission 30", 40, 2700, MissionType.MissChavs)
        ),
        new MissionSet(
            new Mission("Mission 31", (20 * 1000), 2900, MissionType.RunDistance),
            new Mission("Mission 32", 50, 2900, MissionType.Jumps),
            new Mission("Mission 33", 4000, 2900, MissionType.CollectCoins)
        ),
        new MissionSet(
            new Mission("Mission 34", 2, 3100, MissionType.CompleteDailyTask),
            new Mission("Mission 35", 40, 3100, MissionType.DuckObstacle),
            new Mission("Mission 36", 5, 3100, MissionType.PowerupSlowTime)
        ),
        new MissionSet(
            new Mission("Mission 37", 5, 3300, MissionType.PlayGame),
            new Mission("Mission 38", 400, 3300, MissionType.PickupWithMagnet),
            new Mission("Mission 39", 10, 3300, MissionType.PowerupMagnet)
        ),
        new MissionSet(
            new Mission("Mission 40", 50, 3500, MissionType.DoubleJumps),
            new Mission("Mission 41", 5, 3500, MissionType.PowerupSprint),
            new Mission("Mission 42", (5 * 1000), 3500, MissionType.CollectCoins)
        ),
        new MissionSet(
            new Mission("Mission 132", (5 * 1000 * 1000), 3700, MissionType.GainPoints),
            new Mission("Mission 43", 500, 3700, MissionType.CollectCoins, true),
            new Mission("Mission 44", 2, 3700, MissionType.BeatFriend)
        ),
        new MissionSet(
            new Mission("Mission 45", 3, 3900, MissionType.CompleteDailyTask),
            new Mission("Mission 46", 3, 3900, MissionType.PowerupCoinMultiplier),
            new Mission("Mission 47", 3, 3900, MissionType.Boost)
        ),
        new MissionSet(
            new Mission("Mission 48", (10 * 1000 * 1000), 4100, MissionType.GainPoints),
            new Mission("Mission 49", 200, 4100, MissionType.Slides),
            new Mission("Mission 50", 15, 4100, MissionType.PowerupMagnet)
        ),
        new MissionSet(
            new Mission("Mission 51", 10, 4300, MissionType.PowerupSprint),
            new Mission("Mission 52", (4 * 1000), 4300, MissionType.SpendCoins),
            new Mission("Mission 53", (5 * 1000), 4300, MissionType.RunDistanceAsOtherCharacter)
        ),
        new MissionSet(
            new Mission("Mission 54", 5, 4500, MissionType.Resurrections),
            new Mission("Mission 55", 50, 4500, MissionType.JumpObstacle),
            new Mission("Mission 56", 5, 4500, MissionType.Boost)
        ), 
        new MissionSet(
            new Mission("Mission 57", (15 * 1000 * 1000), 4700, MissionType.GainPoints),
            new Mission("Mission 58", 40, 4700, MissionType.Jumps, true),
            new Mission("Mission 59", 25, 4700, MissionType.Powerups)
        ),
		new MissionSet(
            new Mission("Mission 60", 15, 4900, MissionType.PowerupSlowTime),
            new Mission("Mission 61", 500, 4900, MissionType.PickupWithMagnet),
            new Mission("Mission 62", (25 * 1000), 4900, MissionType.RunDistance)
        ),
		new MissionSet(
            new Mission("Mission 63", 80, 5100, MissionType.DuckObstacle),
            new Mission("Mission 64", 8000, 5100, MissionType.SpendCoins),
            new Mission("Mission 65", 15, 5100, MissionType.PowerupInvincibility)
        ),
        new MissionSet(
            new Mission("Mission 66", 8, 5300, MissionType.Boost),
            new Mission("Mission 67", 500, 5300, MissionType.HitChavs),
            new Mission("Mission 68", 15, 5300, MissionType.PowerupSprint)
        ),
		new MissionSet(
            new Mission("Mission 69", 100, 5500, MissionType.DoubleJumps),
            new Mission("Mission 70", 150, 5500, MissionType.Slides),
            new Mission("Mission 71", 4, 5500, MissionType.CompleteDailyTask)
        ),
        new MissionSet(
            new Mission("Mission 72", (15 * 1000), 5700, MissionType.CollectCoins),
            new Mission("Mission 73", (20 * 1000 * 1000), 5700, MissionType.GainPoints),
            new Mission("Mission 74", 250, 5700, MissionType.MissChavs)
        ),
        new MissionSet(
            new Mission("Mission 75", 100, 5900, MissionType.JumpObstacle),
            new Mission("Mission 76", (10 * 1000), 5900, MissionType.SpendCoins),
            new Mission("Mission 77", 80, 5900, MissionType.Powerups)
        ),
		new MissionSet(
            new Mission("Mission 78", (30 * 1000), 6000, MissionType.RunDistanceAsOtherCharacter),
            new Mission("Mission 79", 50, 6000, MissionType.DoubleJumps, true),
            new Mission("Mission 80", 20, 6000, MissionType.PlayGame)
        ),
        new MissionSet(
            new Mission("Mission 81", 150, 6500, MissionType.Jumps),
            new Mission("Mission 82", 10, 6500, MissionType.Resurrections),
            new Mission("Mission 83", 4, 6500, MissionType.ResurrectionsWithoutUse)
        ),
        new MissionSet(
            new Mission("Mission 84", (100 * 1000), 7000, MissionType.CollectCoins),
            new Mission("Mission 85", (1 * 1000), 7000, MissionType.HitChavs),
            new Mission("Mission 86", (50 * 1000 * 1000), 7000, MissionType.GainPoints)
        ),
		new MissionSet(
            new Mission("Mission 87", (1 * 1000 * 1000), 8000, MissionType.GainPointsInSingleRun),
            new Mission("Mission 88", 100, 8000, MissionType.Jumps),
            new Mission("Mission 89", 20, 8000, MissionType.PowerupMagnet)
        ),
        new MissionSet(
            new Mission("Mission 90", 600, 9000, MissionType.HitChavs),
            new Mission("Mission 91", 120, 9000, MissionType.Slides),
            new Mission("Mission 92", (50 * 1000), 9000, MissionType.RunDistance)
        ),
        new MissionSet(
            new Mission("Mission 93", (1 * 1000), 10000, MissionType.PickupWithMagnet),
            new Mission("Mission 94", (15 * 1000), 10000, MissionType.SpendCoins),
            new Mission("Mission 95", 20, 10000, MissionType.PowerupInvincibility)
        ),
		new MissionSet(
            new Mission("Mission 96", 8, 10200, MissionType.Boost),
            new Mission("Mission 97", 500, 10200, MissionType.MissChavs),
            new Mission("Mission 98", 120, 10200, MissionType.JumpObstacle)
        ),
        new MissionSet(
            new Mission("Mission 99", 100, 10400, MissionType.DoubleJumps),
            new Mission("Mission 100", (20 * 1000 * 1000), 10400, MissionType.GainPoints),
            new Mission("Mission 101", 7, 10400, MissionType.CompleteDailyTask)
        ),
		new MissionSet(
            new Mission("Mission 102", (20 * 1000), 11000, MissionType.CollectCoins),
            new Mission("Mission 103", 20, 11000, MissionType.PowerupSprint),
            new Mission("Mission 104", 40, 11000, MissionType.Powerups)
        ),
		new MissionSet(
            new Mission("Mission 105", 20, 12000, MissionType.PowerupSlowTime),
            new Mission("Mission 106", (30 * 1000), 12000, MissionType.SpendCoins),
            new Mission("Mission 107", 80, 12000, MissionType.Powerups)
        ),
        new MissionSet(
            new Mission("Mission 108", (5 * 1000 * 1000), 13000, MissionType.GainPointsInSingleRun),
            new Mission("Mission 109", 20, 13000, MissionType.Die),
            new Mission("Mission 110", (1 * 1000 * 1000), 13000, MissionType.CollectCoins)
        ),
		new MissionSet(
            new Mission("Mission 111", 150, 16000, MissionType.JumpObstacle),
            new Mission("Mission 112", 150, 16000, MissionType.Slides),
            new Mission("Mission 113", 50, 16000, MissionType.PlayGame)
        ),
		new MissionSet(
            new Mission("Mission 114", (2 * 1000 * 1000), 25000, MissionType.CollectCoins),
            new Mission("Mission 115", 200, 25000, MissionType.HitChavs),
            new Mission("Mission 116", (100 * 1000 * 1000), 25000, MissionType.GainPoints)
        ),
        new MissionSet(
            new Mission("Mission 117", 25, 26000, MissionType.Slides),
            new Mission("Mission 118", (40 * 1000), 26000, MissionType.RunDistance),
            new Mission("Mission 119", 6, 26000, MissionType.Resurrections)
        ),
        new MissionSet(
            new Mission("Mission 120", 10, 27000, MissionType.PowerupSprint),
            new Mission("Mission 121", 5, 27000, MissionType.CompleteDailyTask),
            new Mission("Mission 122", 3, 27000, MissionType.BeatFriend)
        ),
        new MissionSet(
            new Mission("Mission 123", 50, 28000, MissionType.JumpObstacle),
            new Mission("Mission 124", (8 * 1000), 28000, MissionType.SpendCoins),
            new Mission("Mission 125", (3 * 1000 * 1000), 28000, MissionType.GainPointsInSingleRun)
        ),
		new MissionSet(
            new Mission("Mission 126", 200, 29000, MissionType.Jumps),
            new Mission("Mission 127", (50 * 1000), 29000, MissionType.RunDistanceAsOtherCharacter),
            new Mission("Mission 128", 15, 29000, MissionType.Die)
        ),
        new MissionSet(
            new Mission("Mission 129", (5 * 1000), 30000, MissionType.RunDistance),
            new Mission("Mission 130", 250, 30000, MissionType.Slides),
            new Mission("Mission 131", 50, 30000, MissionType.HitChavs)
        )
    };
	
	/// <summary>
	/// Checks the sets in order and returns false at the first incomplete one. If MissionSets were
	/// empty, it would return true.
	/// </summary>
	public static bool HasFinishedAllMissions {
		get {
			for (int i = 0; i < MissionSets.Length; ++i)
            {
				if (!MissionSets[i].IsComplete())
                {
					return false;
				}
			}
			return true;
		}
	}
	
	/// <summary>
	/// Each Save call writes only a mission whose progress changed since its last save. Progress is
	/// stored cast to int.
	/// </summary>
	public static void SaveAll()
	{
		foreach( Mission mission in m_MissionList )
		{
			mission.Save();
		}
	}
	
	/// <summary>
	/// Progress is loaded first, and then the current set is recomputed, because which set is
	/// current depends on the loaded progress. Load writes the field directly, so no notification
	/// fires and a loaded value above the goal is not clamped.
	/// </summary>
	public static void LoadAll()
	{
		foreach( Mission mission in m_MissionList )
		{
			mission.Load();
		}
		UpdateCurrentMissionSet();
	}

    public static void ResetOneRunMissions()
    {
        foreach( Mission mission in m_MissionList )
        {
            // Only one-run missions still short of their goal are cleared, so a one-run mission
            // that was completed stays completed.
            if((mission.m_OneRun)&&(mission.m_Progress < mission.m_Goal))
            {
                mission.m_Progress = 0.0f;
            }
        }
    }

    /// <summary>
    /// Reads the saved index, then walks the sets in order, deactivating complete ones until it
    /// reaches the first incomplete set. It activates that set, saves its index and returns. If the
    /// found index differs from the saved one, it sends a Set Complete notification when a menu
    /// manager exists and shows the new-mission tag. Example: saved index 2 with sets 0 to 2
    /// complete stops at 3, so it notifies and saves 3.
    /// </summary>
    public static void UpdateCurrentMissionSet()
	{
        CurrentMissionIndex = PlayerData.GetIntSecure("CurrentMissionIndex");

        for (int i = 0; i < MissionSets.Length; ++i)
        {
            if (!MissionSets[i].IsComplete())
            {
                if (CurrentMissionIndex != i) {
                    if (NMenuManager.Manager != null)
                    {
                        NMenuManager.Manager.SendNotification("Mission Complete", "Set Complete", "mission-icon");
                    }
                    PlayerData.ShowingNewMissionTag = true;
                }
                CurrentMissionIndex = i;
                PlayerData.SetIntSecure("CurrentMissionIndex", CurrentMissionIndex);
                MissionSets[i].Activate();
                TorriRo.Debug.Trace("Mission", "Activating mission set: " + i);
                return;
            }
            else
            {
                MissionSets[i].Deactivate();
            }

         }

         // Reached only when every set is complete. The index points one past the end and is not
         // written to PlayerData.
         CurrentMissionIndex = MissionSets.Length;
	}
	
	public string Name {
		get {
			return m_Name;
		}
	}
	
	public string Description {
		get {
			return m_Description;
		}
	}
	
	/// <summary>
	/// Writes the field directly, bypassing the setter's completion steps, and turns progress
	/// tracking back on.
	/// </summary>
	public void ResetMission()
	{
		m_Progress = 0.0f;
		Active = true;
	}
	
	public string GetMissionType()
	{
		return m_MissionType.ToString();
	}
	
	public float Progress {
		get {
			return m_Progress;
		}
		// Writes are ignored while the mission is inactive or already at its goal, so a completed
		// mission can't be lowered or completed again here. Callers use +=, which reads the getter
		// first, so value is the new total, not a delta.
		set {
			if (Active && (m_Progress < m_Goal)) {			
                m_IsDirty = true;
                m_Progress = value;
                // Overshoot is clamped. With goal 500 and progress 480, adding 30 stores 500, and
                // the completion steps below run once.
                if ( m_Progress >= m_Goal ) 
                {
                    m_Progress = m_Goal;
					
					NMenuManager.Manager.SendNotification("Mission Complete", GenerateDescriptionFromMission(this), "mission-icon");
					Flurry.TrackEvent("MissionComplete", Name, "Name");
					// skipping suppresses only the GA event for this one completion. It is cleared
					// afterwards whether it was set or not.
					if (!skipping)
                    {
                        GA.Event("Mission", "Complete", CurrentMissionIndex + "-" + m_MissionType, 0);
					}
					skipping = false;

                    // CurrentMissionIndex has not moved yet, so when progress comes through
                    // AddProgressToMissions this checks the set this mission belongs to.
                    if ((MissionSets[CurrentMissionIndex].IsComplete())&&(AVFacebookManager.Instance().SupportedPlatforms()))
                    {
                        AVFacebookManager.Instance().CompletedMissionSet( CurrentMissionIndex );
                    }
					
					// Re-evaluates the current set. If this completion finished the set, the next
					// incomplete set becomes active.
					UpdateCurrentMissionSet();
					TorriRo.Debug.Trace("Mission", "Mission was completed! " + this.ToJson());
				}
			}
		}
	}
	
	/// <summary>
	/// Builds a flat JSON-style object for the trace log. Every value, including numbers and
	/// booleans, is written as a quoted string.
	/// </summary>
	public string ToJson() {
		return "{" + JsonKeyValue("Name", Name) + "," + JsonKeyValue("Active", Active.ToString()) + "," + JsonKeyValue("Progress", m_Progress.ToString()) + "," + JsonKeyValue("Goal", m_Goal.ToString()) + "}";
	}
	
	private string JsonKeyValue(string key, string val) {
		return "\"" + key + "\":\"" + val + "\"";
	}
	
	public float Goal {
		get {
			return m_Goal;
		}
	}

    /// <summary>
    /// Only replaces the target, widening the int to float. The Progress setter, IsComplete and
    /// HasCompletedGoal read the new value the next time they run.
    /// </summary>
    public void SetGoal(int goalValue)
    {
        m_Goal = goalValue;
    }
	
	public int Cost {
		get {
			return m_Cost;
		}
	}

    /// <summary>
    /// Kept as a float but saved and loaded as an int, so fractional progress such as distance
    /// loses its fraction on each save and load.
    /// </summary>
    private float m_Progress;
	private void Save()
	{
        if (m_IsDirty) 
        {
            m_IsDirty = false;
			// The key is M followed by the mission name, so "Mission 1" is stored under "MMission
			// 1".
			PlayerData.SetIntSecure("M" + m_Name, (int)m_Progress);
		}
	}
	
	private void Load()
	{
		// Replaces progress unconditionally and leaves m_IsDirty as it was.
		m_Progress = PlayerData.GetIntSecure("M" + m_Name);
	}

    /// <summary>
    /// Builds the player-facing text from the mission type and goal. N0 formats the float with
    /// group separators and no decimals, following the current culture, so 50000 can read as
    /// 50,000. Several counted types use "once" and "twice" for goals of 1 and 2, and the number
    /// otherwise.
    /// </summary>
    static public string GenerateDescriptionFromMission(Mission mission)
    {
        string returnDesc = string.Empty;
        switch (mission.m_MissionType)
        {
            case MissionType.CollectCoins:
                returnDesc = "Collect " + mission.m_Goal.ToString("N0") + "  coins";
                break;
            case MissionType.RunDistance:
                returnDesc = "Run " + mission.m_Goal.ToString("N0") + "  meters";
                break;
            case MissionType.GainPoints:
                returnDesc = "Score " + mission.m_Goal.ToString("N0") + "  points";
                break;
            case MissionType.GainPointsInSingleRun:
                returnDesc = "Score " + mission.m_Goal.ToString("N0") + "  points in one run";
                break;
            case MissionType.Jumps:
                if (mission.m_Goal == 1)
                {
                    returnDesc = "Jump once";
                }
                else if (mission.m_Goal == 2)
                {
                    returnDesc = "Jump twice";
                }
                else
                {
                    returnDesc = "Jump " + mission.m_Goal.ToString("N0") + "  times";
                }
                break;
            case MissionType.DoubleJumps:
                if (mission.m_Goal == 1)
                {
                    returnDesc = "Double Jump once";
                }
                else if (mission.m_Goal == 2)
                {
                    returnDesc = "Double Jump twice";
                }
                else
                {
                    returnDesc = "Double Jump " + mission.m_Goal.ToString("N0") + "  times";
                }
                break;
            case MissionType.HitChavs:
                returnDesc = "Hit " + mission.m_Goal.ToString("N0") + "  punks";
                break;
            case MissionType.Resurrections:
                if (mission.m_Goal == 1)
                {
                    returnDesc = "Use Resurrection once";
                }
                else if (mission.m_Goal == 2)
                {
                    returnDesc = "Use Resurrection twice";
                }
                else
                {
                    returnDesc = "Use " + mission.m_Goal.ToString("N0") + "  Resurrections";
                }
                break;
            case MissionType.ResurrectionsWithoutUse:
                if (mission.m_Goal == 1)
                {
                    returnDesc = "Use Resurrection once without dying";
                }
                else if (mission.m_Goal == 2)
                {
                    returnDesc = "Use Resurrection twice without dying";
                }
                else
                {
                    returnDesc = "Use " + mission.m_Goal.ToString("N0") + "  Resurrections without dying";
                }
                break;
            case MissionType.Slides:
                if (mission.m_Goal == 1)
                {
                    returnDesc = "Slide once";
                }
                else if (mission.m_Goal == 2)
                {
                    returnDesc = "Slide twice";
                }
                else
                {
                    returnDesc = "Slide " + mission.m_Goal.ToString("N0") + "  times";
                }
                break;
            case MissionType.SpendCoins:
                returnDesc = "Spend " + mission.m_Goal.ToString("N0") + "  coins";
                break;
            case MissionType.Powerups:
                returnDesc = "Collect " + mission.m_Goal.ToString("N0") + "  Powerups";
                break;
            case MissionType.PowerupSlowTime:
                returnDesc = "Collect " + mission.m_Goal.ToString("N0") + "  Slow Time Powerups";
                break;
            case MissionType.PowerupSprint:
                returnDesc = "Collect " + mission.m_Goal.ToString("N0") + "  Sprints";
                break;
            case MissionType.PowerupCoinMultiplier:
                returnDesc = "Collect " + mission.m_Goal.ToString("N0") + "  Coin Multiplier Powerups";
                break;
            case MissionType.PowerupInvincibility:
                returnDesc = "Collect " + mission.m_Goal.ToString("N0") + "  Invincibility Powerups";
                break;
            case MissionType.PowerupMagnet:
                returnDesc = "Collect " + mission.m_Goal.ToString("N0") + "  Magnet Powerups";
                break;
            case MissionType.CompleteDailyTask:
                returnDesc = "Complete " + mission.m_Goal.ToString("N0") + "  Daily Tasks";
                break;
            case MissionType.RunDistanceAsOtherCharacter:
                returnDesc = "Run " + mission.m_Goal.ToString("N0") + "m in costume";
                break;
            case MissionType.MissChavs:
                returnDesc = "Miss " + mission.m_Goal.ToString("N0") + " punks";
                break;
            case MissionType.PlayGame:
                if (mission.m_Goal == 1)
                {
                    returnDesc = "Break out the asylum once";
                }
                else if (mission.m_Goal == 2)
                {
                    returnDesc = "Break out the asylum twice";
                }
                else
                {
                    returnDesc = "Break out the asylum " + mission.m_Goal.ToString("N0") + " times";
                }
                break;
            case MissionType.JumpObstacle:
                returnDesc = "Jump over " + mission.m_Goal.ToString("N0") + " obstacles";
                break;
            case MissionType.DuckObstacle:
                returnDesc = "Slide under " + mission.m_Goal.ToString("N0") + " obstacles";
                break;
            case MissionType.Die:
                if (mission.m_Goal == 1)
                {
                    returnDesc = "Die once";
                }
                else if (mission.m_Goal == 2)
                {
                    returnDesc = "Die twice";
                }
                else
                {
                    returnDesc = "Die " + mission.m_Goal.ToString("N0") + " times";
                }
                break;
            case MissionType.BeatFriend:
                returnDesc = "Beat " + mission.m_Goal.ToString("N0") + " friends' score(s)";
                break;
            case MissionType.Boost:
                if (mission.m_Goal == 1)
                {
                    returnDesc = "Use Boost once";
                }
                else if (mission.m_Goal == 2)
                {
                    returnDesc = "Use Boost twice";
                }
                else
                {
                    returnDesc = "Use Boost " + mission.m_Goal.ToString("N0") + " times";
                }
                break;
            case MissionType.PickupWithMagnet:
                returnDesc = "Collect " + mission.m_Goal.ToString("N0") + " coins with Magnet Powerup";
                break;
            default:
                // Any type without its own text gets the enum name and the unformatted goal, so it
                // still reads sensibly.
                returnDesc = mission.m_MissionType + ": " + mission.m_Goal + " units";
                break;
        }
        // Every description ends with this suffix. Mission 5, built with oneRun true, reads
        // "Collect 200  coins in one run.".
        returnDesc += (mission.m_OneRun) ? " in one run." : ".";
        return returnDesc;
    }
 	
	private float		m_Goal;
	private int		m_Cost;
	private MissionType m_MissionType;
    private bool m_OneRun;
	
    private string m_Name = "INVALID NAME";
    private string m_Description = "INVALID DESC";
    private bool m_IsDirty = false; 
    /// <summary>
    /// Read once by the Progress setter when the mission completes. Set it to true before a
    /// completion that should not send the GA event.
    /// </summary>
    public bool skipping = false;
	/// <summary>
	/// Gates the Progress setter. It is set by MissionSet.Activate and Deactivate and by
	/// ResetMission.
	/// </summary>
	public bool Active = false;

	
	/// <summary>
	/// Tests a candidate absolute progress value against the goals of current-set missions of this
	/// type, without changing anything. It ignores Active and stored progress, and returns false
	/// once every set is done. Example: with a current Jumps goal of 20, progress 20 returns true
	/// and 19 returns false.
	/// </summary>
	static public bool HasCompletedGoal(MissionType type, float progress)
    {
        if (CurrentMissionIndex < MissionSets.Length)
        {
            MissionSet currentMissionSet = MissionSets[CurrentMissionIndex];

            if ((currentMissionSet.MissionA.m_MissionType == type)
                && (progress >= currentMissionSet.MissionA.m_Goal))
            {

                return true;
            }
            else if ((currentMissionSet.MissionB.m_MissionType == type)
                    && (progress >= currentMissionSet.MissionB.m_Goal))
            {

                return true;
            }
            else if ((currentMissionSet.MissionC.m_MissionType == type)
                    && (progress >= currentMissionSet.MissionC.m_Goal))
            {

                return true;
            }
        }
		return false;
	}
	
	/// <summary>
	/// Adds the delta to every current-set mission of this type, so a set holding two missions of
	/// one type advances both. Each += goes through the Progress setter, so inactive or completed
	/// missions ignore it.
	/// </summary>
	static public void AddProgressToMissions(MissionType type, float progress)
    {
        if (CurrentMissionIndex < MissionSets.Length)
        {
            // The set is captured once. If mission A completes and moves CurrentMissionIndex, the
            // checks for B and C still use this same set.
            MissionSet currentMissionSet = MissionSets[CurrentMissionIndex];
            
			if( currentMissionSet.MissionA.m_MissionType == type ) 
	        {
		    	currentMissionSet.MissionA.Progress += progress;
			}
            
			if( currentMissionSet.MissionB.m_MissionType == type ) 
	        {
		    	currentMissionSet.MissionB.Progress += progress;
			}
            
			if( currentMissionSet.MissionC.m_MissionType == type ) 
	        {
		    	currentMissionSet.MissionC.Progress += progress;
			}
        }
	}
}
