/*
 * Picks one event per day of the week and keeps it until the local weekday changes. Init fills two
 * week-indexed character tables, then, if no event exists, InitFromLocal builds the day's AGEvent
 * through SetEvent, which stamps the weekday and marks the popup as pending unless a stored date
 * says it was already shown today. CurrentEvent and DisplayDailyEvent both run CheckForDayChange
 * first, so reading the event or showing the popup on a new weekday replaces a stale event. The
 * single instance is created on demand by Instance, and the shown-today date is kept in AVPrefs
 * across sessions.
 */
using System;
using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// One day's event as built by SetEvent. Which fields matter depends on Type: Monday's multiplier
/// event uses ID and AmountOffset, the jackpot and token-chance events use Multiplier, and
/// Thursday's purchase event uses ID.
/// </summary>
[Serializable]
public class AGEvent
{
    /// <summary>
    /// Character ID for character-based events; the four-argument SetEvent leaves it at -1.
    /// </summary>
    public int ID;
    public int AmountOffset;
    public float Multiplier;
    public string Name;
    public string Subtitle;
    public string Desc;
    public AGEventType Type;
    /// <summary>
    /// Local weekday at creation; CheckForDayChange rebuilds the event once today's weekday differs
    /// from it.
    /// </summary>
    public DayOfWeek DayOfWeekStarted;
}

public class AGDailyEvents : MonoBehaviour
{
    /// <summary>
    /// Constant true, so the guards in Init and DisplayDailyEvent always let the work through.
    /// </summary>
    public readonly static bool IsProductionCode = true;
    /// <summary>
    /// AVPrefs key holding the date the popup was last shown.
    /// </summary>
    private readonly static string Key_PendingDialogDateStamp = "Key_PendingDialogDateStamp";
    /// <summary>
    /// Constant false, so Init always takes the InitFromLocal path.
    /// </summary>
    private static readonly bool UsingRemoteEvents = false;

    private static AGDailyEvents _Instance;

    /// <summary>
    /// Thursday rotation, keyed by week of year minus one and filled by
    /// InitThursdayOfferCharacters.
    /// </summary>
    private Dictionary<int, AGCharacterData> m_OfferCharacters = new Dictionary<int, AGCharacterData>();
    /// <summary>
    /// Monday rotation, keyed the same way and filled by InitMondayOfferCharacters.
    /// </summary>
    private Dictionary<int, AGCharacterData> m_MultiplierCharacters = new Dictionary<int, AGCharacterData>();

    /// <summary>
    /// Null when no event exists; IsEventActive tests this, and a null here makes CheckForDayChange
    /// call Init again.
    /// </summary>
    private AGEvent m_CurrentEvent;

    /// <summary>
    /// In-memory flag only; the persisted date in AVPrefs decides whether SetEvent raises it.
    /// </summary>
    private bool m_PendingDialog;

    private DailyEventPopup m_PopupWindow;

    /// <summary>
    /// Runs Init when the component is constructed, including through AddComponent in Instance, so
    /// the tables and the day's event exist before any caller reads them.
    /// </summary>
    AGDailyEvents()
    {
        Init();
    }

    void Update()
    {

    }

    #region Public Functions

    public static AGDailyEvents Instance
    {
        get
        {
            // Creates a new GameObject carrying this component the first time it is needed; later
            // calls return the same component until it is destroyed.
            if (_Instance == null)
            {
                var go = new GameObject("AGDailyEvents");
                _Instance = go.AddComponent<AGDailyEvents>();
            }

            return _Instance;
        }
    }

    public AGEvent CurrentEvent
    {
        get
        {
            // Checking first means a caller holding the instance across a day change still gets
            // the new day's event.
            CheckForDayChange();
            return m_CurrentEvent;
        }
    }

    /// <summary>
    /// Can run repeatedly: the tables are rebuilt on every call, but a new event is built only when
    /// none is active, which is why CheckForDayChange cancels before calling it.
    /// </summary>
    public void Init()
    {
        if (!IsProductionCode)
        {
            return;
        }

        // Tables are filled before the event is built because InitFromLocal looks up this week's
        // characters in them.
        InitMondayOfferCharacters();
        InitThursdayOfferCharacters();

        if (!IsEventActive())
        {
            if (UsingRemoteEvents)
            {
                InitFromServer();
            }
            else
            {
                InitFromLocal();
            }
        }
    }

