/*
 * Builds every island test on SurvivalPlay. Island opens the Island scene, writes the given item
 * counts straight into the player's PlayerObjects, then sends '|'-separated commands through More.
 * The output of both is returned so tests can search it. Make, Use and Tool only build command
 * strings, joined with '|' before being run, and Has and On read state back afterwards. Each test
 * calls Island first, and later More calls act on the session it started.
 */
using UnityEngine;
using UnityEngine.UI;
using Xunit;
using static SurvivalPlay;

// What the survival tests share: a new island with items given, crafting and equipping.
static class SurvivalPlay
{
	/// <summary>
	/// Found anew each time, because resurrection and Restart load the scene again and an old
	/// reference would point at the earlier player.
	/// </summary>
	public static PlayerController P => GameObject.Find("FPSController").GetComponent<PlayerController>();

	// A new island whose player holds these items ("name count ..."), then the commands, split at '|'.
	public static string Island(string items, string c = "")
	{
		string o = Play.Run("Island");
		// Pairs are read as name then count, so "Wood 3 Stick" gives only Wood, as the loop stops
		// before a name with no count. A count that is not a number makes int.Parse throw, and an
		// empty string gives no items.
		string[] a = items.Split(' ', System.StringSplitOptions.RemoveEmptyEntries);
		for (int i = 1; i < a.Length; i += 2)
			P.PlayerObjects[a[i - 1]] = int.Parse(a[i]);
		return o + More(c);
	}

	/// <summary>
	/// Splitting an empty string yields one empty command, so Island("") still sends one.
	/// </summary>
	public static string More(string c) => Play.More(c.Split('|'));

	// Crafts a recipe of a bench tab, skipping the wait for gold.
	public static string Make(string tab, string item) => $"CraftController OpenCraftFromGame|CraftController OpenCraftTab {tab}|{item} onClick|CraftButton onClick|CraftController SkipCraftForGold|CraftController CloseCraft";

	// Selects an icon in the inventory and uses it.
	public static string Use(string icon) => $"FPSController OpenInventory|{icon} onClick|Use onClick|FPSController CloseInventoryBtn";

	// Makes a tool and takes it in hand.
	public static string Tool(string t) => Make("Instr", t) + "|" + Use("cloneIcon_" + t + "1");

	// Drowns: the breath runs out under the sea, then the health.
	public const string Die = "enter Sea|wait 170";

	// Walks 30 on from the start: a tool reaches the palm, the big stone and the carcass, the bone
	// bow the monkey.
	public const string WalkUp = "move 0 1|wait 1.5|move 0 0|wait 0.1";

	/// <summary>
	/// A missing key reads as 0, so a used-up item and one never held look the same.
	/// </summary>
	public static int Has(string k) => P.PlayerObjects.TryGetValue(k, out int n) ? n : 0;

	public static bool On(string name) => GameObject.Find(name) != null;
}

// One test a job of the island's survival part, driven through the host.
public class SurvivalTests
{
	[Fact]
	public void NewGame()
	{
		Island("");
		Assert.Equal((100, 100, 100), (P.HP, P.FOOD, P.WATER));
		Assert.Equal(100, Has("Boutle"));
		Assert.Equal(1, Has("Firecamp"));
		// Vector3's == allows a small tolerance, so the start position needs no exact float match.
		Assert.True(P.transform.position == new Vector3(-1931, -67.4f, 1166));
		Assert.False(On("DieWindow"));
	}

	[Fact]
	public void LoadedSlot()
	{
		// An island opened directly saves to slot 1, which the menu then loads.
		Island("", "tap Wood|Collect DownCircle|Canvas SaveGame|quit");
		string o = Play.Restart("Menu", "Menu LoadSave1");
		Assert.Contains("Scene Island", o);
		Assert.Equal(1, Has("Wood"));
		Assert.Equal("Save1", P.SaveInUser.CurrentSave);
	}

	[Fact]
	public void VitalsOverTime()
	{
		Island("", "wait 30");
		// Thirty seconds cost 5 food and 3 water.
		Assert.Equal((100, 95, 97), (P.HP, P.FOOD, P.WATER));
		More("wait 600");
		// At 5 per 30 s food runs out within the 600 s; health then falls but stays above 0.
		Assert.Equal(0, P.FOOD);
		Assert.InRange(P.HP, 1, 99);
	}

	[Fact]
	public void Death()
	{
		Island("", Die);
		Assert.Equal(0, P.HP);
		Assert.True(On("DieWindow"));
		// On death the player's tag is cleared to Untagged.
		Assert.Equal("Untagged", P.tag);
	}

