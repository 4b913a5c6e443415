/*
 * Tests the menu's jobs by sending text commands through Play and checking the text it prints,
 * plus component state read back with C<T>. MenuSteps builds the shared command arrays, which
 * tests spread into Run and More with collection expressions. Run opens a scene with commands, and
 * More continues that same session. Restart opens a scene again after a "quit", so its half of a
 * test checks what the first half left in prefs and saves.
 */
using System.Linq;
using System.Text.RegularExpressions;
using UnityEngine;
using UnityEngine.UI;
using Xunit;
using static MenuSteps;

// The command sequences the menu's tests share.
static class MenuSteps
{
	// A new game from the menu in that slot, through the comic's 14 taps to the island.
	public static string[] NewGame(int slot, bool tut = false) =>
		["Menu PlayUp", "Menu LoadSave" + slot, "Menu PlayUpTut " + tut, .. Enumerable.Repeat("tap", 14)];

	// Picks up the scene's pickup so named with the Collect circle.
	public static string[] Get(string thing) => ["tap " + thing, "Collect DownCircle"];

	/// <summary>
	/// Looks the object up by name on every call, so it reads whatever scene is current after a
	/// scene change.
	/// </summary>
	public static T C<T>(string name) where T : Component => EngineHost.Find(name).GetComponent<T>();

	/// <summary>
	/// Fetched anew on each use; after Restart or Continue it gives the island's player, not one
	/// from an earlier scene.
	/// </summary>
	public static PlayerController P => C<PlayerController>("FPSController");
}

public class MenuJobTests
{
	[Fact]
	public void StartAppliesTheSavedSettings()
	{
		// "prefs" prints one "key = value" line per setting; the asserts look for that text,
		// newline included.
		string o = Play.Run("Menu", "prefs");
		Assert.Contains("IslandCameraDistance = 400\n", o);
		Assert.Equal(0.7f, C<AudioSource>("Music").volume);
		Assert.Equal(0.4f, C<AudioSource>("Sound").volume);
		Assert.False(C<Button>("ContinueBtn").interactable);
		Assert.False(C<Button>("Save2Btn").interactable);
		// Slot 2 is saved before the settings change, and "quit" ends the session, so everything
		// checked after Restart must come from what was stored.
		Play.More([.. NewGame(2), "Canvas SaveGame", "Canvas OpenSettingsWindow", "SliderCameraDistance set_value 250", "Canvas MenuUp",
			"Menu MusicBtn", "Menu SoundBtn", "Menu SetLanguage Russian", "quit"]);
		o = Play.Restart("Menu", "show Canvas", "prefs");
		Assert.Contains("New: Новая игра", o);
		Assert.Contains("IslandCameraDistance = 250\n", o);
		Assert.Equal(0, C<AudioSource>("Music").volume);
		Assert.Equal(0, C<AudioSource>("Sound").volume);
		Assert.Equal("MusicOff", C<Image>("MusicButton").sprite.name);
		Assert.Equal("SoundOff", C<Image>("SoundButton").sprite.name);
		Assert.True(C<Button>("ContinueBtn").interactable);
		Assert.False(C<Button>("Save1Btn").interactable);
		Assert.True(C<Button>("Save2Btn").interactable);
		// Slot 2's label must show a save stamp of two digits, a word and four digits, while the
		// label stays inactive.
		Assert.Matches(@"S2 \(inactive\): \d\d \w+ \d{4}", o);
	}

	[Theory]
	[InlineData("Music", "0.7")]
	[InlineData("Sound", "0.4")]
	public void VolumeButtonsToggle(string s, string on)
	{
		// The first press mutes: the pref, the source volume and the sprite all go to their Off
		// state.
		string o = Play.Run("Menu", "Menu " + s + "Btn", "prefs");
		Assert.Contains("Island" + s + " = 0\n", o);
		Assert.Equal(0, C<AudioSource>(s).volume);
		Assert.Equal(s + "Off", C<Image>(s + "Button").sprite.name);
		// A second press restores the volume given in the data, for example 0.7 for Music, as the
		// test expects.
		o = Play.More("Menu " + s + "Btn", "prefs");
		Assert.Contains("Island" + s + " = " + on + "\n", o);
		Assert.Equal(s + "On", C<Image>(s + "Button").sprite.name);
	}

	// The menu in English, SetLanguage Russian, and the island follows the saved language.
	[Fact]
	public void SetLanguageTurnsMenuAndIslandRussian()
	{
		string o = Play.Run("Menu", "show Canvas", "Menu SetLanguage Russian", "show Canvas", "quit");
		Assert.Contains("New: New game\n  Con: Continue\n  Load: Load game", o);
		Assert.Contains("New: Новая игра\n  Con: Продолжить\n  Load: Загрузить", o);
		// Resets only the live instance. The island opened by Restart is expected still to show
		// Russian, which proves it reads the saved language rather than this in-memory choice.
		Localization.instance.SetLanguage("English");
		o = Play.Restart("Island", "show Icon_Wood", "CraftController OpenCraft", "Rock CraftOn", "show CraftWindow");
		Assert.Contains("Info (inactive): Дерево", o);
		Assert.Contains("Text: Создать", o);
		Assert.Contains("CraftName: Тёсаный камень", o);
	}

