using System;
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using System.Linq;
using System.Reflection;
using UnityEngine;
using UnityEngine.Events;
using UnityEngine.UI;
using UnityStandardAssets.ImageEffects;

/// <summary>
/// The builder of the scene Island: the player, the interface and its windows, the world around
/// the player and, under an inactive holder, what the game copies (pickups, animals, the parts
/// the player builds), as the island's scripts look them up. The values the scene holds come from
/// scenes.txt, one "key: values" a line.
/// </summary>
public static class IslandScene
{
	static List<(string[] k, string[] v)> rows;
	static List<GameObject> recipes;
	static PlayerController P;
	static readonly MethodInfo add = typeof(IslandScene).GetMethod("A", BindingFlags.NonPublic | BindingFlags.Static);

	public static void Build()
	{
		rows = File.ReadAllLines(AppContext.BaseDirectory + "scenes.txt").Where(l => !l.StartsWith("#") && l.Contains(':'))
			.Select(l => (l.Split(':')[0].Split(' '), l.Split(':')[1].Split(' ', StringSplitOptions.RemoveEmptyEntries))).ToList();
		recipes = new List<GameObject>();
		Scenes.Metrica();
		O("GAv4", null, typeof(GoogleAnalyticsV4));
		O("Appodeal", null, typeof(MyAppodealPrefab));
		// The gift window is its own banner: made first, so that its Start (which hides the close
		// button until a banner shows) runs before PlayerInterface.Initialize hides the window.
		BannerLoader gift = C<BannerLoader>("GiftWindow");

		// The player. Start runs in the order the components are made: ArmsScript (the animator and
		// the sound) before PlayerController (which loads the slot) before TimeGame (which shows the
		// loaded hour).
		GameObject fps = O("FPSController", null, typeof(CharacterController));
		GameObject cam = O("Camera", fps, typeof(Camera), typeof(AudioSource), typeof(AudioListener), typeof(BloomOptimized));
		fps.tag = "Player";
		cam.tag = "MainCamera";
		cam.transform.localPosition = new Vector3(0, 0.8f, 0);
		cam.GetComponent<BloomOptimized>().enabled = false;
		ArmsScript arms = C<ArmsScript>("Arms", cam, typeof(Animator), typeof(AudioSource), typeof(AudioLowPassFilter), typeof(CameraFPS));
		arms.GetComponent<AudioLowPassFilter>().enabled = false;
		(arms.UnderWaterSource = C<AudioSource>("UnderWaterSound", arms.gameObject)).enabled = false;
		arms.Predmet = "Bottle StoneAxe StoneKirk StonePike BoneAxe BoneClub BonePike WoodBow BoneBow StoneKnife BoneKnife Torch".Split(' ')
			.Select(n => O("Hand" + n, arms.gameObject)).ToArray();
		Off(arms.Predmet.Append(arms.Arrow = O("HandArrow", arms.gameObject)).ToArray());
		arms.P = P = A<PlayerController>(fps);
		arms.FPS = A<FirstPersonController>(fps);
		arms.FPS.toucheInputDelta = A<TouchInputDelta>(fps);
		SaveLocal S = P.SaveInUser = A<SaveLocal>(fps);
		(P.PS = C<PlayerSphere>("PlayerSphere", fps, typeof(BoxCollider))).P = P;
		P.ArmSc = arms;
		GameObject gc = O("GameController", null, typeof(TimeGame), typeof(FurnitureController));
		TimeGame TG = P.TimeG = S.TG = gc.GetComponent<TimeGame>();
		FurnitureController FC = P.FurContr = gc.GetComponent<FurnitureController>();
		S.P = TG.P = FC.P = P;
		S.Player = TG.Player = fps;

		// The interface: the HUD (hidden while the player sleeps or sits) and the windows.
		GameObject ui = O("Canvas"), hud = FC.Interface = O("HUD", ui), breath = O("Breath", hud);
		PlayerInterface I = P.PlayerInter = A<PlayerInterface>(ui);
		I.P = P;
		Fill(I, hud, "progressHP progressFood progressWater RunIndicator RunIndicatorDecor");
		Fill(I, breath, "progressBreath");
		Fill(I, hud, "InventoreBtn CraftBtn BuildBtn Rope MCloseBuildingButton MBuildAccept", typeof(Button));
		Click(I.MCloseBuildingButton, I.CloseBuildingInterface);
		Fill(I, hud, "MBuildInteraction GiftButton");
		I.MBuildingButton = I.BuildBtn;
		Fill(I, ui, "Back PauseWindow SaveWindow InfoSave SettingsWindow BuildPanel");
		(I.GiftWindow = gift.gameObject).transform.SetParent(ui.transform);
		O("Text", I.InfoSave, typeof(Text));
		Fill(I, I.PauseWindow, "TRev TMore TPrem TOnline");
		Fill(I, I.SaveWindow, "TLoad TSave");
		Fill(I, I.SettingsWindow, "SliderSensitivity SliderCameraDistance SliderMusic SliderSound TName TSensitivity TCamera TMusic TSound");
		I.SliderSensitivity.onValueChanged.AddListener(v => I.SetSensitivity());
		I.SliderCameraDistance.onValueChanged.AddListener(v => I.SetFar());
		I.SliderMusic.onValueChanged.AddListener(v => I.SetMusicVolume());
		I.SliderSound.onValueChanged.AddListener(v => I.SetSoundVolume());
		Fill(I, hud, "GiftGoldBtn", typeof(Image), typeof(Animator), typeof(Button));
		Fill(I, I.PauseWindow, "GiftGoldBtn2", typeof(Image), typeof(Animator), typeof(Button));
		foreach (GameObject b in new[] { I.GiftGoldBtn, I.GiftGoldBtn2 })
		{
			Click(b, I.GetGiftGold).GetComponent<Image>().fillAmount = 0;
			O("Coin", b, typeof(Image));
		}
		Fill(I, I.GiftWindow, "TGift");
		I.BL = gift;
		I.BL.nextScene = "";
		I.BL.ShowBanner = true;
		Click(O("ButtonClose", I.BL.gameObject, typeof(Button)), I.BL.CloseBanner);
		O("ImageBanner", I.BL.gameObject, typeof(Image));
		O("ImageBack", I.BL.gameObject, typeof(Image));
		SaveIcon[] slot = new SaveIcon[3];
		for (int i = 0; i < 3; i++)
		{
			(slot[i] = C<SaveIcon>("Save" + (i + 1), I.SaveWindow, typeof(Button))).SL = S;
			Click(slot[i].gameObject, slot[i].SavedOn);
			Fill(S, slot[i].gameObject, "S" + (i + 1));
			Fill(I, slot[i].gameObject, "SaveFrame" + (i + 1));
			slot[i].SaveFrameThis = slot[i].transform.GetChild(1).gameObject;
		}
		for (int i = 0; i < 3; i++)
		{
			slot[i].SaveFrame1 = slot[(i + 1) % 3].SaveFrameThis;
			slot[i].SaveFrame2 = slot[(i + 2) % 3].SaveFrameThis;
		}
		BuildScript B = S.B = A<BuildScript>(I.BuildPanel);
		B.P = P;
		I.Other = O("OtherTab", I.BuildPanel);
		I.Wood = O("WoodTab", I.BuildPanel);
		I.Stone = O("StoneTab", I.BuildPanel);
		string[] parts = Rows("Build").Concat(Rows("Others")).Select(r => r.k[1]).ToArray();
		I.BuildingButtons = parts.Select(n => Click(O(n, n.Contains("Stone") ? I.Stone : Rows("Others").Any(r => r.k[1] == n) ? I.Other : I.Wood, typeof(Button)), () => B.SetBuildType(n))).ToArray();
		I.BuildingButtonsCount = I.BuildingButtons.Select(b => C<Text>("Count", b)).ToArray();

		GameObject inv = P.Inventory = O("Inventory", ui);
		P.ObjectPanel = Slots("ObjectPanel", inv, 60);
		P.PlayerWindow = O("PlayerWindow", inv);
		foreach (string n in "Quiver RightArm LeftArm Head Body HightLeg BottomLeg".Split(' '))
			O(n, P.PlayerWindow).tag = "UISlot";
		P.Remove = O("Remove", P.PlayerWindow);
		O("Decoration", P.PlayerWindow);
		P.InventoryIcon = O("InventoryIcon", inv);
		Fill(P, inv, "Frame DeleteWindow InfoText InfoName");
		O("DeleteIcon", P.DeleteWindow);
		Fill(P, P.DeleteWindow, "TDelete");
		Fill(I, inv, "pHP pFood pWater pBreath");
		P.Icons = Row("icons").Select(Icon).ToArray();
		// The quick bar: the first slot is free (the tutorial's), the last holds the bottle.
		P.InventoryInGame = O("InventoryONGame", hud);
		for (int i = 0; i < 5; i++)
		{
			IconOnGameScript s = C<IconOnGameScript>("GameSlot", P.InventoryInGame, typeof(Button));
			s.P = P;
			s.SlotIndex = i;
			// An empty slot is chosen and the chooser opens; the last one keeps the bottle.
			if (i < 4)
				Click(Click(s.gameObject, s.ImOn), P.OpenChooseEquipment);
		}
		P.SlotForWater = P.InventoryInGame.transform.GetChild(4).gameObject;
		P.ChooseEquipment = O("ChooseEquipment", hud);
		Slots("Scroll", O("Slots", P.ChooseEquipment), 20);
		Fill(P, hud, "ChooseIcon Aim Interaction");
		Fill(P, hud, "NewItem NewItem2 InventoryQuiver", typeof(Image));
		Fill(P, P.InventoryQuiver, "ArrowQuiverCount");
		O("Arrows", P.InventoryQuiver, typeof(Image));
		Fill(P, hud, "CircleAnimation", typeof(Animator));
		Fill(P, P.Interaction, "Circle1 Circle2 Circle3 Circle4");
		P.CollectBtn = Circle("Collect");
		P.CutDownBtn = Circle("CutDown");
		P.SmashBtn = Circle("Smash");
		P.TearOffBtn = Circle("TearOff");
		P.CollectWaterBtn = O("CollectWater", P.Interaction, typeof(Button));
		Fill(P, ui, "DieWindow");
		Fill(P, P.DieWindow, "TDie");
		Fill(P, P.DieWindow, "ResBtn", typeof(Button));
		Click(P.ResBtn, P.Ressuraction);
		(P.Blood = C<BloodScript>("Blood", ui, typeof(Image))).imgAttack = P.Blood.GetComponent<Image>();
		P.Blood.imgAttack.enabled = false;
		P.Blood.imgAttack.color = new Color(1, 0, 0, 0);
		Fill(TG, hud, "ClockArrow SunClock ClockDay KompasArrow TargetCircle");

		// The benches: CraftController's tabs keep their recipes under child 1 of child 1.
		CraftController CC = P.CraftContr = C<CraftController>("CraftController");
		CraftFoodController CF = P.CraftFoodContr = C<CraftFoodController>("CraftFoodController");
		CC.CraftPanel = Bench(CC, "CraftWindow", ui);
		Click(I.CraftBtn, CC.OpenCraftFromGame);
		Bench(CF, "CraftFoodWindow", ui);
		Fill(CC, CC.CraftWindow, "CantCraft", typeof(Text));
		Fill(CC, CC.CraftWindow, "CraftRes CraftInstr CraftBuildings CraftClothes CraftOthers");
		foreach (GameObject t in new[] { CC.CraftRes, CC.CraftInstr, CC.CraftBuildings, CC.CraftClothes, CC.CraftOthers })
		{
			O("Title", t);
			GameObject s = O("Scroll", t);
			O("Bar", s);
			Recipes(O("Content", s), t.name == "CraftBuildings" ? "Build" : t.name.Substring(5));
		}
		Fill(CF, CF.CraftWindow, "CraftResurse CraftCook");
		Recipes(CF.CraftResurse, "Fire");
		Recipes(CF.CraftCook, "Cook");
		LanguageController L = P.Lang = S.Lang = C<LanguageController>("Language");
		L.P = P;
		L.TG = TG;
		L.FurContr = FC;
		L.Craft = CC;
		L.PlayerInter = I;
		L.Recipe = recipes.ToArray();

		Tutorial T = P.Tut = C<Tutorial>("Tutorial", ui);
		T.Player = P;
		Fill(T, ui, "TutorialWindow TutorialBack BirdButton");
		Fill(T, T.TutorialWindow, "TutorialSkip TutorialText");
		C<RectTransform>("TutorialWindow", T.TutorialWindow).sizeDelta = new Vector2(300, 150);
		Fill(T, hud, "StickBase");
		// The buttons' own listeners in the scene; Initialize adds the tutorial's after them.
		Fill(T, hud, "Run Jump", typeof(Button));
		Fill(T, I.MBuildInteraction, "Rot Delete", typeof(Button));
		Fill(T, inv, "Use", typeof(Button));
		Click(T.Run.gameObject, I.ChangePlayerSpeed);
		Click(T.Jump.gameObject, arms.FPS.Jump);
		Click(T.Rot.gameObject, B.RotateMoveObject);
		Click(T.Delete.gameObject, () => B.SetBuildType("delete"));
		Click(T.Use.gameObject, P.UseObject);
		T.Back = Click(O("BuildBack", I.MBuildInteraction, typeof(Button)), B.RemoveMoveObject).transform;
		Click(I.Rope, I.MenuRope);
		Click(I.InventoreBtn, P.OpenInventoryBtn);
		Click(I.BuildBtn, I.OpenBildingInterface);
		Click(I.MBuildAccept, B.AcceptMoveObject);
		T.Energy = I.RunIndicator.transform;
		T.HP = I.progressHP.transform;
		T.Food = I.progressFood.transform;
		T.WaterPanel = I.progressWater.transform;
		T.Kanat = I.Rope.transform;
		T.Inventory = I.InventoreBtn.transform;
		T.Craft = I.CraftBtn.transform;
		T.BuildButton = I.BuildBtn.transform;
		T.Accept = I.MBuildAccept.transform;
		T.CloseBuildButton = I.MCloseBuildingButton.transform;
		T.Collect = P.CollectBtn.transform;
		T.Cut = P.CutDownBtn.transform;
		T.FirstPanel = P.InventoryInGame.transform.GetChild(0);
		T.Icon_meat = Named(P.Icons, "Icon_Meat");
		T.Water = P.Icons[0].transform;
		T.Stone = Named(recipes, "Rock");
		T.Axe = Named(recipes, "StoneAxe");
		T.CraftButton = CC.CraftButton.transform;
		T.InstrumentButton = Click(O("InstrButton", CC.CraftWindow, typeof(Button)), () => CC.OpenCraftTab("Instr")).transform;
		T.Foundation = Named(I.BuildingButtons, "Foundation");
		// The Collect button gathers on its press and release; its click reports step 21.
		Click(P.CollectBtn, () => T.ChangeNext(21));

		Fill(FC, ui, "SkipTime StandUp StandUpC ChestWindow");
		Fill(FC, FC.SkipTime, "SkipSlider SkipHour SkipText SleepText");
		Fill(FC, FC.SkipTime, "SkipButton SkipSleepButton", typeof(Button));
		Click(FC.SkipButton, FC.StartSkipTime);
		Click(FC.SkipSleepButton, FC.SkipSleepFunc);
		Fill(FC, FC.StandUp, "StandText");
		Fill(FC, FC.StandUpC, "Stand2Text");
		FC.ChestInventory = Slots("ChestInventory", FC.ChestWindow, 60);
		FC.Chest = Slots("ChestPanel", FC.ChestWindow, 21);
		FC.SkipSlider.onValueChanged.AddListener(v => FC.ChangeSkipTime());
		FC.SkipSlider.value = 8;

		InGameShop shop = C<InGameShop>("PanelShop", ui);
		shop.pc = P;
		Fill(shop, shop.gameObject, "InGamePanel RealPanel");
		Fill(shop, shop.InGamePanel, "CurrentMoney FreeGoldButton PanelCase");
		shop.ItemTemplate = O("ItemTemplate", O("Items", shop.PanelCase, typeof(RectTransform)));
		O("Picture", shop.ItemTemplate, typeof(Image));
		O("Count", O("Label", shop.ItemTemplate), typeof(Text));
		shop.prices = Enumerable.Range(1, 6).Select(i => C<Text>("Price" + i, shop.RealPanel)).ToArray();
		shop.costs = Row("costs").Select(int.Parse).ToArray();

		// The world.
		GameObject center = O("Center");
		TG.Center = center.transform;
		P.Sun = TG.Sun = O("Sun", center, typeof(Light)).transform;
		P.IslandDayLight = TG.Sun.gameObject;
		P.SunCircle = TG.SunCircle = O("SunCircle", center, typeof(SpriteRenderer), typeof(LensFlare)).transform;
		TG.Clouds = O("Clouds", null, typeof(MeshRenderer)).transform;
		GameObject pre = O("Prefabs"), animals = O("Animals");
		pre.SetActive(false);
		P.palmwood = Pickup("Wood", "Wood", pre);
		P.childStone = T.kamen = Pickup("Stone", "LittelStone", pre);
		P.childIron = Pickup("Iron", "LittelStone", pre);
		T.palka = Pickup("Stick", "Stick", pre);
		B.parentObjects = O("Buildings");
		B.buildObjects = parts.Select(n => Part(n, pre)).ToArray();
		// The animals: AINavMesh on the root, the Animator with AIHelper on a direct child.
		foreach (string a in "Monkey Crocodile Elefant Panther Rhino".Split(' '))
		{
			GameObject g = O(a, pre, typeof(AINavMesh), typeof(NavMeshAgent), typeof(AudioSource), typeof(Rigidbody), typeof(ObjectScript), typeof(BoxCollider));
			g.tag = "Animal";
			O(a + "Body", g, typeof(Animator), typeof(AIHelper), typeof(SkinnedMeshRenderer), typeof(StepsSound)).GetComponent<StepsSound>().SounSource = g.GetComponent<AudioSource>();
			typeof(PlayerController).GetField(a).SetValue(P, g);
			typeof(PlayerController).GetField(a + "Position").SetValue(P, Rows("spawn").Where(r => r.k[1] == a).Select(r => Spawn(r.v, a, animals)).ToArray());
		}
		P.FishParent = O("Fishes");
		foreach (var r in Rows("fish"))
		{
			FishScript f = C<FishScript>(r.k[1], P.FishParent, typeof(Animator));
			f.Player = fps.transform;
			f.transform.position = f.Position1 = V(r.v, 0);
			f.Position2 = V(r.v, 3);
		}
		foreach (var r in Rows("at"))
		{
			string tag = r.k[1], n = r.k[2];
			GameObject g = O(n, null, typeof(MeshRenderer), tag == "BigStone" || tag == "Sand" ? typeof(MeshCollider) : typeof(BoxCollider));
			g.tag = tag;
			g.transform.position = V(r.v, 0);
			// A tree's trunk is its child "PalmN/palmN".
			if (tag == "Trees")
				O(n, O("P" + n.Substring(1), g), typeof(MeshRenderer));
			// A carcass gives its skin once; the respawn it then queues needs an AINavMesh.
			if (tag == "Corpse")
			{
				AINavMesh a = A<AINavMesh>(g);
				a.enabled = false;
				(a.Spawn = O(n + "Spawn").transform).position = g.transform.position;
			}
			if (tag != "Map" && tag != "FreshWater" && tag != "Untagged")
				A<ObjectScript>(g);
			if (n == "Sea")
				P.SeaWater = g;
		}

		Off(breath, I.MCloseBuildingButton, I.MBuildAccept, I.MBuildInteraction, P.DeleteWindow, P.Remove, P.NewItem, P.NewItem2, P.DieWindow, CF.CraftWindow,
			T.BirdButton, FC.SkipTime, FC.StandUp, FC.StandUpC, FC.ChestWindow, FC.SkipSleepButton, shop.InGamePanel, shop.RealPanel, shop.PanelCase, shop.ItemTemplate);
	}