	[Fact]
	public void Ressuraction()
	{
		// The wood picked up and the walk away from the start come before drowning. After
		// resurrection the wood must still be held and the position back at the start.
		Island("", "tap Wood|Collect DownCircle|move 0 1|wait 1|move 0 0|" + Die);
		string o = More("ResBtn onClick");
		Assert.Contains("Scene LanchScreenInGame", o);
		Assert.Equal(100, P.HP);
		Assert.Equal(1, Has("Wood"));
		Assert.True(P.transform.position == new Vector3(-1931, -67.4f, 1166));
		Assert.False(On("DieWindow"));
		// The resurrection pref is cleared once the reload is done.
		Assert.Equal("", PlayerPrefs.GetString("IslandIsRessuraction"));
	}

	[Fact]
	public void MenuUpAfterDie()
	{
		Island("", Die);
		Assert.Contains("Scene Menu", More("Canvas MenuUpAfterDie"));
		Assert.True(On("Menu"));
	}

	[Fact]
	public void TreeAndTrunk()
	{
		Island("Stick 1 Rock 1", "tap palm1");
		// Without an axe, cutting is refused.
		Assert.False(P.CutDownBtn.GetComponent<Button>().interactable);
		More(Tool("StoneAxe") + "|" + WalkUp + "|tap palm1|CutDown DownCircle|wait 1.2");
		Assert.Equal(0, GameObject.Find("palm1").GetComponent<ObjectScript>().HP);
		// Felling leaves a trunk clone; cutting it removes it and drops two wood.
		More("tap palm1(Clone)|CutDown DownCircle|wait 1.2");
		Assert.False(On("palm1(Clone)"));
		More("tap cloneWood|Collect DownCircle|tap cloneWood|Collect DownCircle");
		Assert.Equal(2, Has("Wood"));
		More("wait 120");
		// After 120 s the felled palm is shown again.
		Assert.True(GameObject.Find("palm1").GetComponent<ObjectScript>().TreeChild.GetComponent<MeshRenderer>().enabled);
	}

	[Fact]
	public void SmashStone()
	{
		Island("Stick 1 Rock 2", Tool("StoneKirk") + "|" + WalkUp + "|tap BigStone|Smash DownCircle|wait 1.2");
		Assert.False(GameObject.Find("BigStone").GetComponent<MeshRenderer>().enabled);
		More("tap cloneStone|Collect DownCircle|tap cloneStone|Collect DownCircle");
		Assert.Equal(2, Has("Stone"));
	}

	[Fact]
	public void BushAndSand()
	{
		Island("", "tap Bush");
		ObjectScript b = GameObject.Find("Bush").GetComponent<ObjectScript>();
		// The bush's own count before picking is what the player must end with.
		int n = b.ObjResCount;
		More("Collect DownCircle|Collect DownCircle|Collect DownCircle|Collect DownCircle|tap Sand|Collect DownCircle");
		Assert.Equal((n, 0), (Has("Berries"), b.ObjResCount));
		Assert.Equal(1, Has("Sand"));
		Assert.False(GameObject.Find("Sand").GetComponent<MeshRenderer>().enabled);
	}

	[Fact]
	public void Corpse()
	{
		Island("Stick 1 Rock 1", Tool("StoneKnife") + "|" + WalkUp + "|tap Buffalo|Collect DownCircle");
		// The knife harvest gives 4 meat, 4 bone and 4 wool; tearing off takes 2.2 s and gives 3
		// skin.
		Assert.Equal((4, 4, 4), (Has("Meat"), Has("Bone"), Has("Wool")));
		More("TearOff DownCircle|wait 2.2");
		Assert.Equal(3, Has("Skin"));
		Assert.False(On("Buffalo"));
		// The removed carcass is recorded first in KdNameObject.
		Assert.Equal("Buffalo", P.KdNameObject[0]);
	}

	[Fact]
	public void InventoryInfoAndEat()
	{
		// Waiting 60 s drops food to about 90, so eating has something to restore.
		Island("Banana 2", "wait 60|FPSController OpenInventory");
		GameObject b = GameObject.Find("Icon_Banana");
		Assert.Equal(P.ObjectPanel.transform, b.transform.parent.parent);
		More("Icon_Banana onClick");
		Assert.Equal(b.transform.Find("Info").GetComponent<Text>().text, P.InfoName.text);
		More("Use onClick");
		Assert.Equal(1, Has("Banana"));
		Assert.Equal(100, P.FOOD);
	}

