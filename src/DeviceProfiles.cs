using UnityEngine;

public static class DeviceProfiles
{
	/// <summary>
	/// Devices with a large screen but too little power to draw the game at 60 fps.
	/// </summary>
	private static readonly string[] ThrottledDeviceModels = new string[]
	{
		"GT-I9000",
		"GT-P1000",
		"GT-S5830",
		"HTC Desire",
		"Nexus One",
		"LG-P500",
		"MB860",
		"Kindle Fire"
	};

	public static bool IsCurrentDeviceRequiringFPSThrottle()
	{
		string model = SystemInfo.deviceModel;
		if (string.IsNullOrEmpty(model))
		{
			return false;
		}

		for (int i = 0; i < ThrottledDeviceModels.Length; ++i)
		{
			if (model.IndexOf(ThrottledDeviceModels[i], System.StringComparison.OrdinalIgnoreCase) >= 0)
			{
				return true;
			}
		}
		return false;
	}
}
