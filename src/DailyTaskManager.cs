using UnityEngine;
using System;

/// <summary>
/// The daily task: each day has a word whose letters are picked up one at a time on the track.
/// Spelling the whole word pays the reward of the current day of a five-day streak; a missed day
/// starts the streak again.
/// </summary>
public class DailyTaskManager : MonoBehaviour
{
	/// <summary>
	/// When true, the day after a full streak starts a new streak; otherwise the last reward
	/// repeats.
	/// </summary>
	public const bool RESET_STREAK_ON_COMPLETE = true;

	/// <summary>
	/// Coins paid for the word on each day of the streak.
	/// </summary>
	public static int[] Rewards = new int[] { 250, 500, 1000, 2500, 5000 };

	public static DailyTaskManager Manager;

	private static readonly string[] Words = new string[]
	{
		"BOOST", "PUNKS", "ALIEN", "BASH", "COINS", "JUMP", "SLIDE", "MAGNET",
		"ZOMBIE", "NINJA", "PANDA", "SPRINT", "HANDBAG", "ESCAPE", "SANTA"
	};

	private const string WordDayKey = "DailyTaskWordDay";
	private const string LettersKey = "DailyTaskLetters";
	private const string DaysCompletedKey = "DailyTaskDaysCompleted";
	private const string LastCompletedDayKey = "DailyTaskLastCompletedDay";

	private static readonly DateTime FirstDay = new DateTime(2000, 1, 1);

	/// <summary>
	/// Letter models, each named after its letter; the first one stands in for a missing letter.
	/// </summary>
	public GameObject[] LetterPrefabs;

	private int m_WordDay;
	private int m_LettersCollected;
	private int m_DaysCompleted;
	private int m_LastCompletedDay = -1;
	private DateTime m_NextWordTime;

	private PowerUpObject m_Letter;
	private stCell m_LetterCell;

	/// <summary>
	/// True while the track should offer the next letter of today's word instead of a power-up:
	/// the word is unfinished and no letter is out on the track.
	/// </summary>
	public static bool SpawningLetters
	{
		get
		{
			return Manager != null && Manager.WordAvailable && Manager.m_Letter == null;
		}
	}

	/// <summary>
	/// True until today's word is spelled.
	/// </summary>
	public bool WordAvailable
	{
		get
		{
			return m_LettersCollected < GetCurrentWord().Length;
		}
	}

	void Awake()
	{
		Manager = this;

		m_WordDay = PlayerPrefs.GetInt(WordDayKey, -1);
		m_LettersCollected = PlayerPrefs.GetInt(LettersKey, 0);
		m_DaysCompleted = PlayerPrefs.GetInt(DaysCompletedKey, 0);
		m_LastCompletedDay = PlayerPrefs.GetInt(LastCompletedDayKey, -1);

		CheckForWordReset();
	}

	public void OnUpdate()
	{
		// Picking up any power-up clears every pickup off the track, this letter too.
		if (m_Letter != null && m_LetterCell != null && m_LetterCell.PowerUp != m_Letter)
		{
			m_Letter = null;
			m_LetterCell = null;
		}

		UpdateTimer();
	}

	/// <summary>
	/// Starts a new word when the day has changed since the current one was set.
	/// </summary>
	public void UpdateTimer()
	{
		if (DateTime.Now >= m_NextWordTime)
		{
			CheckForWordReset();
		}
	}

	public void CheckForWordReset()
	{
		int today = GetDayNumber(DateTime.Today);
		m_NextWordTime = DateTime.Today.AddDays(1.0);

		if (m_WordDay == today)
		{
			return;
		}

		KillLetter();

		m_WordDay = today;
		m_LettersCollected = 0;
		PlayerData.ShowingNewDailyMissionTag = true;

		// A day without a finished word breaks the streak.
		if (m_LastCompletedDay < today - 1)
		{
			m_DaysCompleted = 0;
		}
		else if (RESET_STREAK_ON_COMPLETE && m_DaysCompleted >= Rewards.Length)
		{
			m_DaysCompleted = 0;
		}

		Save();
	}

