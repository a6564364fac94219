/*
 * Tests that drive the cage scene with text commands passed to Run ("click", "hold", "set",
 * "send", "scene", "frames") and then check which windows are open, what labels read and which
 * saved item rows changed. Each test first calls Start, which resets the player, sets the country
 * and starts the host, then works on the returned cage. The tests share static state
 * (SaveData.instance, CageManager.catNum, CageManager.CatTutorialFlag,
 * CatSelectWindow.CatSelectOpenFlag, PlayerPrefs). Being in one xUnit collection keeps them from
 * running in parallel.
 */
using System.Linq;
using UnityEngine;
using Xunit;
using static Play;
using Cat = ORMAccess.CategoryType;
using Use = ORMAccess.UseFlagType;

/// <summary>The cage's windows and flows, driven through the host's commands.</summary>
[Collection("engine")]
public class WindowTests
{
	/// <summary>
	/// The country is set before Host.Start so the started scene uses it; the JP run below expects
	/// Japanese text. A "scene" command replaces the cage (see the NotSame check), so callers read
	/// Play.Cage again after a reload.
	/// </summary>
	static CageManager Start(string country = "US")
	{
		Play.NewPlayer();
		Global.country = country;
		Host.Start();
		return Play.Cage;
	}

	/// <summary>
	/// Checks active-in-hierarchy, so a window whose parent is inactive counts as closed.
	/// </summary>
	static bool Open(string window) { return Host.Find(window).GetComponent<MessageWindow>().GetWindowActiveInHierarchy(); }

	/// <summary>
	/// Reads the saved row for the category and id, with 0 as the third argument. Tests compare its
	/// use_flag with UseFlagType values.
	/// </summary>
	static Tbl_User_Item Row(Cat category, int id) { return SaveData.instance.oRMAccess.GetDataItemOne(category, id, 0); }

	[Fact]
	public void SelectionPutsInTakesOutAndStopsAtCapacity()
	{
		var cage = Start();
		Run("click HamsterButton");
		Assert.True(Open("HamsterWindow"));
		// At the start cat 1 is unchecked and cat 2 is locked.
		Assert.False(Host.Find("CatIcon1_0").GetComponent<CatIcon>().checkSprite.gameObject.activeSelf);
		Assert.True(Host.Find("CatIcon2_0").GetComponent<CatIcon>().lockSprite.gameObject.activeSelf);

		Run("click CatIcon1_0");
		Assert.True(Host.Find("CatIcon1_0").GetComponent<CatIcon>().checkSprite.gameObject.activeSelf);
		// Putting a hamster in sets its row to Cage1 and activates exactly one cat object with
		// catNo 1.
		Assert.Equal((int)Use.Cage1, Row(Cat.Cat, 1).use_flag);
		Assert.Single(cage.catList, c => c.gameObject.activeSelf && c.catNo == 1);
		// A second click takes it out again: the flag goes back to Get and the count drops to 0.
		Run("click CatIcon1_0");
		Assert.Equal((int)Use.Get, Row(Cat.Cat, 1).use_flag);
		Assert.Equal(0, CageManager.catNum);

		// At capacity the next capacity step is offered; at 12 there is none.
		BuyDiamondWindow.GetItem(BuyDiamondWindow.Category.Cat, 2, 1);
		// With capacity 1 and cat 1 in the cage, the click on cat 2 hits the limit.
		SaveData.instance.data.catCapacityCurrent = 1;
		Run("click HamsterCloseButton", "click HamsterButton", "click CatIcon1_0", "click CatIcon2_0");
		Assert.Equal(BuyDiamondButton.ItemType.CatCapacity2, cage.catSelectWindow.button.itemType);
		Assert.True(Open("CapacityWindow"));
		Assert.Equal("10", cage.catSelectWindow.button.buyWindow.priceLabel.text);
		Assert.Equal((int)Use.Get, Row(Cat.Cat, 2).use_flag);
		// Exactly the price of 10, so the purchase leaves 0 diamonds.
		SaveData.instance.data.diamondPoint = 10;
		Run("click CapacityBuyButton");
		Assert.False(Open("CapacityWindow"));
		Assert.Equal((0, 2), (SaveData.instance.data.diamondPoint, SaveData.instance.data.catCapacityCurrent));
		// After the capacity step the label reads 1/2, because cat 2 stayed out (its flag is still
		// Get).
		Assert.Equal("Hamsters 1/2", cage.catSelectWindow.desLabel.text);
		// Both values set to 12 means no further step, so the full message opens instead of the
		// capacity window.
		SaveData.instance.data.catCapacityCurrent = CageManager.catNum = 12;
		Run("click CatIcon2_0");
		Assert.True(Open("HamsterMessageWindow"));
		Assert.Equal("Hamster is full!", cage.catOverWindow.text);
		Run("click catOverBackButton");
		Assert.False(Open("HamsterMessageWindow"));

		// The flag opens the selection after a scene load.
		CatSelectWindow.CatSelectOpenFlag = true;
		Run("scene Cage");
		Assert.True(Open("HamsterWindow"));
		// The flag is cleared once it has opened the window.
		Assert.False(CatSelectWindow.CatSelectOpenFlag);
		Assert.Empty(Engine.Errors);
	}