	// An object at its parent's place with these components; what they hold of sound, picture,
	// material and animation clip, left empty, gets a blank placeholder.
	static GameObject O(string name, GameObject parent = null, params Type[] comps)
	{
		GameObject g = new GameObject(name);
		if (parent)
		{
			g.transform.SetParent(parent.transform);
			g.transform.localPosition = Vector3.zero;
		}
		foreach (Type t in comps)
			add.MakeGenericMethod(t).Invoke(null, new object[] { g });
		return g;
	}

	static T C<T>(string name, GameObject parent = null, params Type[] more) where T : Component
	{
		return O(name, parent, more.Prepend(typeof(T)).ToArray()).GetComponent<T>();
	}

	static T A<T>(GameObject g) where T : Component
	{
		T c = g.AddComponent<T>();
		foreach (FieldInfo f in typeof(T).GetFields())
		{
			Type t = f.FieldType.GetElementType() ?? f.FieldType;
			if (t != typeof(AudioClip) && t != typeof(Sprite) && t != typeof(Material) && t != typeof(AnimationClip))
				continue;
			if (f.GetValue(c) is Array a)
				for (int i = 0; i < a.Length; i++)
					a.SetValue(a.GetValue(i) ?? Blank(t, f.Name + i), i);
			else if (f.GetValue(c) == null)
				f.SetValue(c, Blank(t, f.Name == "sprite" ? g.name : f.Name));
		}
		return c;
	}

