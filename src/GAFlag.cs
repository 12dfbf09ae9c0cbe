/// <summary>
/// Event category strings for GA.Event, such as the Notifications category used by the notification
/// receiver.
/// </summary>
public class GAFlag
{
    public const string Notifications = "Notifications";
    public const string Purchase = "Purchase";
    public const string FirstOpen = "FirstOpen";
    public const string Mission = "Mission";
    public const string Facebook = "Facebook";
    public const string Powerup = "Powerup";
    public const string Runs = "Runs";
    public const string Store = "Store";
}