	[Fact]
	public void StatusWindowAndHamsterNames()
	{
		var cage = Start();
		Visit();
		// Each hold on Cat1 comes after its motion is set to None. The 0.6 second hold on the icon
		// opens the status window. One stroke is counted here.
		Run("click HamsterButton", "click CatIcon1_0", "click HamsterCloseButton", "set Cat1.motionType None", "hold Cat1 0.1", "click HamsterButton", "hold CatIcon1_0 0.6");
		Assert.True(Open("StatusWindow"));
		Assert.Equal("1", Text("strokeLabel"));
		Assert.Equal("0", Text("eatLabel"));
		// The expected gauge comes from the same function, fed 1 stroke and 0 feedings plus the
		// cat's needs.
		Assert.Equal(CatManager.CheckLoveFillAmount(1, 0, 1, 0, SaveData.instance.SearchCat(1).need_stroke, SaveData.instance.SearchCat(1).need_eat),
			cage.catStatusWindow.loveGauge.fillAmount);

		Run("click RenameButton");
		Assert.True(Open("HamsterNameWindow"));
		Assert.Equal("Please enter hamster name", cage.catStatusWindow.nameInputWindow.titleText.text);
		Run("set inputName.value Momo", "click NameOkButton");
		Assert.Equal("Momo", Row(Cat.Cat, 1).name);
		Assert.False(Open("HamsterNameWindow"));
		// Renaming the hamster leaves the house name as it was.
		Assert.Equal("Hamu", SaveData.instance.data.userName);

		// An unchanged name saves nothing.
		Run("hold CatIcon1_0 0.6", "click RenameButton");
		// The row is changed behind the open window. OK with the input unchanged must not write
		// over it.
		SaveData.instance.oRMAccess.UpdateName(Cat.Cat, 1, 0, "Other");
		Run("click NameOkButton");
		Assert.Equal("Other", Row(Cat.Cat, 1).name);

		// A baby hamster's name reloads the cage with the selection open.
		cage.catStatusWindow.nameInputWindow.babyCatNameFlag = true;
		// Two frames let the reload finish before Play.Cage is read.
		Run("hold CatIcon1_0 0.6", "click RenameButton", "set inputName.value Chibi", "click NameOkButton", "frames 2");
		Assert.NotSame(cage, Play.Cage);
		Assert.Equal("Chibi", Row(Cat.Cat, 1).name);
		Assert.True(Open("HamsterWindow"));
		Assert.Empty(Engine.Errors);
	}

