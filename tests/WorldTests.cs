using System.Linq;
using UnityEngine;
using UnityEngine.UI;
using Xunit;
using static WorldPlay;

// What the island's tests share.
static class WorldPlay
{
	public static PlayerController P => EngineHost.Find("FPSController").GetComponent<PlayerController>();
	public static TimeGame T => P.TimeG;
	public static InGameShop PanelShop => GameObject.Find("PanelShop").GetComponent<InGameShop>();

	public static string Island(string items, params string[] c) => Island(8, null, items, c);

	// A new game started from the menu: slot 0's save, which a new game loads, holds the hour and
	// the gear in hand (an icon's name); then the items ("name count ...") are given and the
	// commands run.
	public static string Island(int hour, string gear, string items, params string[] c)
	{
		string o = Play.Run("Menu");
		PlayerPrefs.SetString("IslandHour0", hour + "");
		if (gear != null)
		{
			PlayerPrefsX.SetStringArray("IslandPlayerEquipmentKeys0", new[] { "Icon_" + gear });
			PlayerPrefsX.SetIntArray("IslandPlayerEquipmentValue0", new[] { 1 });
			PlayerPrefs.SetString("IslandPlayerWeaponOnHand0", "cloneIcon_" + gear + "1");
		}
		o += Play.More("scene Island", "wait 0.1");
		string[] a = items.Split(' ');
		for (int i = 1; i < a.Length; i += 2)
			P.PlayerObjects[a[i - 1]] = int.Parse(a[i]);
		return o + Play.More(c);
	}

	// Places a part where aimed, in the building interface.
	public static string Build(string part, string aim) => Play.More("BuildPanel SetBuildType " + part, "aim " + aim, "wait 0.1", "BuildPanel AcceptMoveObject");

	// A foundation with a wall on its +x edge, and these items.
	public static void Wall(string wall, string items)
	{
		Island("Foundation 1 " + wall + " 1 " + items, "Canvas OpenBildingInterface");
		Build("Foundation", "Ground -1931 -68 1181");
		Build(wall, "Foundation -1927 -68 1182");
	}

	// Furniture on the ground beside the player, the building interface closed again.
	public static void Placed(string part)
	{
		Island(part + " 1", "Canvas OpenBildingInterface");
		Build(part, "Ground -1931 -68 1175");
		Play.More("Canvas CloseBuildingInterface");
	}

	public static Vector3 At(string name) => GameObject.Find(name).transform.position;
	public static int Has(string item) => P.PlayerObjects.TryGetValue(item, out int n) ? n : 0;

	public static string[] Parts()
	{
		Transform b = GameObject.Find("Buildings").transform;
		return Enumerable.Range(0, b.childCount).Select(i => b.GetChild(i).name).ToArray();
	}
}

public class WorldTests
{
	// A foundation placed on the ground uses one item, a wall snaps onto its edge, the
	// last part is taken back and refunded, and delete mode removes a tapped part.
	[Fact]
	public void Building()
	{
		Wall("WoodWall", "Foundation 2");
		Assert.True(At("Foundation") == new Vector3(-1930, -68, 1180));
		Assert.True(At("WoodWall") == new Vector3(-1925, -68, 1180));
		Assert.Equal(90, GameObject.Find("WoodWall").transform.eulerAngles.y, 3);
		Assert.Equal(1, Has("Foundation"));
		Assert.Equal(0, Has("WoodWall"));
		Play.More("BuildPanel RemoveMoveObject");
		Assert.Equal(new[] { "Foundation" }, Parts());
		Assert.Equal(1, Has("WoodWall"));
		Play.More("BuildPanel SetBuildType delete", "tap Foundation", "tap Foundation");
		Assert.Empty(Parts());
		Assert.Equal(2, Has("Foundation"));
	}

	[Fact]
	public void Chest()
	{
		Placed("Chest");
		P.PlayerObjects["Wood"] = 3;
		Assert.Contains("ChestWindow active", Play.More("tap ChestTop", "Icon_Wood onClick", "show ChestWindow"));
		Assert.Equal(3, P.FurContr.ChestObjects["Wood"]);
		Assert.Equal(0, Has("Wood"));
		Play.More("Icon_Wood onClick", "GameController CloseChest");
		Assert.Equal(3, Has("Wood"));
		Assert.Empty(P.FurContr.ChestObjects);
		Assert.False(P.FurContr.ChestWindow.activeSelf);
	}