	static UnityEngine.Object Blank(Type t, string name)
	{
		UnityEngine.Object o = (UnityEngine.Object)Activator.CreateInstance(t);
		o.name = name;
		return o;
	}

	// Each field named gets a new object so named under parent, with a component of the field's
	// type (none for a GameObject or a Transform) and the others given.
	static void Fill(object c, GameObject parent, string fields, params Type[] more)
	{
		foreach (string n in fields.Split(' '))
		{
			FieldInfo f = c.GetType().GetField(n);
			Type t = f.FieldType;
			bool plain = t == typeof(GameObject) || t == typeof(Transform);
			GameObject g = O(n, parent, plain ? more : more.Prepend(t).ToArray());
			f.SetValue(c, t == typeof(GameObject) ? g : plain ? g.transform : g.GetComponents<Component>()[1]);
		}
	}

	static void Off(params GameObject[] l)
	{
		foreach (GameObject g in l)
			g.SetActive(false);
	}

	static GameObject Slots(string name, GameObject parent, int n)
	{
		GameObject g = O(name, parent);
		for (int i = 0; i < n; i++)
			O("Slot", g).tag = "UISlot";
		return g;
	}

	static IEnumerable<(string[] k, string[] v)> Rows(string kind)
	{
		return rows.Where(r => r.k[0] == kind);
	}

