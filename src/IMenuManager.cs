/*
 * A MonoBehaviour base for menu managers in which every virtual display and pop method throws
 * NotImplementedException. A subclass must override each method its callers use.
 */
using System;
using UnityEngine;

public class IMenuManager : MonoBehaviour
{
    /// <summary>
    /// Any call that reaches one of these defaults throws, so a missing override appears as an
    /// exception, not as a silent no-op.
    /// </summary>
    public virtual void PopMenu()
    {
        throw new NotImplementedException("IMenuManager: PopMenu Not Implemented");
    }

    public virtual void DisplayMainMenu()
    {
        throw new NotImplementedException("IMenuManager: DisplayMainMenu Not Implemented");
    }

    public virtual void DisplayOptionsMenu()
    {
        throw new NotImplementedException("IMenuManager: DisplayOptionsMenu Not Implemented");
    }

    public virtual void DisplayMoreCoinsMenu()
    {
        throw new NotImplementedException("IMenuManager: DisplayMoreCoinsMenu Not Implemented");
    }

    public virtual void DisplayAchievementsMenu()
    {
        throw new NotImplementedException("IMenuManager: DisplayAchievementsMenu Not Implemented");
    }

    public virtual void DisplayDailyTaskMenu()
    {
        throw new NotImplementedException("IMenuManager: DisplayDailyTaskMenu Not Implemented");
    }

    public virtual void DisplayLevelEndMenu()
    {
        throw new NotImplementedException("IMenuManager: DisplayLevelEndMenu Not Implemented");
    }

    public virtual void DisplayMissionsMenu()
    {
        throw new NotImplementedException("IMenuManager: DisplayMissionsMenu Not Implemented");
    }

    public virtual void DisplayPauseMenu()
    {
        throw new NotImplementedException("IMenuManager: DisplayPauseMenu Not Implemented");
    }

    public virtual void DisplayPlayMenu()
    {
        throw new NotImplementedException("IMenuManager: DisplayPlayMenu Not Implemented");
    }

    public virtual void DisplayStoreMenu()
    {
        throw new NotImplementedException("IMenuManager: DisplayStoreMenu Not Implemented");
    }

    public virtual void DisplayGetJarMenu()
    {
        throw new NotImplementedException("IMenuManager: DisplayGetJarMenu Not Implemented");
    }
}
