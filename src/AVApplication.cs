/*
 * Fixed answers to platform capability checks: quitting allowed, touchscreen present, no keyboard.
 */
using UnityEngine;

public static class AVApplication
{
    public static bool CanQuitToDesktop()
    {
        return true;
    }
    
    public static bool HasTouchscreen()
    {
        return true;
    }
    
    public static bool HasKeyboard()
    {
        return false;
    }
}
