/// <summary>
/// Holds one shared static flag, which starts false until code sets it.
/// </summary>
public static class DemoPreloader
{
	public static bool isPreloading = false;
}