	[Fact]
	public void Wardrobe()
	{
		Placed("Wardrobe");
		Animator a = GameObject.Find("Wardrobe").GetComponent<Animator>();
		Play.More("tap WardrobeBox");
		Assert.Equal("WardrobeOpen", a.state);
		Play.More("tap Wardrobedoor2");
		Assert.Equal("WardrobeClose", a.state);
	}

	// Sleeping until the hours chosen have passed restores health and caps food; from hour 22,
	// three hours skipped for an ad wake the player at 1.
	[Fact]
	public void Bed()
	{
		Placed("Bed");
		P.HP = 40;
		Assert.Contains("SkipTime active", Play.More("tap Bed", "show SkipTime"));
		Assert.False(P.gameObject.activeSelf);
		Play.More("SkipSlider set_value 14", "SkipButton onClick", "wait 75");
		Assert.Equal(22, T.IHour);
		Assert.True(P.gameObject.activeSelf);
		Assert.Equal(100, P.HP);
		Assert.Equal(50, P.FOOD);
		Play.More("tap Bed", "SkipSlider set_value 3", "SkipButton onClick", "SkipSleepButton onClick");
		Assert.Equal(1, T.IHour);
		Assert.True(P.gameObject.activeSelf);
	}

	[Fact]
	public void Chair()
	{
		Placed("Chair");
		Assert.Contains("StandUpC active", Play.More("tap Chair", "show StandUpC"));
		Assert.False(P.gameObject.activeSelf);
		Play.More("GameController StandUpChair");
		Assert.True(P.gameObject.activeSelf);
	}

	// A placed candle is lit; one taken back does not keep the next candle there dark as if it
	// stood near.
	[Fact]
	public void Candle()
	{
		bool Lit() => GameObject.Find("Buildings").transform.Find("Candle/Light").gameObject.activeSelf;
		Island("Candle 1", "Canvas OpenBildingInterface");
		Build("Candle", "Ground -1931 -68 1175");
		Assert.True(Lit());
		Play.More("BuildPanel RemoveMoveObject");
		Build("Candle", "Ground -1931 -68 1175");
		Assert.True(Lit());
	}

	// A door fitted into a wall's opening opens as the player walks in and closes as the player
	// leaves.
	[Fact]
	public void Door()
	{
		Wall("WoodWallDoor", "Door 1");
		Build("Door", "WoodWallDoor");
		OpenDoorScript d = GameObject.Find("DoorLeaf").GetComponent<OpenDoorScript>();
		Play.More("Canvas CloseBuildingInterface", "enter OpenDoorIn");
		Assert.True(d.DoorOpen);
		Assert.Equal("OpenDoorIn", d.DoorAnimator.state);
		Play.More("leave OpenDoorIn", "wait 0.1");
		Assert.False(d.DoorOpen);
		Assert.Equal("CloseDoorIn", d.DoorAnimator.state);
	}

	// An animal patrols, chases a player who comes near and patrols again once the player has
	// gone, attacks, dies of a pike's blows, lies as a corpse, is taken away after 30 s and comes
	// back at its spawn point 120 s later once the player is far away.
	[Fact]
	public void Animals()
	{
		Island(8, "BonePike", "");
		AINavMesh m = GameObject.Find("Monkey").GetComponent<AINavMesh>();
		Assert.Equal(1, m.anim.GetInteger("AnimalState"));
		Assert.Contains(m.agent.destination, m.targets.Select(t => t.position));
		Play.More("move 0 1", "wait 4.5", "move 0 0", "wait 0.1");
		Assert.Equal(2, m.anim.GetInteger("AnimalState"));
		Assert.True(m.agent.destination == P.transform.position);
		Play.More("move 0 -1", "wait 6", "move 0 0", "wait 0.1");
		Assert.Equal(1, m.anim.GetInteger("AnimalState"));
		Assert.Contains(m.agent.destination, m.targets.Select(t => t.position));
		Play.More("move 0 1", "wait 7.8", "move 0 0", "wait 0.1");
		Assert.InRange(m.anim.GetInteger("AnimalState"), 3, 4);
		Play.More("MonkeyBody SetDamageHelper");
		Assert.Equal(90, P.HP);
		Play.More("tap Monkey", "Arms AfterAttack", "tap Monkey", "Arms AfterAttack");
		Assert.Equal("Corpse", m.tag);
		Assert.Equal(6, m.anim.GetInteger("AnimalState"));
		Assert.DoesNotContain(m.gameObject, P.Animals);
		Play.More("wait 31");
		Assert.True(m == null);
		Play.More("move 0 -1", "wait 12", "move 0 0", "wait 119");
		GameObject n = P.Animals.Last();
		Assert.Equal("Monkey", n.name);
		Assert.True(n.transform.position == n.GetComponent<AINavMesh>().Spawn.position);
	}

