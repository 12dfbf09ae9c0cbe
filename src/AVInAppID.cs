/*
 * Describes one purchasable item with per-store IDs, price text and a purchase action, and each
 * instance registers itself in the shared IDs list when it is constructed.
 */
using System.Collections.Generic;
using System;

public class AVInAppID
{
    public static List<AVInAppID> IDs;

    public string Name;
    public string iOSID;
    public string MacID;
    public string AndroidID;
    public string AmazonID;
    public string WindowsPhoneID;

    public bool Managed;
    public Action OnBought;

    public string Price = string.Empty;
    public string Display;
    
    public bool isPlayableChracter;

    public AVInAppID()
    {
        // The list is created on first construction, and entries are never removed, so duplicate
        // items are kept.
        if (IDs == null)
            IDs = new List<AVInAppID>();
        IDs.Add(this);
    }
}
