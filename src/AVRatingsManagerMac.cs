/*
 * Mac rating manager that records PlayerData.AskedToRate as 1 before the base step, and HasRated
 * reads that flag back.
 */
using UnityEngine;

public class AVRatingsManagerMac : AVRatingsManager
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

        base.AskToRate();
    }
}