	// A bow shoots only with arrows loaded in the quiver (the bone bow's case is in
	// SurvivalRuleTests); each shot within its reach (100) wounds and uses one. The carcass, in the
	// bow's reach, is out of reach for gathering (30); the monkey, 134 away, is out of the bow's.
	[Fact]
	public void Bow()
	{
		Island(8, "WoodBow", "Arrow 5", "tap Monkey", "Arms AfterAttack");
		AINavMesh m = GameObject.Find("Monkey").GetComponent<AINavMesh>();
		Assert.Equal(200, m.AnimalHP);
		Play.More("FPSController OpenInventoryBtn", "Icon_Arrow onClick", "Use onClick", "FPSController CloseInventoryBtn");
		Assert.Equal("5", P.ArrowQuiverCount.text);
		Play.More("tap Buffalo", "tap Monkey", "Arms AfterAttack");
		Assert.Null(P.InteractionObject);
		Assert.Equal(200, m.AnimalHP);
		Play.More("move 0 1", "wait 2", "move 0 0", "wait 0.1", "tap Monkey", "Arms AfterAttack");
		Assert.True(m.AnimalHP < 200);
		Assert.Equal("4", P.ArrowQuiverCount.text);
	}

	// A fish panics every 100 s, swims to its other point and rests there again.
	[Fact]
	public void Fish()
	{
		Island("", "wait 101");
		FishScript f = GameObject.Find("Fish2").GetComponent<FishScript>();
		Animator a = f.GetComponent<Animator>();
		Assert.False(a.bools["InIdle"]);
		Play.More("Fish2 AfterPanik", "wait 3");
		Assert.True(f.transform.position == f.Position2);
		Assert.True(a.bools["InIdle"]);
	}

	// An hour passes every 37 s of play; after 23 comes 0 of the next day; the sun is off at night,
	// and the dawn gives it back its day colour.
	[Fact]
	public void DayAndNight()
	{
		Island(20, null, "");
		Light sun = P.Sun.GetComponent<Light>();
		Assert.True(sun.enabled);
		Play.More("wait 40");
		Assert.Equal(21, T.IHour);
		Play.More("wait 120");
		Assert.Equal(0, T.IHour);
		Assert.Equal(2, T.IDay);
		Assert.False(sun.enabled);
		Play.More("wait 260");
		Assert.Equal(7, T.IHour);
		Assert.True(sun.enabled);
		Assert.Equal(115 / 255f, sun.color.r, 0.02f);
		Assert.Equal(176 / 255f, sun.color.b, 0.02f);
	}

	// A crate for gold, free gold, and the real-money panel: six prices, and a purchase the store
	// does not approve leaves the gold as it was.
	[Fact]
	public void Shop()
	{
		string o = Island("", "PanelShop OpenInGame", "PanelShop BuyResources", "show PanelCase", "PanelShop CloseCase",
			"PanelShop GetFreeGold", "PanelShop OpenReal", "PanelShop Buy50Gold");
		Assert.Contains("PanelCase active", o);
		Assert.Equal("5", PanelShop.CurrentMoney.text);
		Assert.All(PanelShop.prices, t => Assert.StartsWith("$", t.text));
		Assert.Equal(5, PlayerPrefs.GetInt("Gold"));
		Assert.Single(System.Text.RegularExpressions.Regex.Matches(o, "showRewardedVideo"));
	}

	// A purchase the store approves adds its gold, and the shop shows it.
	[Fact]
	public void ShopApprovedPurchase()
	{
		Island("", "PanelShop OpenInGame", "PanelShop OpenReal");
		Store.Approve = true;
		try
		{
			Play.More("PanelShop Buy625Gold");
		}
		finally
		{
			Store.Approve = false;
		}
		Assert.Equal(635, PlayerPrefs.GetInt("Gold"));
		Assert.Equal("635", PanelShop.CurrentMoney.text);
	}