	[Fact]
	public void FirstVisitHelpThenHouseNameOnce()
	{
		Start();
		Assert.True(Open("HelpWindow"));
		Assert.False(Open("NameWindow"));
		// One click shows the second help page; two more close help and open the house-name
		// window.
		Run("click HelpWindow");
		Assert.True(Host.Find("HelpPage2").activeSelf);
		Run("click HelpWindow", "click HelpWindow");
		Assert.False(Open("HelpWindow"));
		Assert.True(Open("NameWindow"));
		Assert.Equal("Please enter house name", Text("titleText"));

		// OK with an empty name keeps the window open.
		Run("click NameOkButton");
		Assert.True(Open("NameWindow"));
		Run("set inputName.value Hamu", "click NameOkButton");
		Assert.False(Open("NameWindow"));
		Assert.Equal("Hamu", SaveData.instance.data.userName);

		// After a reload neither the help window nor the name window appears again.
		Run("scene Cage");
		Assert.False(Open("HelpWindow"));
		Assert.False(Open("NameWindow"));
		Assert.Equal("Hamu", SaveData.instance.data.userName);
		Assert.Empty(Engine.Errors);
	}

	[Fact]
	public void FingerTutorialFromHamsterToStageButton()
	{
		var cage = Start();
		Visit();
		Run("click HamsterButton");
		Assert.Equal("Let's put hamster.", Text("tutorialLabel"));
		Run("click CatIcon1_0", "click HamsterCloseButton");
		Assert.Equal("Please stroking\nthe hamster.", Text("tutorialLabel"));
		Run("set Cat1.motionType None", "hold Cat1 0.1");
		Assert.Equal("Let's go to the shop.", Text("tutorialLabel"));
		Run("click furnitureShopButton");
		Assert.Equal("Try to buy a bowl.", Text("tutorialLabel"));
		Run("click TabBowl");
		Assert.Equal("Please put the bowl.", Text("tutorialLabel"));
		Run("click UseButton1");
		Assert.False(cage.tutorialMessage.activeSelf);
		Run("click ShopCloseButton");
		Assert.Equal("Please give the food\nto the hamster.", Text("tutorialLabel"));
		// A touch down then up on the bowl gives the food.
		Run("send Bowl TouchEventDown", "send Bowl TouchEventUp");
		Assert.Equal("Please clean the room.", Text("tutorialLabel"));
		Assert.False(CageManager.CatTutorialFlag);
		// At most 10 rounds, ending early once no active dust remains.
		for (int i = 0; i < 10 && Engine.AllObjects.Any(g => g.name == "Dust(Clone)" && g.activeInHierarchy); i++)
		{
			// Cleaning spends stamina: the training window that comes when it runs out is closed as a user would.
			foreach (var window in Engine.AllObjects.SelectMany(g => g.GetComponents<MessageWindow>()).Where(w => w.openFlag).ToList()) window.Close();
			Run("send Dust(Clone) TouchEventDown");
		}
		// One frame lets the end message appear. The flag is also stored in PlayerPrefs.
		Run("frames 1");
		Assert.Equal("Tutorial ended.", Text("tutorialLabel"));
		Assert.True(CageManager.CatTutorialFlag);
		Assert.Equal(1, PlayerPrefs.GetInt("CatTutorialFlagKey", 0));
		Assert.Empty(Engine.Errors);

		// In Japanese, and not again once done.
		Start("JP");
		Visit();
		Run("click HamsterButton");
		Assert.Equal("ハムスターを出してみよう。", Text("tutorialLabel"));
		// With the flag set, the reloaded scene shows no tutorial message.
		CageManager.CatTutorialFlag = true;
		Run("scene Cage", "click HamsterButton");
		Assert.False(Host.Find("tutorialMessage").activeSelf);
	}

