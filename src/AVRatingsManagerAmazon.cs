/*
 * Handles the rating prompt. AskToRate sets AskedToRate to 1 before showing a yes/no box that
 * opens the store page only on YES, and HasRated just checks that flag, so having been asked
 * counts as having rated.
 */
using UnityEngine;

public class AVRatingsManagerAmazon : AVRatingsManager
{
	#region Init
	
	protected override void OnStart()
	{
		base.OnStart();
	}
	
	#endregion
	#region Management
	public override bool HasRated()
	{
		return PlayerData.AskedToRate == 1;
	}

	public override void AskToRate()
	{
		PlayerData.AskedToRate = 1;

		AVMsgBox.Show("Add A Market Rating!", "If you like Angry Gran Run please give us a rating! Your support is the source of our improvement!"
		              , AVMsgBoxType.YES_NO, delegate(AVMsgBoxResponse response){
			
			if (response == AVMsgBoxResponse.YES)
				Application.OpenURL("amzn://apps/android?p=com.granny.superfast");
		});

		base.AskToRate();
	}



	#endregion
}