	static string[] Row(string kind)
	{
		return Rows(kind).First().v;
	}

	static Vector3 V(string[] v, int i)
	{
		return new Vector3(float.Parse(v[i], CultureInfo.InvariantCulture), float.Parse(v[i + 1], CultureInfo.InvariantCulture), float.Parse(v[i + 2], CultureInfo.InvariantCulture));
	}

	static Transform Named(IEnumerable<GameObject> l, string name)
	{
		return l.First(g => g.name == name).transform;
	}

	// An item's icon with its count and texts: gear has its slot as its tag, a third text and a
	// durability bar (shown when it wears out); food has what it gives.
	static GameObject Icon(string k)
	{
		GameObject g = O("Icon_" + k, P.InventoryIcon, typeof(Image), typeof(Button), typeof(IconScript));
		g.GetComponent<IconScript>().P = P;
		Click(g, g.GetComponent<IconScript>().ImOn);
		foreach (string n in new[] { "Text", "Info", "Info2" })
			O(n, g, typeof(Text));
		if (k == "Boutle")
			O("Boutle", g, typeof(Image));
		foreach (var r in Rows("food").Where(r => r.k[1] == k))
		{
			FoodScript f = A<FoodScript>(g);
			f.ResFood = int.Parse(r.v[0]);
			f.ResWater = int.Parse(r.v[1]);
			f.ResHP = int.Parse(r.v[2]);
		}
		if (Row("gear").Contains(k))
		{
			EquipmentScript e = A<EquipmentScript>(g);
			e.SetParametre(k);
			if (e.ESlot != "Quiver")
				g.tag = e.ESlot;
			O("Info3", g, typeof(Text));
			O("Durability", g, typeof(Image)).SetActive(e.EDurability > 0);
		}
		return g;
	}