	// The Save button with no slot chosen opens the slot chooser; the island saved in slot 2 loads
	// with its parts where they stood, the chest's contents and the inventory.
	[Fact]
	public void SavingAndLoading()
	{
		Wall("WoodWallDoor", "Door 1 Chest 1 Wood 3");
		Build("Door", "WoodWallDoor");
		Build("Chest", "Ground -1931 -68 1175");
		string o = Play.More("Canvas CloseBuildingInterface", "tap ChestTop", "Icon_Wood onClick", "GameController CloseChest",
			"Canvas SaveBtn", "show SaveWindow", "Save2 onClick", "Canvas SaveGame", "show InfoSave", "Canvas LoadGame", "wait 0.1");
		Assert.Contains("SaveWindow active", o);
		Assert.Contains("slot 2", o);
		Assert.Equal(new[] { "Foundation", "WoodWallDoor", "Chest" }, Parts());
		Assert.True(At("WoodWallDoor") == new Vector3(-1925, -68, 1180));
		Assert.Equal(90, GameObject.Find("WoodWallDoor").transform.eulerAngles.y, 3);
		Assert.Equal("WoodWallDoor", GameObject.Find("Door").transform.parent.name);
		Assert.Equal(3, GameObject.Find("Chest").GetComponent<ChestScript>().ChestObjects["Wood"]);
		Assert.Equal(0, Has("Wood"));
		Assert.Equal("Save2", P.SaveInUser.CurrentSave);
	}

	// The music, the view distance and the sensitivity change at once and are kept for the next
	// start.
	[Fact]
	public void Settings()
	{
		Island("", "Canvas OpenSettingsWindow", "SliderMusic set_value 0", "SliderCameraDistance set_value 500",
			"SliderSensitivity set_value 50", "Canvas CloseSettingsWindow", "quit");
		Assert.Equal(0, Camera.main.GetComponent<AudioSource>().volume);
		Assert.Equal(500, Camera.main.farClipPlane);
		Play.Restart("Island");
		Assert.Equal(0, P.PlayerInter.SliderMusic.value);
		Assert.Equal(500, Camera.main.farClipPlane);
		Assert.Equal(50, P.FPS.toucheInputDelta.relativeMouseSencity);
	}

	// Pause stops the game's time until it is closed; the main menu saves to the chosen slot and
	// goes back to the menu through the loading screen.
	[Fact]
	public void PauseAndMainMenu()
	{
		Island("Wood 3", "Canvas PauseUp");
		int min = T.IMinute;
		Assert.True(P.PlayerInter.PauseWindow.activeSelf);
		Play.More("wait 5");
		Assert.Equal(min, T.IMinute);
		Play.More("Canvas PauseClose", "wait 5");
		Assert.NotEqual(min, T.IMinute);
		string o = Play.More("Canvas SaveBtn", "Save3 onClick", "Canvas CloseSaveBtn", "Canvas PauseUp", "Canvas MenuUp");
		Assert.Contains("Scene LanchScreenInGame", o);
		Assert.Contains("Scene Menu", o);
		Assert.Contains("Wood", PlayerPrefsX.GetStringArray("IslandPlayerObjectKeys3"));
	}

	// After 20 s of play the gift button fills and gives 5 gold, then starts again; the gift window
	// shows a banner from the banner server with its close button, each time it is opened.
	[Fact]
	public void Gift()
	{
		Island("", "wait 20.5");
		Button b = P.PlayerInter.GiftGoldBtn.GetComponent<Button>();
		Image banner = P.PlayerInter.BL.transform.Find("ImageBanner").GetComponent<Image>();
		Sprite blank = banner.sprite;
		Assert.True(b.enabled);
		Play.More("GiftGoldBtn onClick", "Canvas GetGift", "wait 1");
		Assert.Equal(15, PlayerPrefs.GetInt("Gold"));
		Assert.False(b.enabled);
		Assert.True(P.PlayerInter.GiftWindow.activeSelf);
		Assert.NotSame(blank, banner.sprite);
		GameObject close = P.PlayerInter.BL.transform.Find("ButtonClose").gameObject;
		Assert.True(close.activeSelf);
		Play.More("ButtonClose onClick");
		Assert.False(P.PlayerInter.GiftWindow.activeSelf);
		Play.More("Canvas GetGift", "wait 1");
		Assert.True(close.activeInHierarchy);
	}

	// The guide's first steps: moving, the Run and Jump buttons, and closing an information step.
	[Fact]
	public void Tutorial()
	{
		Island("", "move 0 1", "wait 0.1", "move 0 0");
		Tutorial t = P.Tut;
		Assert.Equal(2, t.TutorialStep);
		Play.More("Run onClick");
		Assert.Equal(3, t.TutorialStep);
		Play.More("Jump onClick", "Tutorial ButtonCloseTutorial");
		Assert.Equal(5, t.TutorialStep);
		Assert.Equal(Localization.instance.getTextByKey("#TutorialStep5"), t.TutorialText.text);
	}
}
