/// <summary>
/// Holds the iOS rating request that AVRatingsManagerIOS calls; its body is empty.
/// </summary>
public class AVRatingsManagerBinding
{

    public static void AskToRate(string appName)
    {
    }
}
