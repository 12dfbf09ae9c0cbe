/*
 * Holds theme settings as static shared instances, one for each ThemeEnum value: display name,
 * collectable and its character, purchase ID, per-platform leaderboard IDs and icon path.
 * CurrentTheme maps csGranRun.theme to one of these instances on the first read and caches it in
 * _currentTheme, so later reads return the same object. The two version helpers build strings from
 * csGranRun.versionNumbers, and one of them splices those numbers into the assembly's own version.
 */
using System;
using System.Reflection;

public  class AGTheme
{
	/// <summary>
	/// Cache behind CurrentTheme. It is null until that property first resolves a theme, and no
	/// code here resets it, so a later change to csGranRun.theme does not change CurrentTheme.
	/// </summary>
	private static AGTheme _currentTheme;
	
    /// <summary>
    /// CurrentTheme maps each value to one static theme, with TOKYO going to the instance named
    /// Japan. The explicit numbers fix what an integer cast to this enum selects, so changing them
    /// changes which theme that integer picks.
    /// </summary>
    public enum ThemeEnum
    {
        RUSSIA = 0,
        PARIS = 1,
        MEXICO = 2,
        LONDON = 3,
        BRAZIL = 4,
        MIAMI = 5,
        TURKEY = 6,
        AUSTRALIA = 7,
        TOKYO = 8,
        HALLOWEEN = 9,
        INDIA = 10,
        XMAS = 11,
    }

    public string Name;
	
	/// <summary>
	/// None of the static themes below set this, so on each of them it stays false.
	/// </summary>
	public bool ShouldUseMidHole;

    // Collectable information
    public string CollectableName;
    public string CollectableCharacterName;
    /// <summary>
    /// Keys follow no single pattern across themes, for example "Australia_Collectable" against
    /// "Brazil_Pinata". Read the key from the theme rather than building it from Name.
    /// </summary>
    public string CollectableSaveDataKey;

    /// <summary>
    /// Every theme below sets this together with CollectableCharacter and CollectableCharacterIAP,
    /// so when a theme's character changes, all three need changing.
    /// </summary>
    public GranRunCharacters.CharacterNames CollectableCharacterID;
    public AGCharacterData CollectableCharacter;
    public AVInAppID CollectableCharacterIAP;

    // Leaderboard ID's
    public string LeaderboardiOSID;
    /// <summary>
    /// The class only stores the three leaderboard IDs and contains no logic that picks between
    /// them.
    /// </summary>
    public string LeaderboardAndroidID;
    public string LeaderboardGameCircleID;

    // Icons
    public string IconPath;

    // Themes
    public static AGTheme Australia = new AGTheme()
    {
        Name = "Australia",
        CollectableName = "Hats",
        CollectableCharacterName = "Australia_Character",
        CollectableSaveDataKey = "Australia_Collectable",
        CollectableCharacterID = GranRunCharacters.CharacterNames.Kangoroo,
        CollectableCharacter = AGCharacterData.Roo_Kangoroo,
        CollectableCharacterIAP = AVInAppUnity.KangarooPurchase,
        LeaderboardiOSID = "com.torriro.angrygranrun.australia.leaderboard.distance",
        LeaderboardAndroidID = "CgkIlYrUstAfEAIQJw",
        LeaderboardGameCircleID = "agr_leaderboard_distance_australia",
        IconPath = "External Assets/Icons/Normal",
    };

    /// <summary>
    /// Each static theme is one shared mutable object, so a field changed through CurrentTheme or
    /// through these fields changes it for every reader of that theme.
    /// </summary>
    public static AGTheme Brazil = new AGTheme()
    {
        Name = "Brazil",
        CollectableName = "Pinata",
        CollectableCharacterName = "BRAZIL_CHARACTER",
        CollectableSaveDataKey = "Brazil_Pinata",
        CollectableCharacterID = GranRunCharacters.CharacterNames.BrazilianGirl,
        CollectableCharacter = AGCharacterData.Jess_BrazilianGirl,
        CollectableCharacterIAP = AVInAppUnity.BrazilianGirlPurchase,
        LeaderboardiOSID = "com.torriro.angrygranrun.brazil.leaderboard.distance",
        LeaderboardAndroidID = "CgkIlYrUstAfEAIQKA",
        LeaderboardGameCircleID = "agr_leaderboard_distance_brazil",
        IconPath = "External Assets/Icons/Normal",
    };

