/*
 * Serializable record of one Facebook friend's id, name, score and profile picture data.
 */
using UnityEngine;

[System.Serializable]
public class AVFacebookFriend {
	public string			ID;
	public string			Name;
	public int				Score;
	public string			ProfileURL;
	public int				ProfileTimes; 
	public Texture2D		ProfilePicture;
	
	public AVFacebookFriend ()
	{	
	}
	
	public AVFacebookFriend (string id, string name, string score, string photoURL)
	{
		ID				= id;
		Name			= name;
		// int.Parse throws on a null or non-numeric score, so "42" gives 42 but "42a" fails.
		Score			= int.Parse(score);
		ProfileURL 		= photoURL;
	}
}