	// A listener of the button's in the scene (called before those the game adds).
	static GameObject Click(GameObject b, UnityAction a)
	{
		b.GetComponent<Button>().onClick.AddListener(a);
		return b;
	}

	static GameObject Circle(string name)
	{
		CircleScript c = C<CircleScript>(name, P.Interaction, typeof(Button));
		c.M = P;
		return c.gameObject;
	}

	// A crafting window; CraftController and CraftFoodController name its parts alike: the craft
	// button and its text, skip, plus and minus, six ingredient slots whose counts are tagged UI
	// (clearing a slot keeps them), the result with two fixed children, the list of the player's
	// resources and the progress bar. Returns the panel of the slots.
	static GameObject Bench(dynamic c, string name, GameObject ui)
	{
		GameObject w = O(name, ui), panel = O("CraftPanel", w), res = O("CraftResult", w);
		GameObject[] s = new GameObject[6];
		Text[] t = new Text[6];
		for (int i = 0; i < 6; i++)
			(t[i] = C<Text>("Count", s[i] = O("CraftSlot" + i, panel))).tag = "UI";
		Text r = C<Text>("ResultText", res);
		r.tag = O("Back", res).tag = "UI";
		c.P = P;
		c.CraftWindow = w;
		c.CraftResult = res;
		c.CraftSlot = s;
		c.CraftSlotText = t;
		c.ResultText = r;
		c.CraftResScroll = Slots("CraftResScroll", w, 20);
		Fill(c, w, "CraftButton SkipButton PlusBtn MinusBtn", typeof(Button));
		Click(c.CraftButton, (UnityAction)(() => c.StartCraft()));
		Click(c.SkipButton, (UnityAction)(() => c.SkipCraft()));
		Click(c.PlusBtn, (UnityAction)(() => c.PlusCraft(true)));
		Click(c.MinusBtn, (UnityAction)(() => c.PlusCraft(false)));
		O("Text", (GameObject)c.CraftButton, typeof(Text));
		Fill(c, w, "Foreground Decor", typeof(Image));
		Fill(c, w, "CraftTime CraftName");
		return panel;
	}

