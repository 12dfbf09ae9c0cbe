/*
 * Android rating manager: AskToRate sets PlayerData.AskedToRate to 1, which HasRated reads, and
 * asks the Android interface to rate before the base step.
 */
#define DEBUG_TRACE
using UnityEngine;

public class AVRatingsManagerAndroid : AVRatingsManager
{
	#region Initialization

    protected override void OnStart()
    {
        base.OnStart();
    }
	#endregion

    public override bool HasRated()
    {
        return PlayerData.AskedToRate == 1;	
    }

    public override void AskToRate()
    {
		PlayerData.AskedToRate = 1;
		AVAndroidInterface.RateGame("Angry Gran Run", "com.granny.superfast");

		base.AskToRate();
	}
}