    public static AGTheme Halloween = new AGTheme()
    {
        Name = "Halloween",
        CollectableName = "Skulls",
        CollectableCharacterName = "HALLOWEEN_CHARACTER",
        CollectableSaveDataKey = "HALLOWEEN_SKULLS",
        CollectableCharacterID = GranRunCharacters.CharacterNames.Skeleton,
        CollectableCharacter = AGCharacterData.Bones_Skeleton,
        CollectableCharacterIAP = AVInAppUnity.SkeletonPurchase,
        LeaderboardiOSID = "com.torriro.angrygranrun.halloween.leaderboard.distance",
        LeaderboardAndroidID = "CgkIlYrUstAfEAIQKQ",
        LeaderboardGameCircleID = "agr_leaderboard_distance_halloween",
        IconPath = "External Assets/Icons/Normal",
    };

    public static AGTheme India = new AGTheme()
    {
        Name = "India",
        CollectableName = "Watches",
        CollectableCharacterName = "INDIA_CHARACTER",
        CollectableSaveDataKey = "India_Watch",
        CollectableCharacterID = GranRunCharacters.CharacterNames.Slumboy,
        CollectableCharacter = AGCharacterData.Raj_Slumboy,
        CollectableCharacterIAP = AVInAppUnity.RajSlumboyPurchase,
        LeaderboardiOSID = "com.torriro.angrygranrun.india.leaderboard.distance",
        LeaderboardAndroidID = "CgkIlYrUstAfEAIQKg",
        LeaderboardGameCircleID = "agr_leaderboard_distance_india",
        IconPath = "External Assets/Icons/Normal",
    };

    /// <summary>
    /// ThemeEnum has no JAPAN value, so CurrentTheme reaches this instance through ThemeEnum.TOKYO.
    /// </summary>
    public static AGTheme Japan = new AGTheme()
    {
        Name = "Japan",
        CollectableName = "Rock",
        CollectableCharacterName = "JAPAN_CHARACTER",
        CollectableSaveDataKey = "Japan_Rock",
        CollectableCharacterID = GranRunCharacters.CharacterNames.Golem,
        CollectableCharacter = AGCharacterData.Golem,
        CollectableCharacterIAP = AVInAppUnity.GolemPurchase,
        LeaderboardiOSID = "com.torriro.angrygranrun.japan.leaderboard.distance",
        LeaderboardAndroidID = "CgkIlYrUstAfEAIQKw",
        LeaderboardGameCircleID = "agr_leaderboard_distance_japan",
        IconPath = "External Assets/Icons/Normal",
    };

    public static AGTheme London = new AGTheme()
    {
        Name = "London",
        CollectableName = "Crowns",
        CollectableCharacterName = "LONDON_CHARACTER",
        CollectableSaveDataKey = "London_Pinata",
        CollectableCharacterID = GranRunCharacters.CharacterNames.Guardian,
        CollectableCharacter = AGCharacterData.Harry_Guardian,
        CollectableCharacterIAP = AVInAppUnity.GuardPurchase,
        LeaderboardiOSID = "com.torriro.angrygranrun.london.leaderboard.distance",
        LeaderboardAndroidID = "CgkIlYrUstAfEAIQLA",
        LeaderboardGameCircleID = "agr_leaderboard_distance_london",
        IconPath = "External Assets/Icons/Normal",
    };

    public static AGTheme Mexico = new AGTheme()
    {
        Name = "Mexico",
        CollectableName = "Pinatas",
        CollectableCharacterName = "MEXICO_CHARACTER",
        CollectableSaveDataKey = "Mexico_Pinata",
        CollectableCharacterID = GranRunCharacters.CharacterNames.Mexican,
        CollectableCharacter = AGCharacterData.Carlos_Mexican,
        CollectableCharacterIAP = AVInAppUnity.MexicanPurchase,
        LeaderboardiOSID = "com.torriro.angrygranrun.mexico.leaderboard.distance",
        LeaderboardAndroidID = "CgkIlYrUstAfEAIQLQ",
        LeaderboardGameCircleID = "CgkImfCZrIMLEAIQBg",
        IconPath = "External Assets/Icons/Normal",
    };