	[Fact]
	public void ShopFurnishesEveryCategoryAndKeepsPlaces()
	{
		var cage = Start();
		Visit();
		// Range's second argument is a count, so the list starts at Bed and holds (int)Slide
		// values.
		var categories = Enumerable.Range((int)BuyDiamondWindow.Category.Bed, (int)BuyDiamondWindow.Category.Slide).Select(i => (BuyDiamondWindow.Category)i).ToList();
		foreach (var category in categories)
		{
			// Grants item 2 of the category; the shop then puts it in with UseButton2.
			BuyDiamondWindow.GetItem(category, 2, 1);
			Run("click furnitureShopButton", "click Tab" + category, "click UseButton2", "click ShopCloseButton");
			// The shop category is mapped to the ORM category by name, so both enums need matching
			// names.
			Assert.Equal((int)Use.Cage1, Row((Cat)System.Enum.Parse(typeof(Cat), category.ToString()), 2).use_flag);
		}
		// Using bed 2 returns bed 1 to Get.
		Assert.Equal((int)Use.Get, Row(Cat.Bed, 1).use_flag);
		Assert.Equal("bed_2", cage.bed.itemSprite.spriteName);

		// Dragged to a new place: there after a restart, with every item kept.
		Vector3 bed = Host.ScreenPoint(cage.bed.gameObject);
		// Touch on the bed's screen point, hold 20 frames, move to (200, 300), release, then
		// reload.
		Run("touch " + bed.x + " " + bed.y, "frames 20", "touch 200 300", "release", "scene Cage");
		cage = Play.Cage;
		// Only x and y are compared; z is set to 0 on both sides.
		Assert.Equal(new Vector3(-40f, -100f, 0f), new Vector3(cage.bed.transform.localPosition.x, cage.bed.transform.localPosition.y, 0f));
		// After the reload each piece shows the sprite named by its lowercased category plus "_2".
		foreach (var furniture in new FurnitureManager[] { cage.bed, cage.bowl, cage.pool, cage.ground[0], cage.backGround[0], cage.fence[0], cage.hurdle, cage.toy, cage.wheel, cage.slide, cage.decorationManager.decorationList[1] })
			Assert.Equal(furniture.category.ToString().ToLower() + "_2", furniture.itemSprite.spriteName);
		Assert.Empty(Engine.Errors);
	}

	[Fact]
	public void TiredWindowOnceWhenLoginStrokesReachTheLimit()
	{
		var cage = Start();
		Visit();
		Run("click HamsterButton", "click CatIcon1_0", "click HamsterCloseButton");
		// Two below the limit, so the first stroke stays under it and the second reaches it.
		SaveData.instance.loginStrokeNum = CatManager.StrokeTiredNum - 2;
		Run("set Cat1.motionType None", "hold Cat1 0.1", "frames 60");
		Assert.False(Open("TiredWindow"));
		Run("set Cat1.motionType None", "hold Cat1 0.1");
		Assert.True(Open("TiredWindow"));
		Assert.Equal("Hamster was tired.", cage.userTiredWindow.text);
		Assert.Equal("Notice", cage.userTiredWindow.titleLabel.text);
		// After closing, one more stroke does not reopen the window.
		Run("click TiredCloseButton", "frames 60", "set Cat1.motionType None", "hold Cat1 0.1");
		Assert.False(Open("TiredWindow"));

		// With no life left the tired-max window comes instead.
		cage = Start();
		Visit();
		Run("click HamsterButton", "click CatIcon1_0", "click HamsterCloseButton");
		// With chancePoint 0, the stroke that reaches the limit opens the tired-max window
		// instead.
		SaveData.instance.data.chancePoint = 0;
		SaveData.instance.loginStrokeNum = CatManager.StrokeTiredNum - 1;
		Run("set Cat1.motionType None", "hold Cat1 0.1");
		Assert.True(Open("TiredMaxWindow"));
		Assert.False(Open("TiredWindow"));
		Assert.Equal("Let's stroked", cage.buyLifeLabel.text);
		Assert.Empty(Engine.Errors);
	}
}
