using System.Globalization;

/// <summary>
/// Values every scene reads: the device's country and its id for the game server.
/// </summary>
public static class Global
{
	/// <summary>
	/// Two-letter country code of the device; "JP" selects the Japanese texts.
	/// </summary>
	public static string country = RegionInfo.CurrentRegion.TwoLetterISORegionName;

	/// <summary>
	/// Kept in the device id database: SaveData.Load reads it, or makes one the first time and stores it.
	/// </summary>
	public static string deviceId = string.Empty;
}
