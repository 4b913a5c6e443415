using System.Globalization;
using System.IO;
using UnityEngine;
using Xunit;
using static MenuSteps;

public class MenuRuleTests
{
	[Theory]
	[InlineData("Island", "Island")]
	[InlineData("Menu", "Menu")]
	[InlineData("Comic", "Comic")]
	[InlineData("Beach", "Menu")]
	[InlineData("", "Menu")]
	public void LoadingScreenRoutesByIslandLevel(string level, string scene)
	{
		Play.Run("Menu");
		PlayerPrefs.SetString("IslandLevel", level);
		string o = Play.More("scene LanchScreenInGame", "prefs");
		Assert.StartsWith("Scene LanchScreenInGame\nScene " + scene + "\n", o);
		Assert.Contains("IslandLevel = \n", o);
	}

	[Fact]
	public void CameraDistanceDefaultsByMemory()
	{
		SystemInfo.systemMemorySize = 1000;
		try
		{
			Assert.Contains("IslandCameraDistance = 300\n", Play.Run("Menu", "prefs"));
		}
		finally
		{
			SystemInfo.systemMemorySize = 4096;
		}
	}

	[Fact]
	public void LocalisationFallsBackToEnglishAndToTheKey()
	{
		CultureInfo c = CultureInfo.CurrentUICulture;
		try
		{
			CultureInfo.CurrentUICulture = new CultureInfo("ru-RU");
			Assert.Contains("New: Новая игра", Play.Run("Menu", "show Canvas"));
			Assert.Contains("New: New game", Play.More("Menu SetLanguage Klingon", "show Canvas"));
			CultureInfo.CurrentUICulture = new CultureInfo("de-DE");
			Assert.Contains("New: New game", Play.Run("Menu", "show Canvas"));
		}
		finally
		{
			CultureInfo.CurrentUICulture = c;
		}
		Assert.Equal("#NoSuchKey", Localization.GetText("#NoSuchKey"));
	}

	// Plays the menu with this banner config (none: it can't be had).
	static string WithConfig(string config, params string[] commands)
	{
		string dir = Directory.CreateTempSubdirectory().FullName, old = MarketSettings.Config;
		if (config != null)
			File.WriteAllText(dir + "/com.example.island.txt", config);
		MarketSettings.Config = "file://" + dir + "/";
		// The manager outlives scenes: a new one reads the config.
		Object.Destroy(GameObject.Find("BannerManager"));
		try
		{
			return Play.Run("Menu", commands);
		}
		finally
		{
			MarketSettings.Config = old;
			Object.Destroy(GameObject.Find("BannerManager"));
		}
	}

	// A missing config closes the banner at once; a bad one is never shown and closes after 15 s.
	[Theory]
	[InlineData(null, "inactive")]
	[InlineData("{\"GooglePlay\":[{", "active")]
	public void BannerConfigErrorsCloseTheBanner(string config, string at1s)
	{
		string o = WithConfig(config, "wait 1", "show Banner", "show ButtonClose", "wait 15", "show Banner", "Menu PlayUp", "show SaveWindow");
		Assert.Contains("Banner " + at1s + "\nButtonClose inactive\n", o);
		Assert.Contains("Banner inactive\nSaveWindow active", o);
	}

	// With no config, or a banner whose image can't be had (tried three times, 5 s apart), the
	// island's gift window closes instead of waiting with its close button hidden.
	[Theory]
	[InlineData(null)]
	[InlineData("{\"GooglePlay\":[{\"AppName\":\"None\",\"AppURl\":\"com.example.none\"}]}")]
	public void GiftWindowClosesWithoutABanner(string config)
	{
		string o = WithConfig(config, "scene Island", "Canvas GetGift", "wait 11", "show GiftWindow");
		Assert.Contains("GiftWindow inactive", o);
		Assert.Equal(config == null ? 0 : 3, System.Text.RegularExpressions.Regex.Matches(o, "Load Image Error").Count);
	}

	[Fact]
	public void SplitCsvGridParsesQuotesAndEmptyFields()
	{
		string[,] g = CSVReader.SplitCsvGrid("Key,English\r\n#A,\"x, y\",\"say \"\"hi\"\"\"\n#B,,z\n#C");
		Assert.Equal(4, g.GetLength(0));
		Assert.Equal(5, g.GetLength(1));
		Assert.Equal("English", g[1, 0]);
		Assert.Equal("x, y", g[1, 1]);
		Assert.Equal("say \"hi\"", g[2, 1]);
		Assert.Equal("", g[1, 2]);
		Assert.Equal("z", g[2, 2]);
		Assert.Equal("#C", g[0, 3]);
		Assert.Null(g[1, 3]);
	}

	// Slot 1 (Wood, an arrow in the quiver) and slot 2 (Wood, Stick) each keep their own.
	[Fact]
	public void EachSlotKeepsItsOwnIsland()
	{
		Play.Run("Menu", [.. NewGame(1), .. Get("Wood"), .. Get("Stone"), .. Get("Stick"), "CraftController OpenCraft", "Rock CraftOn",
			"CraftController StartCraft", "wait 6", "CraftController OpenCraftTab Instr", "Arrow CraftOn", "CraftController StartCraft", "wait 6",
			"CraftController CloseCraft", "FPSController OpenInventory", "Icon_Arrow ImOn", "FPSController UseObject", "Canvas SaveGame", "Canvas MenuUp",
			.. NewGame(2), .. Get("Wood"), .. Get("Stick"), "Canvas SaveGame", "Canvas MenuUp", "Menu LoadUp", "Menu LoadSave1"]);
		Assert.True(P.Icons[29].GetComponent<EquipmentScript>().OnPlayer);
		Play.More([.. Get("Stone"), "Canvas SaveGame", "Canvas MenuUp", "Menu LoadUp", "Menu LoadSave2"]);
		Assert.Equal(1, P.PlayerObjects["Stick"]);
		Assert.False(P.PlayerObjects.ContainsKey("Stone"));
		Assert.False(P.Icons[29].GetComponent<EquipmentScript>().OnPlayer);
		Play.More("Canvas MenuUp", "Menu LoadUp", "Menu LoadSave1");
		Assert.Equal(1, P.PlayerObjects["Stone"]);
		Assert.Equal(5, P.PlayerObjects["Arrow"]);
	}

	// A load and then a revive still save to the loaded slot, not to the last new game's.
	[Fact]
	public void LoadAndReviveKeepTheSlot()
	{
		string o = Play.Run("Menu", [.. NewGame(2), "Canvas MenuUp", .. NewGame(1), "Canvas MenuUp", "Menu LoadUp", "Menu LoadSave2",
			.. Get("Stick"), "FPSController Ressuraction", "Canvas SaveGame", "prefs"]);
		Assert.Equal("Save2", P.SaveInUser.CurrentSave);
		Assert.Contains("IslandSaveNumber = Save2\n", o);
		Assert.Matches("IslandPlayerObjectKeys2 = .*Stick", o);
		Assert.DoesNotMatch("IslandPlayerObjectKeys1 = .*Stick", o);
	}
}
