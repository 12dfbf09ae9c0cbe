/*
 * Defines the game's fixed catalogue of playable characters as static instances, each holding
 * shop, unlock and wing or shield placement data. Every constructed instance registers itself in a
 * shared static list in creation order, and the static lookups scan that list linearly. Unlock
 * state is read and written under each entry's UnlockKey, either in PlayerPrefs or through
 * PlayerData's secure accessors depending on its save type. Selection is stored as the entry's ID
 * in PlayerData.SkinSelected. For the menu, a character object is built lazily, cached, shown,
 * hidden and destroyed, while GetOrderedCharacters assembles the display order, including
 * theme-dependent entries.
 */
using System;
using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// One instance per character; the static fields below make up the built-in catalogue, and each
/// one's constructor enrolls it in StaticList before its object-initializer values are assigned.
/// </summary>
public class AGCharacterData
{
    /// <summary>
    /// Returned by GetIsSpecialCostume; entries that leave it out are false.
    /// </summary>
    public bool IsSpecial;

    /// <summary>
    /// Set only on the Xmas entry among the entries here.
    /// </summary>
    public bool IsPermaLocked;

    public bool IsMobileExclusive;

    public bool IsMonthlyCollectable;

    /// <summary>
    /// Among the entries here, WingsRotation is given exactly where this flag is true (ArabPrince,
    /// GingerbreadMan, Santa, CaptainCuddles); everywhere else WingsRotation stays Vector3.zero.
    /// </summary>
    public bool UseWingRotationOverride;

    public bool UsingV2AnimationNames;

    /// <summary>
    /// Entries that set no price (Gran, Dino, Penguin, Snowman, Xmas) keep 0, which GetPriceForType
    /// returns unchanged; -1 from that method means no entry matched at all.
    /// </summary>
    public int Price;

    /// <summary>
    /// Stored in PlayerData.SkinSelected to mark the equipped character and matched by
    /// GetDataForID; the entries here use 0 through 37, each exactly once, with Gran getting 0 by
    /// leaving the field unset.
    /// </summary>
    public int ID;

    public string Name;

    public string PrefabName;

    public string Description;

    /// <summary>
    /// Key under which Unlock writes 1 and IsUnlocked reads the flag back; which store holds it
    /// depends on m_SaveType.
    /// </summary>
    public string UnlockKey;

    /// <summary>
    /// Set, together with ResourcePathIdle, only on Golem, Roo_Kangoroo, Raj_Slumboy and Superhero;
    /// in this class only ResourcePathIdle is read, by GetGameObject.
    /// </summary>
    public string ResourcePath;

    public string ResourcePathIdle;

    /// <summary>
    /// Every entry here sets this to true; IsMale is then left false on entries such as Banana,
    /// Jess or Julia.
    /// </summary>
    public bool HasGender;

    public bool IsMale;

    /// <summary>
    /// Key for GetDataForType, GetPriceForType and GetIsSpecialCostume; Gran never sets it, so Gran
    /// holds the enum's default value.
    /// </summary>
    public GranRunCharacters.CharacterNames CharacterEnum;

    public Vector3 ShieldPositionOffset;

    public Vector3 WingsPositionOffset;

    public Vector3 WingsRotation;

    public Vector3 BasePositionOffset;

    /// <summary>
    /// In-app purchase record tied to the character; null for entries that do not assign one.
    /// </summary>
    public AVInAppID LinkedIAPData;

    /// <summary>
    /// Menu object cache owned by GetGameObject and DestroyGameObject; null means not built yet or
    /// destroyed.
    /// </summary>
    public GameObject GameObjectData;

    /// <summary>
    /// Assigned from the built object's charBoughtSprite child each time GetGameObject builds a new
    /// object.
    /// </summary>
    public UISprite UnlockedSprite;

    /// <summary>
    /// Registry filled by the constructor in creation order, which for the entries here is
    /// declaration order, so every lookup returns the earliest matching entry. It has no
    /// initializer and is created by the first constructor call; reading it from other code forces
    /// static initialisation first, so all entries below exist by then.
    /// </summary>
    public static List<AGCharacterData> StaticList;

    /// <summary>
    /// When true, IsUnlocked returns true without consulting any store; only Gran sets it.
    /// </summary>
    public bool IsFree;

    /// <summary>
    /// Storage selector shared by IsUnlocked and Unlock; entries that do not set it get Unsecure,
    /// the enum's first value, and therefore keep their flag in PlayerPrefs.
    /// </summary>
    private AGCharacterData.SaveType m_SaveType;

    /// <summary>
    /// Built first during static initialisation, so it creates StaticList, becomes its first
    /// element and is the first entry every lookup checks.
    /// </summary>
    public static AGCharacterData Rozz_Alien = new AGCharacterData
    {
        IsSpecial = true,
        Price = 75000,
        ID = 21,
        Name = "Rozz",
        PrefabName = "Alien",
        Description = "This guy is outta this world!",
        UnlockKey = "SkinAlienUnlocked",
        CharacterEnum = GranRunCharacters.CharacterNames.Alien,
        m_SaveType = AGCharacterData.SaveType.BasicScramble,
        WingsPositionOffset = new Vector3(-0.043f, 0.045f, 0f),
        HasGender = true,
        IsMale = true
    };