    /// <summary>
    /// Both offers are read up front for the current week, then the weekday picks the event.
    /// Example: a Monday in the first full week gives index 0, so the multiplier event names that
    /// week's character, with ID set to its ID, Multiplier 1 and AmountOffset 5.
    /// </summary>
    public void InitFromLocal()
    {
        AGCharacterData mondayCharacterOffer = GetMondayCharacterOffer();
        AGCharacterData thursdayCharacterOffer = GetThursdayCharacterOffer();

        switch (GetCurrentDay())
        {
            case DayOfWeek.Monday:
                if (mondayCharacterOffer != null)
                {

                    SetEvent("Manic Monday!", "Multiplier Madness!", " +5 Multiplier to...\n" + mondayCharacterOffer.Name.ToUpper() + "!", AGEventType.CharacterMultiplierOffset, 1f, mondayCharacterOffer.ID, 5);
                }
                else
                {
                    Debug.LogError("mondayCharacterOffer was null");
                    // Logs and pauses the editor; no event is set, so m_CurrentEvent stays null
                    // and every later CheckForDayChange runs Init again.
                    Debug.Break();
                }
                break;
            case DayOfWeek.Tuesday:
                // Uses the short SetEvent, so this event carries ID -1, Multiplier 1 and
                // AmountOffset 0.
                SetEvent("Top-Notch Tuesday!", "2 For Tuesday!", "Double character tokens from\nthe Gacha Machine!", AGEventType.DoubleGachaCharacterTokens);
                break;
            case DayOfWeek.Wednesday:
                SetEvent("Wacky Wednesday!", "Jackpot Joy!", "Increased JACKPOT chance\nfrom the Gacha Machine!", AGEventType.JackpotChanceIncrease, 1.1f, 0, 0);
                break;
            case DayOfWeek.Thursday:
                // The pronoun comes from the character: He or She by IsMale when HasGender is set,
                // otherwise They; the newline splits the description over two lines.
                SetEvent("Throwback Thursday!", thursdayCharacterOffer.Name.ToUpper() + " HAS RETURNED!", string.Format(@"Grab {0} today.{1}{2} won't be around for long!", thursdayCharacterOffer.Name.ToUpper(), System.Environment.NewLine, thursdayCharacterOffer.HasGender ? (thursdayCharacterOffer.IsMale ? "He" : "She") : "They"), AGEventType.PastCharacterPurchase, 1.0f, thursdayCharacterOffer.ID, 0);
                break;
            case DayOfWeek.Friday:
                SetEvent("Funky Friday!", "Mega Mystery!", "Increased chance of\nGacha Tokens while running!", AGEventType.IncreaseGachaTokenChance, 1.5f, 0, 0);
                break;
            case DayOfWeek.Saturday:
                SetEvent("Super Saturday!", "All of the discounts!", "Take advantage of our\nSALE on Coins and Gems!", AGEventType.IAPSale, 1, 0, 0);
                break;
            case DayOfWeek.Sunday:
                SetEvent("Super Sunday!", "All of the discounts!", "Take advantage of our\nSALE on Coins and Gems!", AGEventType.IAPSale, 1, 0, 0);
                break;
            default:
                CancelEvent();
                break;
        }

    }

