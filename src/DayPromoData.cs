/*
 * Counts completed days for one named promo across sessions. LoadData reads the count through
 * PlayerData's secure storage and the last-counted date from PlayerPrefs, under a key passed
 * through AVUtility.ScrambleStringFlip. CheckNumberOfDaysCompleted advances the count at most once
 * per calendar day until dayAmount is reached. Callers must call SaveData to keep the change.
 * PurchaseMade jumps the count to dayAmount, which stops further increments.
 */
using System;


using UnityEngine;

public class DayPromoData : MonoBehaviour {

	public string promoName = "Football";
	
	public int dayAmount = 7;
	
	private DateTime m_CurrentTimeStamp;
	
	private int m_NumberOfDaysCompleted;
	
	public void SaveData () {
		// Clamps the stored count to dayAmount; with dayAmount 7, a count of 9 is saved as 7.
		PlayerData.SetIntSecure(promoName + "DaysCompleted", Mathf.Min(dayAmount, m_NumberOfDaysCompleted));
		// Written with ToString and read back with DateTime.Parse, both using the current
		// culture's format.
		PlayerPrefs.SetString(AVUtility.ScrambleStringFlip(promoName + "TimeStamp"), m_CurrentTimeStamp.ToString());
		PlayerPrefs.Save ();
	}
	
	public void LoadData () {
		m_NumberOfDaysCompleted = PlayerData.GetIntSecure(promoName + "DaysCompleted");
		
		string theResult = PlayerPrefs.GetString(AVUtility.ScrambleStringFlip(promoName + "TimeStamp"), string.Empty);
		if (theResult != string.Empty) {
			m_CurrentTimeStamp = DateTime.Parse(theResult);
		} else {
			
			// MinValue has an earlier date than any real day, so the first check after this counts
			// a day.
			m_CurrentTimeStamp = DateTime.MinValue;
			SaveData ();
		}
	}
	
	public bool CheckNumberOfDaysCompleted()
	{
		if (m_NumberOfDaysCompleted < dayAmount) {
			
			if (m_NumberOfDaysCompleted == (dayAmount - 1)) {
				
				// Parses the start time only on the final day; the result is not used further, and
				// an unset key reads as now.
				DateTime startTime = DateTime.Parse (PlayerPrefs.GetString("AnalyticsStart" + promoName, DateTime.Now.ToString()));
				TimeSpan sinceLastCompletion = DateTime.Now.Date.Subtract (startTime);
			}
			
			// we keep track of the first time the player has accessed this promo
			if (m_NumberOfDaysCompleted <= 0) {
				// Runs while no day has been counted, so the start time is rewritten on each such
				// call.
				PlayerPrefs.SetString("AnalyticsStart" + promoName, DateTime.Now.ToString());
				PlayerPrefs.Save();
			}
			
			// Compares dates only: a stamp of yesterday's midnight counts today, while any time
			// today returns false.
			if (System.DateTime.Now.Date > m_CurrentTimeStamp.Date) {
				
				m_NumberOfDaysCompleted++;
				m_CurrentTimeStamp = System.DateTime.Now.Date;
				return true;
			}
		}
		return false;
	}
	
	public int NumberDaysCompleted
	{
		get { return m_NumberOfDaysCompleted; }
	}
	
	public void PurchaseMade() {
		// Makes the count equal dayAmount, so every later check returns false.
		m_NumberOfDaysCompleted = dayAmount;
		Flurry.TrackEvent("PurchaseMade (" + promoName + " Promo)", PlayerData.NumTimesPlayedBracketed, "Total Runs");
	}
}