    public static AGTheme Miami = new AGTheme()
    {
        Name = "Miami",
        CollectableName = "Roller Blade",
        CollectableCharacterName = "Miami_Character",
        CollectableSaveDataKey = "Miami_Collectable_1",
        CollectableCharacterID = GranRunCharacters.CharacterNames.RollerSkater,
        CollectableCharacter = AGCharacterData.Chad_RollerSkater,
        CollectableCharacterIAP = AVInAppUnity.RollerBladerPurchase,
        LeaderboardiOSID = "com.torriro.angrygranrun.miami.leaderboard.distance",
        LeaderboardAndroidID = "CgkIlYrUstAfEAIQLg",
        LeaderboardGameCircleID = "agr_leaderboard_distance_miami",
        IconPath = "External Assets/Icons/Normal",
    };

    public static AGTheme Paris = new AGTheme()
    {
        Name = "Paris",
        CollectableName = "Hearts",
        CollectableCharacterName = "PARIS_CHARACTER",
        CollectableSaveDataKey = "Paris_Heart",
        CollectableCharacterID = GranRunCharacters.CharacterNames.Cupid,
        CollectableCharacter = AGCharacterData.Cupid,
        CollectableCharacterIAP = AVInAppUnity.Cupid7DaysPurchase,
        LeaderboardiOSID = "com.torriro.angrygranrun.paris.leaderboard.distance",
        LeaderboardAndroidID = "CgkIlYrUstAfEAIQLw",
        LeaderboardGameCircleID = "CgkIlYrUstAfEAIQLw",
        IconPath = "External Assets/Icons/Normal",
    };

    public static AGTheme Russia = new AGTheme()
    {
        Name = "Russia",
        CollectableName = "Red Ushanka",
        CollectableCharacterName = "RUSSIA_CHARACTER",
        CollectableSaveDataKey = "Russia_Hat",
        CollectableCharacterID = GranRunCharacters.CharacterNames.RussiaGirl,
        CollectableCharacter = AGCharacterData.Maria_RussianGirl,
        CollectableCharacterIAP = AVInAppUnity.RussianGirlPurchase,
        LeaderboardiOSID = "com.torriro.angrygranrun.russia.leaderboard.distance",
        LeaderboardAndroidID = "CgkIlYrUstAfEAIQMA",
        LeaderboardGameCircleID = "agr_leaderboard_distance_Russia",
        IconPath = "External Assets/Icons/Normal",
    };

    public static AGTheme Turkey = new AGTheme()
    {
        Name = "Turkey",
        CollectableName = "Fez",
        CollectableCharacterName = "Turkey_Character",
        CollectableSaveDataKey = "Turkey_Collectable",
        CollectableCharacterID = GranRunCharacters.CharacterNames.CarpetMan,
        CollectableCharacter = AGCharacterData.Ali_CarpetMan,
        CollectableCharacterIAP = AVInAppUnity.CarpetManPurchase,
        LeaderboardiOSID = "com.torriro.angrygranrun.turkey.leaderboard.distance",
        LeaderboardAndroidID = "CgkIlYrUstAfEAIQMQ",
        LeaderboardGameCircleID = "agr_leaderboard_distance_turkey",
        IconPath = "External Assets/Icons/Normal",
    };

    /// <summary>
    /// Its Name is "Christmas", while the matching enum value is XMAS, so Name can't be used to
    /// look up the enum.
    /// </summary>
    public static AGTheme Xmas = new AGTheme()
    {
		Name = "Christmas",
        CollectableName = "Candy Canes",
        CollectableCharacterName = "XMAS_CHARACTER",
        CollectableSaveDataKey = "Xmas_Cane",
        CollectableCharacterID = GranRunCharacters.CharacterNames.Santa,
        CollectableCharacter = AGCharacterData.Santa,
        CollectableCharacterIAP = AVInAppUnity.SantaPurchase,
        LeaderboardiOSID = "com.torriro.angrygranrun.xmas2015.leaderboard.distance",
        LeaderboardAndroidID = "CgkIlYrUstAfEAIQMg",
        LeaderboardGameCircleID = "CgkIlYrUstAfEAIQMg",
        IconPath = "External Assets/Icons/Normal",
    };