    /// <summary>
    /// Fills 53 entries, keys 0 to 52, one per week index; a character may appear in several weeks.
    /// </summary>
    void InitThursdayOfferCharacters()
    {
        m_OfferCharacters = new Dictionary<int, AGCharacterData>();
        m_OfferCharacters.Add(0, AGCharacterData.Heart);
        m_OfferCharacters.Add(1, AGCharacterData.Ali_CarpetMan);
        m_OfferCharacters.Add(2, AGCharacterData.Harry_Guardian);
        m_OfferCharacters.Add(3, AGCharacterData.Golem);
        m_OfferCharacters.Add(4, AGCharacterData.Chad_RollerSkater);
        m_OfferCharacters.Add(5, AGCharacterData.Rio_Footballer);
        m_OfferCharacters.Add(6, AGCharacterData.Roo_Kangoroo);
        m_OfferCharacters.Add(7, AGCharacterData.Bones_Skeleton);
        m_OfferCharacters.Add(8, AGCharacterData.Raj_Slumboy);
        m_OfferCharacters.Add(9, AGCharacterData.Snowman);
        m_OfferCharacters.Add(10, AGCharacterData.Chad_RollerSkater);
        m_OfferCharacters.Add(11, AGCharacterData.Golem);
        m_OfferCharacters.Add(12, AGCharacterData.Santa);
        m_OfferCharacters.Add(13, AGCharacterData.Roo_Kangoroo);
        m_OfferCharacters.Add(14, AGCharacterData.Maria_RussianGirl);
        m_OfferCharacters.Add(15, AGCharacterData.Ali_CarpetMan);
        m_OfferCharacters.Add(16, AGCharacterData.Rio_Footballer);
        m_OfferCharacters.Add(17, AGCharacterData.Bones_Skeleton);
        m_OfferCharacters.Add(18, AGCharacterData.Raj_Slumboy);
        m_OfferCharacters.Add(19, AGCharacterData.EasterBunny);
        m_OfferCharacters.Add(20, AGCharacterData.Cupid);
        m_OfferCharacters.Add(21, AGCharacterData.Carlos_Mexican);
        m_OfferCharacters.Add(22, AGCharacterData.Golem);
        m_OfferCharacters.Add(23, AGCharacterData.Maria_RussianGirl);
        m_OfferCharacters.Add(24, AGCharacterData.Santa);
        m_OfferCharacters.Add(25, AGCharacterData.Harry_Guardian);
        m_OfferCharacters.Add(26, AGCharacterData.Snowman);
        m_OfferCharacters.Add(27, AGCharacterData.Rio_Footballer);
        m_OfferCharacters.Add(28, AGCharacterData.Jess_BrazilianGirl);
        m_OfferCharacters.Add(29, AGCharacterData.Carlos_Mexican);
        m_OfferCharacters.Add(30, AGCharacterData.Bones_Skeleton);
        m_OfferCharacters.Add(31, AGCharacterData.Raj_Slumboy);
        m_OfferCharacters.Add(32, AGCharacterData.Heart);
        m_OfferCharacters.Add(33, AGCharacterData.EasterBunny);
        m_OfferCharacters.Add(34, AGCharacterData.Santa);
        m_OfferCharacters.Add(35, AGCharacterData.Harry_Guardian);
        m_OfferCharacters.Add(36, AGCharacterData.Jess_BrazilianGirl);
        m_OfferCharacters.Add(37, AGCharacterData.Chad_RollerSkater);
        m_OfferCharacters.Add(38, AGCharacterData.Ali_CarpetMan);
        m_OfferCharacters.Add(39, AGCharacterData.Rio_Footballer);
        m_OfferCharacters.Add(40, AGCharacterData.Santa);
        m_OfferCharacters.Add(41, AGCharacterData.EasterBunny);
        m_OfferCharacters.Add(42, AGCharacterData.Cupid);
        m_OfferCharacters.Add(43, AGCharacterData.Snowman);
        m_OfferCharacters.Add(44, AGCharacterData.Heart);
        m_OfferCharacters.Add(45, AGCharacterData.Chad_RollerSkater);
        m_OfferCharacters.Add(46, AGCharacterData.Rio_Footballer);
        m_OfferCharacters.Add(47, AGCharacterData.Maria_RussianGirl);
        m_OfferCharacters.Add(48, AGCharacterData.Carlos_Mexican);
        m_OfferCharacters.Add(49, AGCharacterData.Roo_Kangoroo);
        m_OfferCharacters.Add(50, AGCharacterData.Jess_BrazilianGirl);
        m_OfferCharacters.Add(51, AGCharacterData.Bones_Skeleton);
        m_OfferCharacters.Add(52, AGCharacterData.Cupid);
    }
    void InitMondayOfferCharacters()
    {
        // Keys are week of the year minus one, 0 to 52 as for Thursday.
        m_MultiplierCharacters = new Dictionary<int, AGCharacterData>();
        m_MultiplierCharacters.Add(0, AGCharacterData.Rozz_Alien);
        m_MultiplierCharacters.Add(1, AGCharacterData.Hotdog);
        m_MultiplierCharacters.Add(2, AGCharacterData.Penguin);
        m_MultiplierCharacters.Add(3, AGCharacterData.ArabPrince);
        m_MultiplierCharacters.Add(4, AGCharacterData.Zombie);
        m_MultiplierCharacters.Add(5, AGCharacterData.Barbarian);
        m_MultiplierCharacters.Add(6, AGCharacterData.Gran);
        m_MultiplierCharacters.Add(7, AGCharacterData.Julia_JudoGirl);
        m_MultiplierCharacters.Add(8, AGCharacterData.Hippy);
        m_MultiplierCharacters.Add(9, AGCharacterData.Ninja);
        m_MultiplierCharacters.Add(10, AGCharacterData.Rozz_Alien);
        m_MultiplierCharacters.Add(11, AGCharacterData.Banana);
        m_MultiplierCharacters.Add(12, AGCharacterData.SkaterGirl);
        m_MultiplierCharacters.Add(13, AGCharacterData.CaptainCuddles);
        m_MultiplierCharacters.Add(14, AGCharacterData.Wonder);
        m_MultiplierCharacters.Add(15, AGCharacterData.Micky_Gokart);
        m_MultiplierCharacters.Add(16, AGCharacterData.GingerbreadMan);
        m_MultiplierCharacters.Add(17, AGCharacterData.Barbarian);
        m_MultiplierCharacters.Add(18, AGCharacterData.Dino);
        m_MultiplierCharacters.Add(19, AGCharacterData.Hippy);
        m_MultiplierCharacters.Add(20, AGCharacterData.Hotdog);
        m_MultiplierCharacters.Add(21, AGCharacterData.Zombie);
        m_MultiplierCharacters.Add(22, AGCharacterData.Gran);
        m_MultiplierCharacters.Add(23, AGCharacterData.Julia_JudoGirl);
        m_MultiplierCharacters.Add(24, AGCharacterData.Ninja);
        m_MultiplierCharacters.Add(25, AGCharacterData.ArabPrince);
        m_MultiplierCharacters.Add(26, AGCharacterData.Rozz_Alien);
        m_MultiplierCharacters.Add(27, AGCharacterData.Banana);
        m_MultiplierCharacters.Add(28, AGCharacterData.Penguin);
        m_MultiplierCharacters.Add(29, AGCharacterData.SkaterGirl);
        m_MultiplierCharacters.Add(30, AGCharacterData.CaptainCuddles);
        m_MultiplierCharacters.Add(31, AGCharacterData.Wonder);
        m_MultiplierCharacters.Add(32, AGCharacterData.Micky_Gokart);
        m_MultiplierCharacters.Add(33, AGCharacterData.Dino);
        m_MultiplierCharacters.Add(34, AGCharacterData.GingerbreadMan);
        m_MultiplierCharacters.Add(35, AGCharacterData.Barbarian);
        m_MultiplierCharacters.Add(36, AGCharacterData.Gran);
        m_MultiplierCharacters.Add(37, AGCharacterData.Hotdog);
        m_MultiplierCharacters.Add(38, AGCharacterData.Ninja);
        m_MultiplierCharacters.Add(39, AGCharacterData.ArabPrince);
        m_MultiplierCharacters.Add(40, AGCharacterData.Rozz_Alien);
        m_MultiplierCharacters.Add(41, AGCharacterData.Banana);
        m_MultiplierCharacters.Add(42, AGCharacterData.Penguin);
        m_MultiplierCharacters.Add(43, AGCharacterData.Zombie);
        m_MultiplierCharacters.Add(44, AGCharacterData.SkaterGirl);
        m_MultiplierCharacters.Add(45, AGCharacterData.CaptainCuddles);
        m_MultiplierCharacters.Add(46, AGCharacterData.Wonder);
        m_MultiplierCharacters.Add(47, AGCharacterData.Micky_Gokart);
        m_MultiplierCharacters.Add(48, AGCharacterData.GingerbreadMan);
        m_MultiplierCharacters.Add(49, AGCharacterData.Julia_JudoGirl);
        m_MultiplierCharacters.Add(50, AGCharacterData.Dino);
        m_MultiplierCharacters.Add(51, AGCharacterData.Hippy);
        m_MultiplierCharacters.Add(52, AGCharacterData.Wonder);

    }