    public static AGCharacterData ArabPrince = new AGCharacterData
    {
        Price = 900000,
        ID = 14,
        Name = "Arab Prince",
        PrefabName = "ArabPrince",
        Description = "The first revive of a run is free.",
        UnlockKey = "SkinArabPrinceUnlocked",
        CharacterEnum = GranRunCharacters.CharacterNames.ArabPrince,
        m_SaveType = AGCharacterData.SaveType.BasicScramble,
        WingsPositionOffset = new Vector3(-0.05f, 0f, 0.01f),
        UseWingRotationOverride = true,
        WingsRotation = new Vector3(0f, 20f, 270f),
        HasGender = true,
        IsMale = true
    };

    /// <summary>
    /// No m_SaveType is given here, so this character's unlock flag is read and written through
    /// PlayerPrefs rather than PlayerData's secure calls.
    /// </summary>
    public static AGCharacterData Banana = new AGCharacterData
    {
        Price = 30000,
        ID = 4,
        Name = "Banana Gran",
        PrefabName = "BananaGran",
        Description = "Double and Triple coins appear more often.",
        UnlockKey = "SkinEUnlocked",
        CharacterEnum = GranRunCharacters.CharacterNames.GranBanana,
        WingsPositionOffset = new Vector3(0f, 0.0125f, 0.0365f),
        UsingV2AnimationNames = true,
        HasGender = true
    };

    public static AGCharacterData Barbarian = new AGCharacterData
    {
        Price = 50000,
        ID = 12,
        Name = "The Barbarian",
        PrefabName = "BarbarianGran",
        Description = "Get double coins for hitting punks!",
        UnlockKey = "SkinBarbarianUnlocked",
        CharacterEnum = GranRunCharacters.CharacterNames.GranBarbarian,
        m_SaveType = AGCharacterData.SaveType.BasicScramble,
        WingsPositionOffset = new Vector3(-0.043f, 0.045f, 0f),
        HasGender = true,
        IsMale = true
    };

    public static AGCharacterData Jess_BrazilianGirl = new AGCharacterData
    {
        IsSpecial = true,
        IsMonthlyCollectable = true,
        IsMobileExclusive = true,
        Price = 75000,
        ID = 33,
        Name = "Jess",
        PrefabName = "BrazilianGirl",
        Description = "Goal for glory!",
        UnlockKey = "SkinBrazilianGirlUnlocked",
        CharacterEnum = GranRunCharacters.CharacterNames.BrazilianGirl,
        m_SaveType = AGCharacterData.SaveType.BasicScramble,
        WingsPositionOffset = new Vector3(0.0523f, 0.013f, 0f),
        LinkedIAPData = AVInAppUnity.BrazilianGirlPurchase,
        HasGender = true
    };

    public static AGCharacterData Ali_CarpetMan = new AGCharacterData
    {
        IsSpecial = true,
        IsMobileExclusive = true,
        IsMonthlyCollectable = true,
        Price = 75000,
        ID = 35,
        Name = "Ali",
        PrefabName = "Carpet",
        Description = "Open says me!",
        UnlockKey = "SkinCarpetManUnlocked",
        CharacterEnum = GranRunCharacters.CharacterNames.CarpetMan,
        m_SaveType = AGCharacterData.SaveType.BasicScramble,
        WingsPositionOffset = new Vector3(0.0523f, 0.013f, 0f),
        LinkedIAPData = AVInAppUnity.CarpetManPurchase,
        HasGender = true,
        IsMale = true
    };

    public static AGCharacterData Cricket = new AGCharacterData
    {
        Price = 100000,
        ID = 26,
        Name = "Sachin",
        PrefabName = "Cricket",
        Description = "6x Score Multiplier",
        UnlockKey = "SkinCricketUnlocked",
        CharacterEnum = GranRunCharacters.CharacterNames.Cricket,
        m_SaveType = AGCharacterData.SaveType.BasicScramble,
        WingsPositionOffset = new Vector3(0.04f, 0.04f, 0f),
        HasGender = true,
        IsMale = true
    };

    public static AGCharacterData Cupid = new AGCharacterData
    {
        IsSpecial = true,
        IsMonthlyCollectable = true,
        Price = 75000,
        ID = 17,
        Name = "Cupid",
        PrefabName = "Cupid",
        Description = "2x Coin Bonus for hitting Punks",
        UnlockKey = "SkinCupidUnlocked",
        CharacterEnum = GranRunCharacters.CharacterNames.Cupid,
        m_SaveType = AGCharacterData.SaveType.BasicScramble,
        WingsPositionOffset = new Vector3(0.0333f, -0.0027f, 0f),
        LinkedIAPData = AVInAppUnity.Cupid7DaysPurchase,
        HasGender = true,
        IsMale = true
    };

    /// <summary>
    /// No Price is set, so GetPriceForType reports 0 for this type; it also keeps the Unsecure save
    /// type by default.
    /// </summary>
    public static AGCharacterData Dino = new AGCharacterData
    {
        IsSpecial = true,
        IsMobileExclusive = true,
        ID = 5,
        Name = "Dino Gran",
        PrefabName = "DinoGran",
        Description = "Coin Multiplier powerups appear more often.",
        UnlockKey = "SkinFUnlocked",
        CharacterEnum = GranRunCharacters.CharacterNames.GranDino,
        WingsPositionOffset = new Vector3(-0.043f, 0.045f, 0f),
        HasGender = true
    };

