/*
 * Editor rating manager whose HasRated always returns true; AskToRate still records AskedToRate as
 * 1 and traces before the base step.
 */
#define DEBUG_TRACE
using UnityEngine;

public class AVRatingsManagerEditor : AVRatingsManager
{
    #region Initialization

    protected override void OnStart()
    {
        base.OnStart();
    }

    #endregion

    public override bool HasRated()
    {
        return true;
    }

    public override void AskToRate()
    {
		PlayerData.AskedToRate = 1;
        TorriRo.Debug.Trace("AVRatingsManagerEditor", "Asking to rate");

        base.AskToRate();
    }
}