	// The recipes of a tab, each in a slot, named as what it makes; the fire's are tagged Food.
	static void Recipes(GameObject parent, string kind)
	{
		foreach (var r in Rows(kind))
		{
			CraftScript c = C<CraftScript>(r.k[1], O("Slot", parent), typeof(Image), typeof(Button));
			Click(c.gameObject, c.CraftOn);
			c.NumberOfItem = int.Parse(r.v[0]);
			c.NameOfIngredient = r.v.Where((x, i) => i % 2 == 1).ToArray();
			c.NumberOfIngredient = r.v.Where((x, i) => i > 0 && i % 2 == 0).Select(int.Parse).ToArray();
			if (kind == "Fire" || kind == "Cook")
				c.tag = "Food";
			recipes.Add(c.gameObject);
		}
	}

	static GameObject Pickup(string name, string tag, GameObject parent)
	{
		GameObject g = O(name, parent, typeof(MeshRenderer), typeof(BoxCollider));
		g.tag = tag;
		return g;
	}

	// A spawn point (the animal's home) with its four patrol points.
	static Transform Spawn(string[] v, string animal, GameObject parent)
	{
		AnimalPositionScript s = C<AnimalPositionScript>(animal + "Spawn", parent);
		s.transform.position = V(v, 0);
		s.home = s.transform;
		for (int i = 0; i < 4; i++)
			(s.targets[i] = O("Point", s.gameObject).transform).position = V(v, 3 + 3 * i);
		return s.transform;
	}