    public static AGCharacterData EasterBunny = new AGCharacterData
    {
        IsSpecial = true,
        IsMobileExclusive = true,
        Price = 75000,
        ID = 18,
        Name = "Easter Bunny",
        PrefabName = "EasterBunny",
        Description = "Increased Run Speed",
        UnlockKey = "SkinEasterBunnyUnlocked",
        CharacterEnum = GranRunCharacters.CharacterNames.EasterBunny,
        m_SaveType = AGCharacterData.SaveType.BasicScramble,
        WingsPositionOffset = new Vector3(-0.043f, 0.045f, 0f),
        ShieldPositionOffset = new Vector3(0f, 0f, 0.08f),
        LinkedIAPData = AVInAppUnity.Easter7DaysPurchase,
        HasGender = true,
        IsMale = true
    };

    public static AGCharacterData Rio_Footballer = new AGCharacterData
    {
        IsSpecial = true,
        IsMobileExclusive = true,
        Price = 75000,
        ID = 19,
        Name = "Rio",
        PrefabName = "Footballer",
        Description = "3x coins for hitting punks!",
        UnlockKey = "SkinFootballerUnlocked",
        CharacterEnum = GranRunCharacters.CharacterNames.Footballer,
        m_SaveType = AGCharacterData.SaveType.BasicScramble,
        WingsPositionOffset = new Vector3(0f, 0.01f, 0.044f),
        LinkedIAPData = AVInAppUnity.Football7DaysPurchase,
        HasGender = true,
        IsMale = true
    };

    public static AGCharacterData GingerbreadMan = new AGCharacterData
    {
        Price = 75000,
        ID = 16,
        Name = "Gingerbread Man",
        PrefabName = "GingerbreadMan",
        Description = "Sprint appears more often.",
        UnlockKey = "SkinGingerbreadManUnlocked",
        CharacterEnum = GranRunCharacters.CharacterNames.Gingerbreadman,
        m_SaveType = AGCharacterData.SaveType.BasicScramble,
        WingsPositionOffset = new Vector3(-0.0209f, 0.0018f, 0.021f),
        WingsRotation = new Vector3(-1.7f, 61.31f, 270f),
        UseWingRotationOverride = true,
        HasGender = true,
        IsMale = true
    };

    public static AGCharacterData Micky_Gokart = new AGCharacterData
    {
        IsSpecial = true,
        Price = 75000,
        ID = 24,
        Name = "Micky",
        PrefabName = "GoKart",
        Description = "Go faster than the speed of light!",
        UnlockKey = "SkinGoKarterUnlocked",
        CharacterEnum = GranRunCharacters.CharacterNames.GoKarter,
        m_SaveType = AGCharacterData.SaveType.BasicScramble,
        WingsPositionOffset = new Vector3(-0.043f, 0.045f, 0f),
        HasGender = true,
        IsMale = true
    };

    /// <summary>
    /// Because ResourcePathIdle is set, GetGameObject instantiates this character's menu object
    /// from Resources instead of asking MenuCostume.CreateCharacterObject.
    /// </summary>
    public static AGCharacterData Golem = new AGCharacterData
    {
        IsSpecial = true,
        IsMobileExclusive = true,
        IsMonthlyCollectable = true,
        UsingV2AnimationNames = true,
        Price = 75000,
        ID = 37,
        Name = "Golem",
        PrefabName = "Golem",
        Description = "Solid as a Rock!",
        UnlockKey = "SkinGolemUnlocked",
        ResourcePath = "Characters/Angry Gran/prefab_player_golem",
        ResourcePathIdle = "Costumes/Golem",
        CharacterEnum = GranRunCharacters.CharacterNames.Golem,
        m_SaveType = AGCharacterData.SaveType.BasicScramble,
        WingsPositionOffset = new Vector3(0.0196f, 0.0033f, -0.0007f),
        LinkedIAPData = AVInAppUnity.GolemPurchase,
        HasGender = true,
        IsMale = true
    };

    /// <summary>
    /// IsFree makes this entry unlocked whatever the stored flags say, and its unset ID of 0 is the
    /// value SkinSelected must hold for it to count as equipped.
    /// </summary>
    public static AGCharacterData Gran = new AGCharacterData
    {
        IsFree = true,
        Name = "Angry Gran",
        PrefabName = "DefaultGran",
        Description = "The classic chav buster is back in action!",
        UnlockKey = "SkinAUnlocked",
        WingsPositionOffset = new Vector3(-0.043f, 0.045f, 0f),
        HasGender = true
    };

    public static AGCharacterData Harry_Guardian = new AGCharacterData
    {
        IsSpecial = true,
        IsMonthlyCollectable = true,
        IsMobileExclusive = true,
        Price = 75000,
        ID = 32,
        Name = "Harry",
        PrefabName = "Guard",
        Description = "Helping to protect the crown jewels",
        UnlockKey = "SkinGuardUnlocked",
        CharacterEnum = GranRunCharacters.CharacterNames.Guardian,
        m_SaveType = AGCharacterData.SaveType.BasicScramble,
        WingsPositionOffset = new Vector3(0.0523f, 0.013f, 0f),
        LinkedIAPData = AVInAppUnity.GuardPurchase,
        HasGender = true,
        IsMale = true
    };