	[Theory]
	[InlineData(true)]
	[InlineData(false)]
	public void NewGameGoesThroughTheComicToTheIsland(bool tut)
	{
		// Choosing slot 3 closes the save window and opens the tutorial choice; answering it loads
		// the comic through the launch screen.
		string o = Play.Run("Menu", "Menu PlayUp", "show SaveWindow", "Menu LoadSave3", "show SaveWindow", "show TutorialWindow", "Menu PlayUpTut " + tut, "prefs");
		Assert.Contains("SaveWindow active\n  S1: \n  S2: \n  S3: \n  NewText: Choose a slot", o);
		Assert.Contains("SaveWindow inactive", o);
		Assert.Contains("TutorialWindow active", o);
		Assert.Contains("Scene LanchScreenInGame\nScene Comic\n", o);
		// The pref is 0 when the tutorial was chosen and 1 when it was declined.
		Assert.Contains("Tutorial = " + (tut ? 0 : 1), o);
		// The comic's 14 taps end on the island, and the tutorial window opens there only if it
		// was chosen.
		o = Play.More([.. Enumerable.Repeat("tap", 14), "show TutorialWindow"]);
		Assert.Contains("Scene LanchScreenInGame\nScene Island\n", o);
		Assert.Equal(tut, o.Contains("TutorialWindow active"));
		Assert.Equal("Save3", P.SaveInUser.CurrentSave);
	}

	[Fact]
	public void ComicTapsThroughItsSlidesToTheIsland()
	{
		// Three taps leave page 1 for page 2. Eight more reach page 3, and three more leave the
		// comic: 3 + 8 + 3 = 14, the count NewGame uses.
		string o = Play.Run("Comic", "show Page1Slide1", "show Sound clip", "tap", "tap", "tap", "show Page1", "show Page2", "show Sound clip");
		Assert.Contains("Page1Slide1 active\n  TPage1Slide1: A calm day at sea.", o);
		Assert.Contains("clip = Talk", o);
		Assert.Contains("Page1 inactive", o);
		Assert.Contains("Page2 active\n  TPage2Slide1: Land!", o);
		Assert.Contains("clip = Yay", o);
		Assert.True(C<AudioSource>("Sound2").isPlaying);
		o = Play.More(Enumerable.Repeat("tap", 8).Append("show Page3").Append("show Sound clip").ToArray());
		Assert.Contains("Page3 active", o);
		Assert.Contains("clip = Fire", o);
		Assert.False(C<AudioSource>("Sound2").isPlaying);
		// After 11 taps no scene change may have been printed yet.
		Assert.DoesNotContain("Scene", o);
		o = Play.More("tap", "tap", "tap");
		Assert.StartsWith("Scene LanchScreenInGame\nScene Island\n", o);
	}

	[Fact]
	// Leaving the game pauses it, which saves the island to its slot; Continue brings it back.
	public void ContinueLoadsTheIslandSavedOnLeaving()
	{
		// With no save yet, Continue must not load anything. The same session then goes on to make
		// slot 2.
		Assert.DoesNotContain("Scene Lanch", Play.Run("Menu", "ContinueBtn onClick"));
		Play.More([.. NewGame(2), .. Get("Wood"), "quit"]);
		// The wood picked up before "quit" is back, so leaving must have saved the island to slot
		// 2.
		string o = Play.Restart("Menu", "ContinueBtn onClick");
		Assert.Contains("Scene LanchScreenInGame\nScene Island\n", o);
		Assert.Equal(1, P.PlayerObjects["Wood"]);
		Assert.Equal("Save2", P.SaveInUser.CurrentSave);
	}

	[Theory]
	[InlineData(1)]
	[InlineData(2)]
	[InlineData(3)]
	public void LoadOpensTheSlotsAndLoadsOne(int n)
	{
		Play.Run("Menu", [.. NewGame(n), .. Get("Wood"), "Canvas MenuUp"]);
		// n % 3 + 1 picks the next slot (1→2, 2→3, 3→1), which is empty, so choosing it must not
		// change scene.
		string o = Play.More("Menu LoadUp", "show Back", "show SaveWindow", "Menu LoadSave" + (n % 3 + 1));
		Assert.Contains("Back active", o);
		Assert.Contains("SaveWindow active", o);
		Assert.DoesNotContain("Scene", o);
		o = Play.More("Menu LoadSave" + n, "prefs");
		Assert.Contains("Scene Island", o);
		Assert.Contains("IslandSaveNumber = Save" + n, o);
		Assert.Equal(1, P.PlayerObjects["Wood"]);
	}

	[Fact]
	public void LinkButtonsOpenTheirPages()
	{
		string o = Play.Run("Menu", "Menu MoreApps", "Menu Review", "Menu Premium", "Menu Online", "Menu VKontakte", "Menu Facebook");
		// Collects the rest of each "OpenURL" line in printed order, one per button pressed.
		string[] u = Regex.Matches(o, "OpenURL (.*)").Select(m => m.Groups[1].Value).ToArray();
		string store = "https://play.google.com/store/apps/";
		Assert.Equal(6, u.Length);
		Assert.StartsWith(store + "dev?id=", u[0]);
		Assert.StartsWith(store + "details?id=", u[1]);
		// The premium page is the review page's link with "full" appended.
		Assert.Equal(u[1] + "full", u[2]);
		Assert.Matches(@"details\?id=\S+&referrer=utm_source", u[3]);
		Assert.StartsWith("https://vk.com/", u[4]);
		Assert.StartsWith("http://fb.com/", u[5]);
	}

	[Fact]
	public void MenuBannerShowsOpensItsAppAndCloses()
	{
		// "wait 1" gives the banner time to appear before it is checked.
		string o = Play.Run("Menu", "wait 1", "show Banner isShow", "show ButtonClose", "show ImageBack", "Banner ClickBanner", "ButtonClose onClick", "show Banner");
		Assert.Contains("isShow = True\nButtonClose active\nImageBack active\n", o);
		// The banner may advertise either of two apps, so both package ids are accepted.
		Assert.Matches(@"OpenURL market://details\?id=com\.example\.(farm|racing)\n", o);
		Assert.EndsWith("Banner inactive\n", o);
	}
}
