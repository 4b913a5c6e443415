/*
 * Tests the island's rules (crafting limits and timing, food values, buffs, deleting, wear,
 * regrowth, the bow, movement) through the SurvivalPlay helpers. Each test starts an island with
 * Island, which gives items and runs '|'-separated commands. It then checks the player's state,
 * calling More to go on in the same session. Game time passes only through "wait" commands, so
 * every timing check is a wait length set against a value.
 */
using UnityEngine;
using UnityEngine.UI;
using Xunit;
using static SurvivalPlay;

public class SurvivalRuleTests
{
	/// <summary>
	/// Reads the craft button's interactable flag, the test's measure of whether the chosen recipe
	/// and count can be made.
	/// </summary>
	static bool CanCraft => P.CraftContr.CraftButton.GetComponent<Button>().interactable;

	[Fact]
	public void RecipeThatCantBeMade()
	{
		// With only a stick the axe can't be made: pressing craft and waiting past a craft's
		// length changes nothing.
		Island("Stick 1", "CraftController OpenCraftFromGame|InstrButton onClick|StoneAxe onClick|CraftButton onClick|wait 6.2");
		Assert.False(CanCraft);
		Assert.Equal(1, Has("Stick"));
		More("CraftController OpenCraftTab Res|Glass onClick");
		Assert.True(On("CantCraft"));
		Assert.False(On("CraftPanel"));
		Assert.Equal(0, Has("StoneAxe") + Has("Glass"));
	}

	[Fact]
	public void CraftCountAndTimer()
	{
		// Three wood and the stick recipe: after one minus the result reads x2.
		Island("Wood 3", "CraftController OpenCraftFromGame|Stick onClick|MinusBtn onClick");
		CraftController c = P.CraftContr;
		Assert.Equal("x2", c.ResultText.text);
		// Three plus steps make x8, four crafts needing four wood, so crafting is refused.
		More("PlusBtn onClick|PlusBtn onClick|PlusBtn onClick");
		Assert.Equal("x8", c.ResultText.text);
		Assert.False(CanCraft);
		More("MinusBtn onClick");
		// Three crafts give x6 sticks, use x3 wood and take 15 s, 5 s each.
		Assert.Equal(("x6", "x3", "15 sec."), (c.ResultText.text, c.CraftSlotText[0].text, c.CraftTime.text));
		Assert.True(CanCraft);
		More("CraftButton onClick|wait 6.2");
		Assert.False(c.PlusBtn.GetComponent<Button>().interactable);
		// One craft's worth of time has passed yet no stick is given, so sticks arrive only when
		// the whole run ends.
		Assert.Equal(("10 sec.", 0), (c.CraftTime.text, Has("Stick")));
		More("wait 12.4");
		Assert.Equal((6, 0), (Has("Stick"), Has("Wood")));
		// Wood used up is removed from the dictionary, not left at 0.
		Assert.False(P.PlayerObjects.ContainsKey("Wood"));
	}

	[Fact]
	public void EatingAndDrinkingValues()
	{
		Island("Meat 2 BerrieDrink 1", "wait 455");
		Assert.Equal((100, 25, 55), (P.HP, P.FOOD, P.WATER));
		// Meat gives 15 food and costs 5 health; the berry drink gives 35 water.
		More(Use("Icon_Meat") + "|" + Use("Icon_BerrieDrink"));
		Assert.Equal((95, 40, 90), (P.HP, P.FOOD, P.WATER));
		Assert.Equal((1, 0), (Has("Meat"), Has("BerrieDrink")));
		More("wait 30");
		Assert.Equal((100, 35, 90), (P.HP, P.FOOD, P.WATER));
	}

	[Fact]
	public void TimedBuffEnds()
	{
		// The buff walks at 27, so one second of walking takes z from 1166 to about 1193.
		Island("Sobremessa 1", Use("Icon_Sobremessa") + "|move 0 1|wait 1|move 0 0");
		Assert.Equal(27, P.FPS.m_WalkSpeed);
		Assert.InRange(P.transform.position.z, 1192, 1194);
		// Still on at about 291 s and off by 311 s, where speed is back to 20.
		More("wait 290");
		Assert.Equal(27, P.FPS.m_WalkSpeed);
		More("wait 20");
		Assert.Equal(20, P.FPS.m_WalkSpeed);
	}

	[Fact]
	public void Delete()
	{
		// Selecting the bottle and pressing Delete must not open the window; wood, next, does.
		Island("Wood 3 Stick 1 Rock 1", Make("Instr", "StoneAxe") + "|FPSController OpenInventory|Icon_Boutle onClick|FPSController Delete");
		Assert.False(On("DeleteWindow"));
		More("Icon_Wood onClick|FPSController Delete");
		Assert.True(On("DeleteWindow"));
		// Confirming removes all the wood. Then the axe is deleted: its icon goes, and it leaves
		// the save list.
		More("FPSController DeleteOk|cloneIcon_StoneAxe1 onClick|FPSController Delete|FPSController DeleteOk");
		Assert.False(On("DeleteWindow"));
		Assert.Equal(0, Has("Wood"));
		Assert.False(On("cloneIcon_StoneAxe1"));
		Assert.Single(P.Equipment);
		Assert.Empty(P.EquipmentForSave);
	}