    public static AGCharacterData Heart = new AGCharacterData
    {
        IsSpecial = true,
        IsMobileExclusive = true,
        IsMonthlyCollectable = true,
        Price = 75000,
        ID = 30,
        Name = "Heart",
        PrefabName = "Heart",
        Description = "He loves a good run",
        UnlockKey = "SkinHeartUnlocked",
        CharacterEnum = GranRunCharacters.CharacterNames.Heart,
        m_SaveType = AGCharacterData.SaveType.BasicScramble,
        WingsPositionOffset = new Vector3(-0.043f, 0.045f, 0f),
        LinkedIAPData = AVInAppUnity.HeartPurchase,
        HasGender = true,
        IsMale = true
    };

    public static AGCharacterData Hippy = new AGCharacterData
    {
        Price = 25000,
        ID = 3,
        Name = "Hippy Gran",
        PrefabName = "HippyGran",
        Description = "The invincibility powerup lasts 250 meters longer.",
        UnlockKey = "SkinDUnlocked",
        CharacterEnum = GranRunCharacters.CharacterNames.GranHippy,
        WingsPositionOffset = new Vector3(0f, 0.0125f, 0.0365f),
        UsingV2AnimationNames = true,
        HasGender = true
    };

    public static AGCharacterData Hotdog = new AGCharacterData
    {
        IsSpecial = true,
        Price = 75000,
        ID = 23,
        Name = "Hotdog Hero",
        PrefabName = "Hotdog",
        Description = "Slip and slide further.",
        UnlockKey = "SkinHotDogUnlocked",
        CharacterEnum = GranRunCharacters.CharacterNames.HotDogGuy,
        m_SaveType = AGCharacterData.SaveType.BasicScramble,
        WingsPositionOffset = new Vector3(-0.043f, 0.045f, 0f),
        HasGender = true,
        IsMale = true
    };

    public static AGCharacterData India = new AGCharacterData
    {
        IsSpecial = true,
        IsMobileExclusive = true,
        Price = 75000,
        ID = 20,
        Name = "India",
        PrefabName = "India",
        Description = string.Empty,
        UnlockKey = "SkinIndiaUnlocked",
        CharacterEnum = GranRunCharacters.CharacterNames.India,
        m_SaveType = AGCharacterData.SaveType.BasicScramble,
        WingsPositionOffset = new Vector3(-0.043f, 0.045f, 0f),
        LinkedIAPData = AVInAppUnity.India7DaysPurchase,
        HasGender = true,
        IsMale = true
    };

    public static AGCharacterData Julia_JudoGirl = new AGCharacterData
    {
        IsSpecial = true,
        Price = 75000,
        ID = 22,
        Name = "Julia",
        PrefabName = "Judo",
        Description = "Kick and chop your way to victory.",
        UnlockKey = "SkinJudoUnlocked",
        CharacterEnum = GranRunCharacters.CharacterNames.JudoGirl,
        m_SaveType = AGCharacterData.SaveType.BasicScramble,
        WingsPositionOffset = new Vector3(-0.043f, 0.045f, 0f),
        HasGender = true
    };

    public static AGCharacterData Roo_Kangoroo = new AGCharacterData
    {
        IsSpecial = true,
        IsMobileExclusive = true,
        IsMonthlyCollectable = true,
        UsingV2AnimationNames = true,
        Price = 75000,
        ID = 36,
        Name = "Roo",
        PrefabName = "Kangoroo",
        Description = "Packs a punch!",
        UnlockKey = "SkinKangorooUnlocked",
        ResourcePath = "Characters/Angry Gran/prefab_player_kangoroo",
        ResourcePathIdle = "Costumes/Kangoroo",
        CharacterEnum = GranRunCharacters.CharacterNames.Kangoroo,
        m_SaveType = AGCharacterData.SaveType.BasicScramble,
        WingsPositionOffset = new Vector3(0.0523f, 0.013f, 0f),
        LinkedIAPData = AVInAppUnity.KangarooPurchase,
        HasGender = true,
        IsMale = true
    };

    public static AGCharacterData Carlos_Mexican = new AGCharacterData
    {
        IsSpecial = true,
        IsMobileExclusive = true,
        IsMonthlyCollectable = true,
        Price = 75000,
        ID = 31,
        Name = "Carlos",
        PrefabName = "Mexican",
        Description = "He really moustache!",
        UnlockKey = "SkinMexicanUnlocked",
        CharacterEnum = GranRunCharacters.CharacterNames.Mexican,
        m_SaveType = AGCharacterData.SaveType.BasicScramble,
        WingsPositionOffset = new Vector3(-0.043f, 0.045f, 0f),
        LinkedIAPData = AVInAppUnity.MexicanPurchase,
        HasGender = true,
        IsMale = true
    };

    public static AGCharacterData Ninja = new AGCharacterData
    {
        Price = 70000,
        ID = 10,
        Name = "Ninja Gran",
        PrefabName = "NinjaGran",
        Description = "Increases points for hitting punks by 25%!",
        UnlockKey = "SkinNinjaUnlocked",
        CharacterEnum = GranRunCharacters.CharacterNames.GranNinja,
        WingsPositionOffset = new Vector3(-0.043f, 0.045f, 0f),
        HasGender = true
    };