    /// <summary>
    /// Shorthand for events that need no character or multiplier: ID -1, Multiplier 1, AmountOffset
    /// 0.
    /// </summary>
    void SetEvent(string name, string subTitle, string desc, AGEventType type)
    {
        SetEvent(name, subTitle, desc, type, 1, -1, 0);
    }

    /// <summary>
    /// Replaces any current event outright; nothing of the previous one is kept.
    /// </summary>
    void SetEvent(string name, string subTitle, string desc, AGEventType type, float multiplier, int id, int amountOffset)
    {

        m_CurrentEvent = new AGEvent
        {
            Name = name,
            Subtitle = subTitle,
            Desc = desc,
            Multiplier = multiplier,
            ID = id,
            AmountOffset = amountOffset,
            Type = type
        };

        // Only the weekday is stored, and CheckForDayChange compares only weekdays.
        m_CurrentEvent.DayOfWeekStarted = DateTime.Now.DayOfWeek;

        // Called on every new event, so a day change while running can raise the popup again when
        // the stored date is not today.
        SetDialogPendingIfNotShownToday();
    }

    void CancelEvent()
    {
        m_CurrentEvent = null;
    }

    /// <summary>
    /// Shows the popup at most once per calendar day: the pending flag gates it, and SetDialogShown
    /// clears the flag and stores today's date.
    /// </summary>
    public void DisplayDailyEvent()
    {
        if (!IsProductionCode)
        {
            return;
        }

        // Refreshes a stale event first, which also re-evaluates the pending flag through
        // SetEvent.
        CheckForDayChange();

        if (IsDialogPending())
        {
            GetPopupWindow().Present();

            // Recorded right after presenting, so a restart the same day finds today's date and
            // leaves the flag unset.
            SetDialogShown();
        }
    }