    /// <summary>
    /// Resolves csGranRun.theme lazily, on the first read. If csGranRun.theme holds a value outside
    /// the twelve named ThemeEnum values, no case matches and the property returns null. Because
    /// the cache is still null, the lookup is tried again on the next read.
    /// </summary>
    public static AGTheme CurrentTheme
    {
        get
        {
			if(_currentTheme == null)
			{
				switch (csGranRun.theme)
	            {
	                case AGTheme.ThemeEnum.RUSSIA: _currentTheme = AGTheme.Russia; break;
	                case AGTheme.ThemeEnum.PARIS: _currentTheme = AGTheme.Paris; break;
	                case AGTheme.ThemeEnum.MEXICO: _currentTheme = AGTheme.Mexico; break;
	                case AGTheme.ThemeEnum.LONDON: _currentTheme = AGTheme.London; break;
	                case AGTheme.ThemeEnum.BRAZIL: _currentTheme = AGTheme.Brazil; break;
	                case AGTheme.ThemeEnum.MIAMI: _currentTheme = AGTheme.Miami; break;
	                case AGTheme.ThemeEnum.TURKEY: _currentTheme = AGTheme.Turkey; break;
	                case AGTheme.ThemeEnum.AUSTRALIA: _currentTheme = AGTheme.Australia; break;
	                case AGTheme.ThemeEnum.TOKYO: _currentTheme = AGTheme.Japan; break;
	                case AGTheme.ThemeEnum.HALLOWEEN: _currentTheme = AGTheme.Halloween; break;
	                case AGTheme.ThemeEnum.INDIA: _currentTheme = AGTheme.India; break;
	                case AGTheme.ThemeEnum.XMAS: _currentTheme = AGTheme.Xmas; break;
	            }
			}
			
            return _currentTheme;
        }
    }
    
    /// <summary>
    /// Splits the dotted version of the assembly that holds AGTheme into parts. It puts major in
    /// part 0, and minior in part 1 with ".androidPatch" added when androidPatch is above zero,
    /// then rejoins the parts with dots. With assembly version 1.0.4567.12345, major 2, minior 5
    /// and androidPatch 1, the result is "2.5.1.4567.12345"; with androidPatch 0 it is
    /// "2.5.4567.12345".
    /// </summary>
    public static string GetAssemblyVersion()
    {
        csGranRun.AGVersioning v = csGranRun.versionNumbers;
        // Version.ToString always yields at least the major and minor parts, so indexes 0 and 1
        // below exist.
        string[] _versionNumbers = Assembly.GetAssembly(typeof(AGTheme)).GetName().Version.ToString().Split('.');

        _versionNumbers[0] = v.major.ToString();
        // Placing the patch inside element 1 adds one more dot-separated part to the result; it
        // does not overwrite a later assembly part.
        _versionNumbers[1] = v.androidPatch > 0 ? v.minior.ToString() + "." + v.androidPatch.ToString() : v.minior.ToString();

        string version = string.Empty;

        // Appends a dot after every element except the last, which gives the same result as
        // string.Join with ".".
        for (int i = 0; i < _versionNumbers.Length; ++i)
            version += i >= (_versionNumbers.Length - 1) ? _versionNumbers[i] : _versionNumbers[i] + ".";

        return version;
    }
    
    /// <summary>
    /// Builds "major.minior" and appends ".androidPatch" only when androidPatch is above zero.
    /// Major 2 and minior 5 give "2.5" with androidPatch 0 and "2.5.3" with androidPatch 3. Unlike
    /// GetAssemblyVersion, it takes nothing from the assembly.
    /// </summary>
    public static string GetStandardVersion()
    {
        csGranRun.AGVersioning v = csGranRun.versionNumbers;
        string version = v.major.ToString() + "." + v.minior.ToString();
        
        if (v.androidPatch > 0)
            version += "." + v.androidPatch;
        
        return version;
    }
}