	public string GetCurrentWord()
	{
		return Words[m_WordDay >= 0 ? m_WordDay % Words.Length : 0];
	}

	public int GetNumLettersCollected()
	{
		return m_LettersCollected;
	}

	/// <summary>
	/// Days of the streak finished so far, today included once its word is spelled.
	/// </summary>
	public int GetDaysCompleted()
	{
		return m_DaysCompleted;
	}

	/// <summary>
	/// Today's place in the streak, from 0 to 4.
	/// </summary>
	public int GetCurrentDayIntoStreak()
	{
		int day = WordAvailable ? m_DaysCompleted : m_DaysCompleted - 1;
		return Mathf.Clamp(day, 0, Rewards.Length - 1);
	}

	/// <summary>
	/// Puts the next letter of the word on the cell, where the player picks it up like a power-up.
	/// </summary>
	public void SpawnLetter(stCell cell, Vector3 position)
	{
		if (!WordAvailable || m_Letter != null)
		{
			return;
		}

		string letter = GetCurrentWord().Substring(m_LettersCollected, 1);

		float rotation = 0.0f;
		switch (cell.CellDirection)
		{
		case enCellDir.South:
			rotation = 180.0f;
			break;
		case enCellDir.East:
			rotation = 90.0f;
			break;
		case enCellDir.West:
			rotation = 270.0f;
			break;
		}

		GameObject letterObject = PoolingManager.Create(GetLetterPrefab(letter), position, Quaternion.Euler(0.0f, rotation, 0.0f));

		m_Letter = new PowerUpObject(letterObject, PowerUpType.DailyTaskLetter);
		m_LetterCell = cell;
		cell.m_Powerups.Add(m_Letter);
		cell.PowerUp = m_Letter;
	}

	/// <summary>
	/// Takes the letter off the track unpicked; the same letter comes again.
	/// </summary>
	public void KillLetter()
	{
		if (m_Letter == null)
		{
			return;
		}

		PoolingManager.Recycle(m_Letter.mesh);

		if (m_LetterCell != null)
		{
			m_LetterCell.m_Powerups.Remove(m_Letter);
			if (m_LetterCell.PowerUp == m_Letter)
			{
				m_LetterCell.PowerUp = null;
			}
		}

		m_Letter = null;
		m_LetterCell = null;
	}

	/// <summary>
	/// The player picked up the letter (the pickup itself clears it from the track).
	/// </summary>
	public void AwardLetter()
	{
		m_Letter = null;
		m_LetterCell = null;

		if (!WordAvailable)
		{
			return;
		}

		m_LettersCollected++;

		if (WordAvailable)
		{
			NMenuManager.Manager.m_PlayMenu.DisplayLetterNotification();
		}
		else
		{
			CompleteWord();
		}

		Save();
	}

	public void Save()
	{
		PlayerPrefs.SetInt(WordDayKey, m_WordDay);
		PlayerPrefs.SetInt(LettersKey, m_LettersCollected);
		PlayerPrefs.SetInt(DaysCompletedKey, m_DaysCompleted);
		PlayerPrefs.SetInt(LastCompletedDayKey, m_LastCompletedDay);
		PlayerPrefs.Save();
	}

	void CompleteWord()
	{
		int reward = Rewards[Mathf.Min(m_DaysCompleted, Rewards.Length - 1)];

		m_DaysCompleted++;
		m_LastCompletedDay = m_WordDay;

		PlayerData.Coins += reward;
		GameData.CoinsToSpend = PlayerData.Coins;

		NMenuManager.Manager.SendNotification("Daily Task Complete", "You earned " + reward.ToString("N0") + " coins!", "");
		Mission.AddProgressToMissions(MissionType.CompleteDailyTask, 1);
	}

	GameObject GetLetterPrefab(string letter)
	{
		for (int i = 0; i < LetterPrefabs.Length; ++i)
		{
			if (LetterPrefabs[i] != null && LetterPrefabs[i].name == letter)
			{
				return LetterPrefabs[i];
			}
		}
		return LetterPrefabs[0];
	}

	static int GetDayNumber(DateTime date)
	{
		return (int)(date.Date - FirstDay).TotalDays;
	}
}