    public void CheckForDayChange()
    {
        if (IsEventActive())
        {
            // A stale event is cancelled first because Init builds a new one only when none is
            // active.
            if (m_CurrentEvent.DayOfWeekStarted != DateTime.Now.DayOfWeek)
            {
                CancelEvent();
                Init();
            }
        }
        else
        {
            // With no event (none was found for the day) the day's event is looked up again.
            Init();
        }
    }

    public bool IsEventActive()
    {
        return (m_CurrentEvent != null);
    }

    /// <summary>
    /// Time until the next local midnight. Example: at 22:30 it returns 1 hour 30 minutes; just
    /// after midnight it is close to 24 hours.
    /// </summary>
    public TimeSpan GetTimeRemaining()
    {
        DateTime midnight = (DateTime.Now.Date + TimeSpan.FromDays(1));

        return midnight - DateTime.Now;
    }

    public void SetDialogPendingIfNotShownToday()
    {
        // When nothing has been stored yet, the fixed default date can never equal today, so a
        // first run always sets the flag.
        DateTime dateShown = AVPrefs.GetDateTime(Key_PendingDialogDateStamp, new DateTime(2000, 1, 1));

        // Only the date parts are compared, so any time earlier today counts as already shown.
        if (dateShown.Date != DateTime.Now.Date)
        {
            m_PendingDialog = true;
        }
    }

    public bool IsDialogPending()
    {
        return m_PendingDialog;
    }

    public void SetDialogShown()
    {
        m_PendingDialog = false;
        // Stores the date without its time and saves at once, so the record survives the app
        // closing.
        AVPrefs.SetDateTime(Key_PendingDialogDateStamp, DateTime.Now.Date);
        AVPrefs.Save();
    }

    public DailyEventPopup GetPopupWindow()
    {
        if (m_PopupWindow == null)
        {
            // Looked up in the scene once and cached; Unity's null check on a destroyed object
            // makes a destroyed popup be looked up again.
            m_PopupWindow = GameObject.FindObjectOfType<DailyEventPopup>();
        }

        return m_PopupWindow;
    }

    #endregion

    #region Character Offers


    /// <summary>
    /// Lets callers preview the Monday character for any date; returns null when the week index has
    /// no entry.
    /// </summary>
    public AGCharacterData GetMondayCharacterOfferFromDate(DateTime date)
    {
        int index = WeekInYear(date) - 1;
        if (m_MultiplierCharacters.ContainsKey(index))
        {
            return m_MultiplierCharacters[index];
        }

        return null;
    }


    public AGCharacterData GetMondayCharacterOffer()
    {
        int index = WeekInYear(DateTime.Now) - 1;
        if (m_MultiplierCharacters.ContainsKey(index))
        {
            return m_MultiplierCharacters[index];
        }

        return null;
    }

    /// <summary>
    /// Same lookup as the Monday version but against the Thursday table.
    /// </summary>
    public AGCharacterData GetThursdayCharacterFromDate(DateTime date)
    {

        int index = WeekInYear(date) - 1;
        if (m_OfferCharacters.ContainsKey(index))
        {
            return m_OfferCharacters[index];
        }

        return null;
    }

    public AGCharacterData GetThursdayCharacterOffer()
    {
        int index = WeekInYear(DateTime.Now) - 1;
        if (m_OfferCharacters.ContainsKey(index))
        {
            return m_OfferCharacters[index];
        }

        return null;
    }

    #endregion

    /// <summary>
    /// Week number with weeks starting on Monday and week 1 the first full Monday-to-Sunday week;
    /// days before it count as the last week of the previous year. Values run 1 to 53, so
    /// subtracting one stays within the tables' keys 0 to 52. Example: a date in the first full
    /// week gives 1, index 0.
    /// </summary>
    public static int WeekInYear(DateTime dt)
    {
        var gCal = new System.Globalization.GregorianCalendar();
        return gCal.GetWeekOfYear(dt, System.Globalization.CalendarWeekRule.FirstFullWeek, DayOfWeek.Monday);
    }

    /// <summary>
    /// Weekday in local time, the same clock SetEvent stamps with.
    /// </summary>
    public static DayOfWeek GetCurrentDay()
    {
        return DateTime.Now.DayOfWeek;
    }

    public void InitFromServer()
    {
    }
}