	[Fact]
	public void ToolWearsOut()
	{
		// Ten hits leave the knife at 0.3 to 0.4 durability; six more break it, emptying the hand.
		Island("Stick 1 Rock 1", Tool("StoneKnife") + "|" + string.Join("|", System.Linq.Enumerable.Repeat("Arms SoundKirck", 10)));
		Image d = P.WeaponOnHand.transform.Find("Durability").GetComponent<Image>();
		Assert.InRange(d.fillAmount, 0.3f, 0.4f);
		More(string.Join("|", System.Linq.Enumerable.Repeat("Arms SoundKirck", 6)));
		Assert.Null(P.WeaponOnHand);
		Assert.Single(P.Equipment);
		Assert.False(On("cloneIcon_StoneKnife1"));
	}

	// An emptied bush regrows 120 s later once the player is over 200 away; the wood
	// picked up from the ground comes back 120 s after it.
	[Fact]
	public void BushRegrows()
	{
		Island("", "tap Bush|Collect DownCircle|Collect DownCircle|Collect DownCircle|Collect DownCircle|tap Wood|Collect DownCircle|wait 125");
		ObjectScript b = GameObject.Find("Bush").GetComponent<ObjectScript>();
		Assert.Equal(0, b.ObjResCount);
		// At the walk speed of 20, 11 s carries the player about 220 away, past the 200 the bush
		// waits for.
		More("move 0 -1|wait 11");
		Assert.InRange(b.ObjResCount, 1, 4);
		MeshRenderer w = GameObject.Find("Wood").GetComponent<MeshRenderer>();
		Assert.False(w.enabled);
		More("wait 121");
		Assert.True(w.enabled);
	}

	// The bone bow shoots only with arrows in the quiver; using arrows shows their count.
	[Fact]
	public void BowNeedsArrows()
	{
		// Without arrows, tapping the monkey must print no attack on it.
		string o = Island("Bone 2 Thread 2 Rope 1 Stick 1 Rock 1", Tool("BoneBow") + "|" + WalkUp + "|tap Monkey");
		Assert.Equal("cloneIcon_BoneBow1", P.WeaponOnHand.name);
		Assert.DoesNotContain("Monkey (", o);
		More(Make("Instr", "Arrow") + "|" + Use("Icon_Arrow"));
		Assert.True(P.Icons[29].GetComponent<EquipmentScript>().OnPlayer);
		// Making arrows and using them loads the quiver, whose label shows 5.
		Assert.Equal("5", P.ArrowQuiverCount.text);
		Assert.Contains("Monkey (", More("tap Monkey"));
		Assert.True(P.ArmSc.InAttack);
	}

	// Deleting arrows (no gear to count down) closes the delete window.
	[Fact]
	public void DeleteArrows()
	{
		Island("Arrow 5", "FPSController OpenInventory|Icon_Arrow onClick|FPSController Delete|FPSController DeleteOk");
		Assert.False(On("DeleteWindow"));
		Assert.Equal(0, Has("Arrow"));
	}

	// Fat is listed among the bench's resources.
	[Fact]
	public void FatInCraftList()
	{
		Island("Fat 1 Glass 1", "CraftController OpenCraftFromGame");
		// Each icon sits in a slot inside the resource scroll, hence parent.parent.
		Assert.Equal(P.CraftContr.CraftResScroll.transform, GameObject.Find("Icon_Fat").transform.parent.parent);
		Assert.Equal(P.CraftContr.CraftResScroll.transform, GameObject.Find("Icon_Glass").transform.parent.parent);
	}

	// Walking (no gathering on the move), a jump that comes down again, turning unless a
	// window is open, the sea's breath bar, a bush nearby, a run that ends when the player stops.
	[Fact]
	public void MoveLookWaterNear()
	{
		// One second at speed 20 moves z from 1166 to about 1186; tapping wood mid-walk opens no
		// interaction.
		Island("", "move 0 1|wait 0.1|tap Wood|wait 0.9|move 0 0");
		Assert.InRange(P.transform.position.z, 1185, 1187);
		Assert.False(On("Interaction"));
		AudioSource s = P.ArmSc.SoundSource;
		More("Jump onClick|wait 0.1");
		Assert.True(P.transform.position.y > -67f);
		Assert.Same(P.ArmSc.Jump, s.oneShot);
		More("wait 2");
		// Back on the ground at the start height of -67.4.
		Assert.Equal(-67.4f, P.transform.position.y);
		Assert.Same(P.ArmSc.Ground, s.oneShot);
		More("look 10 0");
		float y = P.transform.eulerAngles.y;
		Assert.NotEqual(0, y);
		More("FPSController OpenInventory|look 10 0");
		// With the inventory open, looking must not turn the player.
		Assert.Equal(y, P.transform.eulerAngles.y);
		More("FPSController CloseInventoryBtn|enter Sea|wait 0.1");
		Assert.True(On("Breath"));
		More("leave Sea|wait 0.1");
		Assert.False(On("Breath"));
		More("enter Bush|wait 0.1");
		Assert.True(On("Collect"));
		// After running and then standing 3 s, the player walks again and the run indicator is
		// full.
		More("move 0 1|wait 0.1|Run onClick|wait 1|move 0 0|wait 3");
		Assert.True(P.FPS.m_IsWalking);
		Assert.Equal(1, P.PlayerInter.RunIndicator.fillAmount);
	}
}
