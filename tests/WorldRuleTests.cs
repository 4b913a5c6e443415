using System.Linq;
using UnityEngine;
using UnityEngine.UI;
using Xunit;
using static WorldPlay;

public class WorldRuleTests
{
	// A foundation stands only on the ground, a wall only on a free edge of a foundation; what is
	// not built keeps its item.
	[Fact]
	public void BuildingSnapping()
	{
		Island("Foundation 2 WoodWall 2", "Canvas OpenBildingInterface");
		Build("WoodWall", "Ground -1931 -68 1181");
		Build("Foundation", "Ground -1931 -68 1181");
		Build("Foundation", "Foundation -1931 -68 1181");
		Build("WoodWall", "Foundation -1927 -68 1182");
		Build("WoodWall", "Foundation -1928 -68 1181");
		Assert.Equal(new[] { "Foundation", "WoodWall" }, Parts());
		Assert.Equal(1, Has("Foundation"));
		Assert.Equal(1, Has("WoodWall"));
	}

	// Delete mode: the first tap only selects, the second deletes the wall with the door fitted
	// in it and refunds both; taking back the last part then skips what was deleted.
	[Fact]
	public void DeleteMode()
	{
		Wall("WoodWallDoor", "Door 1");
		Build("Door", "WoodWallDoor");
		Play.More("Delete onClick", "tap WoodWallDoor");
		Assert.Equal(new[] { "Foundation", "WoodWallDoor" }, Parts());
		Play.More("tap WoodWallDoor");
		Assert.Equal(new[] { "Foundation" }, Parts());
		Assert.Equal(1, Has("WoodWallDoor"));
		Assert.Equal(1, Has("Door"));
		Play.More("BuildBack onClick");
		Assert.Empty(Parts());
		Assert.Equal(1, Has("Foundation"));
	}

	// Without enough gold a crate opens the real-money panel and gives nothing; with it, the food
	// crate gives 5 to 15 of every food and takes its cost.
	[Fact]
	public void ShopCrates()
	{
		Island("", "PanelShop OpenInGame", "PanelShop BuyFoodCase");
		Assert.True(PanelShop.RealPanel.activeSelf);
		Assert.Equal(0, Has("Banana"));
		Assert.Equal(10, PlayerPrefs.GetInt("Gold"));
		Play.More("PanelShop CloseReal", "PanelShop GetFreeGold", "PanelShop BuyFoodCase");
		Assert.Equal(0, PlayerPrefs.GetInt("Gold"));
		Assert.True(PanelShop.PanelCase.activeSelf);
		Assert.All("Banana Meat Berries FiredMeat MeatSouce Soup Bread MeatPie BerriePie Sobremessa BerrieDrink Smoozi".Split(' '),
			f => Assert.InRange(Has(f), 5, 15));
	}

	// The guide closed at its last step (41, which opening the build panel at step 33
	// leads to) does not come back on the next start.
	[Fact]
	public void TutorialFinished()
	{
		Island("");
		P.Tut.TutorialStep = 33;
		Play.More("Canvas OpenBildingInterface", "wait 0.1");
		Assert.Equal(41, P.Tut.TutorialStep);
		Play.More("Tutorial ButtonCloseTutorial", "quit");
		Play.Restart("Island", "wait 0.1");
		Assert.Equal(1, PlayerPrefs.GetInt("Tutorial"));
		Assert.Null(GameObject.Find("TutorialWindow"));
	}

	// With the rope menu open, the inventory and building hints wait for it to close, then show
	// their own step's text.
	[Theory]
	[InlineData(25)]
	[InlineData(34)]
	public void HintsAfterTheRopeMenu(int step)
	{
		Island("", "wait 3");
		if (!P.PlayerInter.RopeUp)
			Play.More("Canvas MenuRope", "wait 3");
		Play.More("Tutorial ShowTutorialStep " + step, "wait 2.1");
		Assert.Equal(Localization.GetText("#TutorialStep" + step), P.Tut.TutorialText.text);
	}

	// The meat pie's second info line is its own; Use with nothing chosen, or with a resource,
	// does nothing.
	[Fact]
	public void MeatPieInfoAndUseWithNothing()
	{
		Assert.DoesNotContain("Exception", Island("Wood 1", "FPSController UseObject", "FPSController OpenInventory", "Icon_Wood onClick", "FPSController UseObject"));
		Text info2 = P.Icons.First(i => i.name == "Icon_MeatPie").transform.FindChild("Info2").GetComponent<Text>();
		Assert.Equal(Localization.GetText("#GameIconMeatPieInfo2"), info2.text);
	}
}
