using System;

/// <summary>
/// Where the cross-promotion banners come from (the banner server's files beside the program) and
/// the store link put before each banner's AppURl.
/// </summary>
public static class MarketSettings
{
	public static string Config = "file://" + AppContext.BaseDirectory + "BannerServer/config/";
	public static string Banners = "file://" + AppContext.BaseDirectory + "BannerServer/banners/";

	public static string GetMarketPrefix(MarketName market)
	{
		if (market == MarketName.AppStore)
			return "itms-apps://itunes.apple.com/app/";
		return "market://details?id=";
	}
}