	// A part the player builds, named as its item: its placing rule, a collider and a renderer, and
	// what the game looks for in it.
	static GameObject Part(string n, GameObject pre)
	{
		GameObject g = O(n, pre, n == "Window" || n == "Door" ? typeof(BuildBlockType2) : n.Contains("Foundation") || n.Contains("Stairs") ? typeof(BuildBlockType0)
			: n.Contains("Wall") || n.Contains("Fence") ? typeof(BuildBlockType1) : n.Contains("Floor") ? typeof(BuildBlockType3) : n.Contains("Roof") ? typeof(BuildBlockType4)
			: n == "HouseTorch" ? typeof(BuildBlockTorch) : typeof(BuildBlockFurniture), typeof(BoxCollider), typeof(MeshRenderer));
		if (n.Contains("Wall"))
		{
			GameObject b = O("Beam", g, typeof(BoxCollider));
			b.tag = "HouseWallBean";
			WallBeam w = A<WallBeam>(b);
			Off(w.goAngle = O("Angle", b), w.goBeam = O("Pillar", b));
		}
		switch (n)
		{
			case "Firecamp":
				O("Fire", g, typeof(BoxCollider)).tag = "Fire";
				break;
			case "Candle":
				Off(O("Light", g, typeof(Light)));
				break;
			case "HouseTorch":
				A<AudioSource>(g);
				break;
			// Sleeping and sitting look through the camera of child 0.
			case "Bed":
			case "Chair":
				A<AudioSource>(g);
				GameObject v = O(n + "View", g, typeof(Camera), typeof(AudioListener));
				v.tag = "MainCamera";
				v.GetComponent<Camera>().enabled = v.GetComponent<AudioListener>().enabled = false;
				break;
			case "Door":
				OpenDoorScript d = C<OpenDoorScript>("DoorLeaf", g, typeof(Animator));
				C<OpenDoorHelp>("OpenDoorIn", g, typeof(BoxCollider)).ODS = d;
				C<OpenDoorHelp>("OpenDoorOut", g, typeof(BoxCollider)).ODS = d;
				break;
			// The chest's and the wardrobe's parts are tapped to open them.
			case "Chest":
				Furniture(g, "ChestTop", typeof(ChestScript));
				break;
			case "Wardrobe":
				Furniture(g, "WardrobeBox Wardrobedoor1 Wardrobedoor2 Wardrobedoor3", typeof(WardrobeScript), typeof(StopAnimator));
				break;
		}
		return g;
	}

	static void Furniture(GameObject g, string parts, params Type[] comps)
	{
		foreach (Type t in comps.Append(typeof(Animator)).Append(typeof(AudioSource)))
			add.MakeGenericMethod(t).Invoke(null, new object[] { g });
		foreach (string k in parts.Split(' '))
			O(k, g, typeof(BoxCollider)).tag = "Furniture";
	}
}
