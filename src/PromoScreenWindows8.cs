public static class PromoScreenWindows8
{
	/// <summary>
	/// The Windows 8 store page; this build has none.
	/// </summary>
	public static string URL = "";
}