    public static AGCharacterData Panda = new AGCharacterData
    {
        Price = 50000,
        ID = 8,
        Name = "The Panda",
        PrefabName = "PandaGran",
        Description = "Increases your multiplier by 5.",
        UnlockKey = "SkinHUnlocked",
        CharacterEnum = GranRunCharacters.CharacterNames.GranPanda,
        WingsPositionOffset = new Vector3(0f, -0.08f, -0.01f),
        ShieldPositionOffset = new Vector3(0f, -0.01f, 0f),
        UsingV2AnimationNames = true,
        HasGender = true,
        IsMale = true
    };

    public static AGCharacterData Penguin = new AGCharacterData
    {
        IsSpecial = true,
        IsMobileExclusive = true,
        ID = 6,
        Name = "Penguin Gran",
        PrefabName = "PenguinGran",
        Description = "Magnet and Slow Time last 5 seconds longer.",
        UnlockKey = "SkinGUnlocked",
        CharacterEnum = GranRunCharacters.CharacterNames.GranPenguin,
        WingsPositionOffset = new Vector3(0f, -0.015f, 0.025f),
        HasGender = true
    };

    public static AGCharacterData Chad_RollerSkater = new AGCharacterData
    {
        IsSpecial = true,
        IsMobileExclusive = true,
        IsMonthlyCollectable = true,
        Price = 75000,
        ID = 34,
        Name = "Chad",
        PrefabName = "RollerBlade",
        Description = "Skate for the win!",
        UnlockKey = "SkinRollerskaterUnlocked",
        CharacterEnum = GranRunCharacters.CharacterNames.RollerSkater,
        m_SaveType = AGCharacterData.SaveType.BasicScramble,
        WingsPositionOffset = new Vector3(0.0523f, 0.013f, 0f),
        LinkedIAPData = AVInAppUnity.RollerBladerPurchase,
        HasGender = true,
        IsMale = true
    };

    public static AGCharacterData Maria_RussianGirl = new AGCharacterData
    {
        IsSpecial = true,
        IsMonthlyCollectable = true,
        IsMobileExclusive = true,
        Price = 75000,
        ID = 29,
        Name = "Maria",
        PrefabName = "RussianGirl",
        Description = "You've got to see her!",
        UnlockKey = "SkinRussianGirlUnlocked",
        CharacterEnum = GranRunCharacters.CharacterNames.RussiaGirl,
        m_SaveType = AGCharacterData.SaveType.BasicScramble,
        WingsPositionOffset = new Vector3(-0.043f, 0.045f, 0f),
        LinkedIAPData = AVInAppUnity.RussianGirlPurchase,
        HasGender = true
    };

    public static AGCharacterData Santa = new AGCharacterData
    {
        IsSpecial = true,
        IsMonthlyCollectable = true,
        IsMobileExclusive = true,
        Price = 75000,
        ID = 28,
        Name = "Santa",
        PrefabName = "Santa",
        Description = "Ho ho ho!",
        UnlockKey = "SkinSantaUnlocked",
        CharacterEnum = GranRunCharacters.CharacterNames.Santa,
        m_SaveType = AGCharacterData.SaveType.BasicScramble,
        WingsPositionOffset = new Vector3(0.028f, 0.034f, 0f),
        UseWingRotationOverride = true,
        WingsRotation = new Vector3(45f, 90f, 180f),
        LinkedIAPData = AVInAppUnity.SantaPurchase,
        HasGender = true,
        IsMale = true
    };

    public static AGCharacterData SkaterGirl = new AGCharacterData
    {
        Price = 60000,
        ID = 9,
        Name = "Angry Grand-Daughter",
        PrefabName = "GirlGran",
        Description = "Magnet lasts 5 seconds longer.",
        UnlockKey = "SkinGirlUnlocked",
        CharacterEnum = GranRunCharacters.CharacterNames.GranGirl,
        WingsPositionOffset = new Vector3(-0.043f, 0.045f, 0f),
        HasGender = true
    };

    public static AGCharacterData Bones_Skeleton = new AGCharacterData
    {
        IsSpecial = true,
        IsMonthlyCollectable = true,
        IsMobileExclusive = true,
        Price = 75000,
        ID = 25,
        Name = "Bones",
        PrefabName = "Skeleton",
        Description = "Scare the punks!",
        UnlockKey = "SkinSkeletonUnlocked",
        CharacterEnum = GranRunCharacters.CharacterNames.Skeleton,
        m_SaveType = AGCharacterData.SaveType.BasicScramble,
        WingsPositionOffset = new Vector3(-0.05f, 0.05f, 0f),
        LinkedIAPData = AVInAppUnity.SkeletonPurchase,
        HasGender = true,
        IsMale = true
    };