	[Fact]
	public void EquipAndUnequip()
	{
		Island("Stick 1 Rock 1", Tool("StoneAxe"));
		Assert.Equal("cloneIcon_StoneAxe1", P.WeaponOnHand.name);
		// Tapping the equipped axe twice takes it off the hand.
		More("FPSController OpenInventory|cloneIcon_StoneAxe1 onClick|cloneIcon_StoneAxe1 onClick");
		Assert.Null(P.WeaponOnHand);
		Assert.False(P.Equipment[1].GetComponent<EquipmentScript>().OnPlayer);
	}

	[Fact]
	public void QuickBarChooser()
	{
		Island("Banana 1", "wait 60|GameSlot onClick|Icon_Banana onClick|FPSController CloseChooseEquipment");
		// The chosen banana moves into the quick bar's first slot, and tapping it there eats it.
		Assert.Equal(P.InventoryInGame.transform.GetChild(0), GameObject.Find("Icon_Banana").transform.parent);
		More("Icon_Banana onClick");
		Assert.Equal(0, Has("Banana"));
		Assert.Equal(100, P.FOOD);
	}

	[Fact]
	public void Bottle()
	{
		Island("", "wait 60|Icon_Boutle onClick|Icon_Boutle onClick");
		Assert.Equal(100, P.WATER);
		// Drinking takes the player to 100 water and the bottle from 100 to 75; a pond refills it.
		Assert.Equal(75, Has("Boutle"));
		More("enter Pond|Icon_Boutle onClick");
		Assert.Equal(100, Has("Boutle"));
	}

	[Fact]
	public void Crafting()
	{
		Island("Wood 1", "CraftBtn onClick|CraftController OpenCraftTab Instr");
		CraftController c = P.CraftContr;
		Assert.True(c.CraftInstr.activeSelf && !c.CraftRes.activeSelf);
		More("CraftController OpenCraftTab Res|Stick onClick");
		Assert.Equal("Stick", c.CraftName.text);
		Assert.Equal("x2", c.ResultText.text);
		Assert.True(c.CraftButton.GetComponent<Button>().interactable);
		More("CraftButton onClick|wait 3");
		// At 3 s into a craft of about 5 s the bar is between 0.3 and 0.7 full, and nothing is
		// given yet.
		Assert.InRange(c.Foreground.GetComponent<Image>().fillAmount, 0.3f, 0.7f);
		Assert.Equal(0, Has("Stick"));
		More("wait 3.2");
		Assert.Equal((2, 0), (Has("Stick"), Has("Wood")));
		// Wood deleted while the craft runs: nothing is made.
		P.PlayerObjects["Wood"] = 1;
		string o = More("Stick onClick|CraftButton onClick|FPSController OpenInventory|Icon_Wood onClick|FPSController Delete|FPSController DeleteOk|wait 6.2");
		Assert.DoesNotContain("Exception", o);
		Assert.Equal((2, 0), (Has("Stick"), Has("Wood")));
	}

	[Fact]
	public void CraftSkips()
	{
		Island("Wood 2", "CraftController OpenCraftFromGame|Plank onClick|CraftButton onClick|CraftController SkipCraftForGold|wait 0.1");
		Assert.Equal(2, Has("Plank"));
		// Skipping leaves 9 gold in prefs.
		Assert.Equal(9, PlayerPrefs.GetInt("Gold"));
		// The window's own skip button works the same way.
		More("Plank onClick|CraftButton onClick|SkipButton onClick|wait 0.1");
		Assert.Equal(4, Has("Plank"));
	}

	[Fact]
	public void CookAtFire()
	{
		// Builds a campfire at the aimed ground point, then taps it to open the cooking window.
		Island("Meat 2", "Canvas OpenBildingInterface|aim Ground -1931 -68 1175|Firecamp onClick|MBuildAccept onClick|MCloseBuildingButton onClick|aim none|tap Fire");
		Assert.True(On("CraftFoodWindow"));
		More("CraftFoodController OpenCraftTab Cook|FiredMeat onClick|CraftButton onClick|wait 6.2");
		// One meat is cooked in 6 s, leaving one raw.
		Assert.Equal((1, 1), (Has("FiredMeat"), Has("Meat")));
		// The last meat eaten while it cooks: nothing is cooked.
		string o = More("FiredMeat onClick|CraftButton onClick|" + Use("Icon_Meat") + "|wait 6.2");
		Assert.DoesNotContain("Exception", o);
		Assert.Equal((1, 0), (Has("FiredMeat"), Has("Meat")));
	}
}
