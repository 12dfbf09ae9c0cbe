/*
 * iOS rating manager: AskToRate sets PlayerData.AskedToRate to 1, which HasRated reads, and passes
 * the app name to the binding before the base step.
 */
#define DEBUG_TRACE
using UnityEngine;

public class AVRatingsManagerIOS : AVRatingsManager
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
		AVRatingsManagerBinding.AskToRate("Angry Gran Run");

		base.AskToRate();
	}
}