    public static AGCharacterData Raj_Slumboy = new AGCharacterData
    {
        IsSpecial = true,
        IsMonthlyCollectable = true,
        Price = 75000,
        ID = 27,
        Name = "Raj",
        PrefabName = "Slumboy",
        Description = "Dance your way to victory",
        UnlockKey = "SkinSlumboyUnlocked",
        ResourcePath = "Characters/Angry Gran/prefab_player_slumboy",
        ResourcePathIdle = "Costumes/Slumboy",
        CharacterEnum = GranRunCharacters.CharacterNames.Slumboy,
        m_SaveType = AGCharacterData.SaveType.BasicScramble,
        WingsPositionOffset = new Vector3(-0.043f, 0.045f, 0f),
        LinkedIAPData = AVInAppUnity.RajSlumboyPurchase,
        HasGender = true,
        IsMale = true
    };

    public static AGCharacterData Snowman = new AGCharacterData
    {
        IsSpecial = true,
        IsMobileExclusive = true,
        ID = 15,
        Name = "Mr Snowman",
        PrefabName = "Snowman",
        Description = "Gives a chance to double every coin you pick up!",
        UnlockKey = "SkinSnowmanUnlocked",
        CharacterEnum = GranRunCharacters.CharacterNames.Snowman,
        m_SaveType = AGCharacterData.SaveType.BasicScramble,
        WingsPositionOffset = new Vector3(-0.043f, 0.045f, 0f),
        LinkedIAPData = AVInAppUnity.Xmas12DaysPurchase,
        HasGender = true,
        IsMale = true
    };

    public static AGCharacterData Superhero = new AGCharacterData
    {
        Price = 100000,
        ID = 7,
        Name = "Super Gran",
        PrefabName = "Superhero",
        Description = "Double score from bashing punks.",
        UnlockKey = "SkinSuperheroUnlocked",
        ResourcePath = "Characters/Angry Gran/prefab_player_superhero",
        ResourcePathIdle = "Costumes/Superhero",
        CharacterEnum = GranRunCharacters.CharacterNames.Superhero,
        m_SaveType = AGCharacterData.SaveType.BasicScramble,
        WingsPositionOffset = new Vector3(0.001f, -0.0647f, 0.0219f),
        HasGender = true
    };

    public static AGCharacterData CaptainCuddles = new AGCharacterData
    {
        Price = 300000,
        ID = 13,
        Name = "Captain Cuddles",
        PrefabName = "CaptainCuddles",
        Description = "All powerups appear more often.",
        UnlockKey = "SkinCaptainCuddlesUnlocked",
        CharacterEnum = GranRunCharacters.CharacterNames.CaptainCuddles,
        m_SaveType = AGCharacterData.SaveType.BasicScramble,
        WingsPositionOffset = new Vector3(-0.0036f, -0.001f, 0.022f),
        UseWingRotationOverride = true,
        WingsRotation = new Vector3(0f, 54f, 270f),
        HasGender = true,
        IsMale = true
    };

    public static AGCharacterData Wonder = new AGCharacterData
    {
        Price = 15000,
        ID = 1,
        Name = "Wonder Gran",
        PrefabName = "WonderGran",
        Description = "Increases your score multiplier by 1.",
        UnlockKey = "SkinBUnlocked",
        CharacterEnum = GranRunCharacters.CharacterNames.GranWonder,
        WingsPositionOffset = new Vector3(0f, 0.025f, 0.03f),
        UsingV2AnimationNames = true,
        HasGender = true
    };

    /// <summary>
    /// Marked IsPermaLocked and given no Price, so GetPriceForType returns 0 for its type.
    /// </summary>
    public static AGCharacterData Xmas = new AGCharacterData
    {
        IsPermaLocked = true,
        ID = 11,
        Name = "Xmas Gran",
        Description = "Merry Christmas!",
        UnlockKey = "SkinXmasGranUnlocked",
        CharacterEnum = GranRunCharacters.CharacterNames.GranXmas,
        WingsPositionOffset = new Vector3(-0.043f, 0.045f, 0f),
        HasGender = true
    };

    public static AGCharacterData Zombie = new AGCharacterData
    {
        Price = 20000,
        ID = 2,
        Name = "Thriller Gran",
        PrefabName = "ZombieGran",
        Description = "Increases your score multiplier by 2.",
        UnlockKey = "SkinCUnlocked",
        CharacterEnum = GranRunCharacters.CharacterNames.GranZombie,
        WingsPositionOffset = new Vector3(-0.043f, 0.045f, 0f),
        HasGender = true
    };

    /// <summary>
    /// Free entries are always unlocked; otherwise the stored flag must equal exactly 1, so a
    /// missing key (read as 0 by PlayerPrefs.GetInt) or any other value counts as locked.
    /// </summary>
    public bool IsUnlocked
    {
        get
        {
            bool result;
            if (this.IsFree)
            {
                result = true;
            }
            else if (this.m_SaveType == AGCharacterData.SaveType.Unsecure)
            {
                result = (PlayerPrefs.GetInt(this.UnlockKey) == 1);
            }
            else
            {
                result = (PlayerData.GetIntSecure(this.UnlockKey) == 1);
            }
            return result;
        }
    }

    /// <summary>
    /// True when the saved selection equals this ID; since IDs among the entries here are unique,
    /// at most one of them reports equipped at a time.
    /// </summary>
    public bool IsEquipped
    {
        get
        {
            return PlayerData.SkinSelected == this.ID;
        }
    }

    /// <summary>
    /// Runs before the object initializer's assignments, so the list receives the reference first
    /// and the field values are in place once the initializer completes.
    /// </summary>
    public AGCharacterData()
    {
        // Lazy creation means whichever instance is constructed first creates the shared list.
        if (AGCharacterData.StaticList == null)
        {
            AGCharacterData.StaticList = new List<AGCharacterData>();
        }
        // Contains compares by reference because the class does not override Equals, so each
        // object is registered once.
        if (!AGCharacterData.StaticList.Contains(this))
        {
            AGCharacterData.StaticList.Add(this);
        }
    }

    public void UnlockAndSelect()
    {
        // Must come before SetAsSelected, which skips selection for locked characters; swapping
        // the two calls would leave a locked character unselected.
        this.Unlock();
        this.SetAsSelected();
    }

    /// <summary>
    /// Writes 1, the only value IsUnlocked treats as unlocked, under UnlockKey in the store chosen
    /// by m_SaveType; this method itself makes no save call.
    /// </summary>
    public void Unlock()
    {
        if (this.m_SaveType == AGCharacterData.SaveType.Unsecure)
        {
            PlayerPrefs.SetInt(this.UnlockKey, 1);
        }
        else
        {
            PlayerData.SetIntSecure(this.UnlockKey, 1);
        }
    }

    /// <summary>
    /// Does nothing for a locked character, so this call never points the saved selection at one.
    /// </summary>
    public void SetAsSelected()
    {
        if (this.IsUnlocked)
        {
            PlayerData.SkinSelected = this.ID;
            // Persists the new selection, through PlayerData, immediately after changing it.
            PlayerData.SaveAll();
        }
    }

    /// <summary>
    /// Builds the menu object on the first call and returns the cached object on later calls until
    /// DestroyGameObject clears it.
    /// </summary>
    public GameObject GetGameObject()
    {
        if (this.GameObjectData == null)
        {
            // Entries without an idle resource path get their object from MenuCostume by
            // PrefabName; the four that have one (Golem, Roo_Kangoroo, Raj_Slumboy, Superhero)
            // load it from Resources.
            if (string.IsNullOrEmpty(this.ResourcePathIdle))
            {
                this.GameObjectData = MenuCostume.CreateCharacterObject(this.PrefabName);
            }
            else
            {
                // Resources.Load returns null for an unknown path and Instantiate then throws, so
                // ResourcePathIdle must name an existing asset.
                this.GameObjectData = (GameObject)UnityEngine.Object.Instantiate(Resources.Load(this.ResourcePathIdle));
            }
            // Parented under the menu's character holder, then activated by ShowGameObject, before
            // the sprite lookup.
            this.GameObjectData.transform.parent = MenuCostume.GetInstance().CharacterParent;
            this.ShowGameObject();
            // The built object needs a child named charBoughtSprite; if FindChild finds none it
            // returns null and the GetComponent call throws.
            this.UnlockedSprite = this.GameObjectData.transform.FindChild("charBoughtSprite").GetComponent<UISprite>();
        }
        return this.GameObjectData;
    }

    /// <summary>
    /// Hands the object to MenuCostume for destruction and clears the cache, so the next
    /// GetGameObject builds a fresh object and sprite reference.
    /// </summary>
    public void DestroyGameObject()
    {
        if (this.GameObjectData != null)
        {
            MenuCostume.DestroyCharacterObject(this.GameObjectData);
            this.GameObjectData = null;
        }
    }

    /// <summary>
    /// Show and Hide only toggle the active state, and both do nothing before GetGameObject has
    /// built the object.
    /// </summary>
    public void ShowGameObject()
    {
        if (this.GameObjectData != null)
        {
            this.GameObjectData.SetActive(true);
        }
    }

    public void HideGameObject()
    {
        if (this.GameObjectData != null)
        {
            this.GameObjectData.SetActive(false);
        }
    }

    /// <summary>
    /// Linear scan in registration order; the first entry whose CharacterEnum matches is returned.
    /// </summary>
    public static AGCharacterData GetDataForType(GranRunCharacters.CharacterNames type)
    {
        foreach (AGCharacterData current in AGCharacterData.StaticList)
        {
            if (current.CharacterEnum == type)
            {
                return current;
            }
        }
        // Unlike the other lookups, a miss here throws instead of returning a fallback, and the
        // message carries the requested value.
        throw new Exception("AGCharacterData.GetDataForType Exception: " + type);
    }

    /// <summary>
    /// Linear scan returning the first ID match; ID 0 finds Gran, whose ID is left unset, and an
    /// unknown ID gives null.
    /// </summary>
    public static AGCharacterData GetDataForID(int ID)
    {
        foreach (AGCharacterData current in AGCharacterData.StaticList)
        {
            if (current.ID == ID)
            {
                return current;
            }
        }
        return null;
    }

    /// <summary>
    /// Exact, case-sensitive match on the display Name, for example "Angry Gran", not on
    /// PrefabName; null on a miss.
    /// </summary>
    public static AGCharacterData GetDataForName(string name)
    {
        foreach (AGCharacterData current in AGCharacterData.StaticList)
        {
            if (current.Name == name)
            {
                return current;
            }
        }
        return null;
    }

    /// <summary>
    /// A miss gives -1, which differs from the 0 returned for unpriced entries such as Dino.
    /// </summary>
    public static int GetPriceForType(GranRunCharacters.CharacterNames type)
    {
        foreach (AGCharacterData current in AGCharacterData.StaticList)
        {
            if (current.CharacterEnum == type)
            {
                return current.Price;
            }
        }
        return -1;
    }

    /// <summary>
    /// A miss reads as not special, so the result cannot tell an unknown type from an ordinary one.
    /// </summary>
    public static bool GetIsSpecialCostume(GranRunCharacters.CharacterNames type)
    {
        foreach (AGCharacterData current in AGCharacterData.StaticList)
        {
            if (current.CharacterEnum == type)
            {
                return current.IsSpecial;
            }
        }
        return false;
    }

    /// <summary>
    /// Builds a new array on each call in menu order: fixed entries always appear, some event
    /// entries only once unlocked, and themed slots through AddMonthlyCharacter. For example, with
    /// Snowman locked, GingerbreadMan follows ArabPrince directly.
    /// </summary>
    public static AGCharacterData[] GetOrderedCharacters()
    {
        List<AGCharacterData> list = new List<AGCharacterData>();
        // Gran, free and therefore always unlocked, is always first.
        list.Add(AGCharacterData.Gran);
        list.Add(AGCharacterData.Wonder);
        list.Add(AGCharacterData.Zombie);
        list.Add(AGCharacterData.Hippy);
        list.Add(AGCharacterData.Banana);
        list.Add(AGCharacterData.Dino);
        list.Add(AGCharacterData.Penguin);
        list.Add(AGCharacterData.Superhero);
        list.Add(AGCharacterData.Panda);
        list.Add(AGCharacterData.SkaterGirl);
        list.Add(AGCharacterData.Ninja);
        list.Add(AGCharacterData.Barbarian);
        list.Add(AGCharacterData.CaptainCuddles);
        list.Add(AGCharacterData.ArabPrince);
        AGCharacterData.AddIfUnlocked(list, AGCharacterData.Snowman);
        list.Add(AGCharacterData.GingerbreadMan);
        // Themed slots take the theme's CollectableCharacter rather than a named field, so which
        // entry lands here depends on AGTheme.
        AGCharacterData.AddMonthlyCharacter(list, AGTheme.Paris);
        AGCharacterData.AddIfUnlocked(list, AGCharacterData.EasterBunny);
        AGCharacterData.AddIfUnlocked(list, AGCharacterData.Rio_Footballer);
        AGCharacterData.AddIfUnlocked(list, AGCharacterData.India);
        list.Add(AGCharacterData.Rozz_Alien);
        list.Add(AGCharacterData.Julia_JudoGirl);
        list.Add(AGCharacterData.Hotdog);
        list.Add(AGCharacterData.Micky_Gokart);
        AGCharacterData.AddMonthlyCharacter(list, AGTheme.Halloween);
        list.Add(AGCharacterData.Cricket);
        AGCharacterData.AddMonthlyCharacter(list, AGTheme.India);
        AGCharacterData.AddMonthlyCharacter(list, AGTheme.Xmas);
        AGCharacterData.AddMonthlyCharacter(list, AGTheme.Russia);
        AGCharacterData.AddIfUnlocked(list, AGCharacterData.Heart);
        AGCharacterData.AddMonthlyCharacter(list, AGTheme.Mexico);
        AGCharacterData.AddMonthlyCharacter(list, AGTheme.London);
        AGCharacterData.AddMonthlyCharacter(list, AGTheme.Brazil);
        AGCharacterData.AddMonthlyCharacter(list, AGTheme.Miami);
        AGCharacterData.AddMonthlyCharacter(list, AGTheme.Turkey);
        AGCharacterData.AddMonthlyCharacter(list, AGTheme.Australia);
        AGCharacterData.AddMonthlyCharacter(list, AGTheme.Japan);
        // The array holds at least the 20 unconditional entries and at most 37, one per add call
        // above, depending on unlock state and the current theme.
        return list.ToArray();
    }

    /// <summary>
    /// The current theme always contributes its character, so it is listed even while locked; any
    /// other theme's character appears only once unlocked.
    /// </summary>
    private static void AddMonthlyCharacter(List<AGCharacterData> currentCharacters, AGTheme characterTheme)
    {
        if (AGTheme.CurrentTheme != characterTheme)
        {
            AGCharacterData.AddIfUnlocked(currentCharacters, characterTheme.CollectableCharacter);
        }
        else
        {
            currentCharacters.Add(characterTheme.CollectableCharacter);
        }
    }

    /// <summary>
    /// Filters on IsUnlocked, which is true for free entries and otherwise reads the stored flag
    /// under UnlockKey.
    /// </summary>
    private static void AddIfUnlocked(List<AGCharacterData> currentCharacters, AGCharacterData chrData)
    {
        if (chrData.IsUnlocked)
        {
            currentCharacters.Add(chrData);
        }
    }

    /// <summary>
    /// Unsecure (value 0) is the default for entries that set no m_SaveType and maps to
    /// PlayerPrefs; BasicScramble routes through PlayerData.GetIntSecure and SetIntSecure.
    /// </summary>
    public enum SaveType
    {
        Unsecure,
        BasicScramble
    }
}
