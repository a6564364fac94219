/*
 * Exercises the cage's training loop through the Play host: strokes on Cat1 earn exp and coins and
 * spend stamina, level-ups pay a reward and refill stamina, and running out of stamina opens a
 * paid recovery offer. Other tests cover collection items and their reward hamster, achievements,
 * stage-clear unlocks, and BuyDiamondWindow.GetItem for each category. Progress lives in
 * SaveData.instance and in CatManager statics, so each test starts with InCage, NewPlayer or
 * Start. Results are then read through the Data shortcut, label texts, sprite names and whether
 * windows are active.
 */
using System;
using System.IO;
using System.Linq;
using UnityEngine;
using Xunit;
using static Play;
using Category = BuyDiamondWindow.Category;

/// <summary>Training level, coins, stamina recovery, collection, achievements, unlock windows and granting items
///, driven through the host's commands.</summary>
[Collection("engine")]
public class TrainingTests
{
	/// <summary>
	/// Sets motionType to None before each touch so the cat is idle when touched; Stroke(5) on a
	/// full stamina of 5 empties it.
	/// </summary>
	static void Stroke(int times = 1)
	{
		for (int i = 0; i < times; i++) Run("set Cat1.motionType None", "send Cat1 TouchEventDown");
	}

	/// <summary>
	/// A window counts as open exactly when its object is active in the hierarchy.
	/// </summary>
	static bool Open(string name) { return Host.Find(name).activeInHierarchy; }

	/// <summary>
	/// Returns the live save data, so assigning to it changes the game's state directly.
	/// </summary>
	static SaveData.Data Data { get { return SaveData.instance.data; } }

	[Fact]
	public void StrokesEarnExpSpendStaminaAndLevelUp()
	{
		InCage("US");
		// One stroke gives 1 exp and costs one of 5 stamina, which starts the refill timer.
		Stroke();
		Assert.Equal(1, Data.trainingExp);
		Assert.Equal(4, SaveData.instance.TrainingStamina);
		Assert.Equal("1", Text("nowLevel"));
		Assert.Equal("1", Text("empirical"));
		Assert.Equal("4", Text("staminaNumLabel"));
		// The pattern accepts 04:58 or 04:59, allowing for a second that may already have passed.
		Assert.Matches("^04:5[89]$", Text("staminaTimeLabel"));

		// Stamina grows back with time: the last half second of a unit.
		Data.trainingStaminaTimer = 5 * SaveData.StaminaTime - 0.5f;
		Run("frames 1");
		Assert.Equal("00:00", Text("staminaTimeLabel"));
		// Fifteen frames outlast the remaining half second, so stamina is back at its level-1 cap
		// of 5 and the timer label is hidden.
		Run("frames 15");
		Assert.Equal(5, SaveData.instance.TrainingStamina);
		Assert.False(Open("staminaTimeLabel"));

		// The tenth exp reaches level 2: the window, level 1's reward (10 coins), stamina filled to level 2's 6.
		var output = new StringWriter();
		// Console output is captured to catch the cage-level update request, and the original
		// writer is restored in finally so later tests write to the real console.
		TextWriter console = Console.Out;
		Console.SetOut(output);
		try
		{
			Data.trainingExp = 9;
			int coins = Data.coinNum;
			Stroke();
			Assert.True(Open("trainingLevelUpWindow"));
			Assert.Equal("Training Level 2", Text("levelLabel"));
			Assert.Equal("logo_level_up_2", SpriteName("levelUpTitle"));
			Assert.Equal("coin", SpriteName("itemSprite"));
			// Coins rise by 1 for the stroke plus 10 for the level reward, so 0 becomes 11.
			Assert.Equal(coins + 1 + 10, Data.coinNum);
			Assert.Equal(6, SaveData.instance.TrainingStamina);
			Assert.Equal("2", Text("nowLevel"));
			Assert.Equal("0", Text("empirical"));
			// Thirty frames pass before the output is checked for the update carrying
			// cage_level=2.
			Run("frames 30");
			Assert.Contains("updateCageLevel", output.ToString());
			Assert.Contains("cage_level=2", output.ToString());
		}
		finally
		{
			Console.SetOut(console);
		}
		Run("click levelUpCloseButton");
		Assert.False(Open("trainingLevelUpWindow"));
		Assert.Empty(Engine.Errors);
	}

	[Fact]
	public void ExpStopsAtTheLastRowAndNothingIsEarnedWithoutStamina()
	{
		InCage("US");
		// Exp 149 is one below 150, the last row, so this stroke reaches level 6 and the label
		// reads MAX.
		Data.trainingExp = 149;
		Stroke();
		Assert.Equal(150, Data.trainingExp);
		Assert.Equal("6", Text("nowLevel"));
		Assert.Equal("MAX", Text("empirical"));
		int stamina = SaveData.instance.TrainingStamina;
		// At the cap a further stroke adds no exp and spends no stamina.
		Stroke();
		Assert.Equal(150, Data.trainingExp);
		Assert.Equal(stamina, SaveData.instance.TrainingStamina);

		// A zero stamina timer means no stamina, so this stroke earns neither exp nor coins.
		Data.trainingExp = 20;
		Data.trainingStaminaTimer = 0f;
		int coins = Data.coinNum;
		Stroke();
		Assert.Equal(20, Data.trainingExp);
		Assert.Equal(coins, Data.coinNum);
		Assert.Empty(Engine.Errors);
	}

	[Fact]
	public void StrokesGiveCoinsWithEffectAndFadingCount()
	{
		InCage("US");
		Stroke();
		Assert.Equal(1, Data.coinNum);
		// Active TrainingEffect components are gathered from every object and their icon names
		// sorted, so the spawn order does not matter.
		var effects = Engine.AllObjects.Select(g => g.GetComponent<TrainingEffect>()).Where(e => e != null && e.gameObject.activeInHierarchy);
		Assert.Equal(new[] { "coin", "exp" }, effects.Select(e => e.iconSprite.spriteName).OrderBy(n => n));
		Run("frames 10");
		// The coin-count sprite is still visible after 10 frames and fully faded after 90 more.
		Assert.True(Host.Find("coinNumSprite").GetComponent<UISprite>().alpha > 0f);
		Assert.Equal("1", Text("coinNumLabel"));
		Run("frames 90");
		Assert.Equal(0f, Host.Find("coinNumSprite").GetComponent<UISprite>().alpha);

		// With StrokeCoinFlag off a stroke still adds exp (now 2) but no coin (still 1).
		Run("set DiamondShop.StrokeCoinFlag False");
		Stroke();
		Assert.Equal(1, Data.coinNum);
		Assert.Equal(2, Data.trainingExp);
		Assert.Empty(Engine.Errors);
	}

	[Fact]
	public void RecoveryOfferPaysRefillsAndCloses()
	{
		InCage("US");
		// Five strokes spend all five stamina, which opens the offer priced at
		// DiamondShop.RecoveryStaminaNum.
		Stroke(5);
		Assert.Equal(0, SaveData.instance.TrainingStamina);
		Assert.True(Open("recoveryWindow"));
		Assert.Equal(DiamondShop.RecoveryStaminaNum.ToString(), Text("priceLabel"));
		Assert.Equal("Stamina", Host.Find("recoveryWindow").GetComponent<MessageWindow>().titleLabel.text);

		// Too few diamonds: nothing is bought.
		Run("click recoveryButton");
		Assert.True(Open("recoveryWindow"));
		Assert.Equal(0, SaveData.instance.TrainingStamina);

		// With 7 diamonds the purchase goes through; the 2 left over mean it cost 5, and stamina
		// refills to 5.
		Data.diamondPoint = 7;
		Run("click recoveryButton");
		Assert.False(Open("recoveryWindow"));
		Assert.Equal(2, Data.diamondPoint);
		Assert.Equal(5, SaveData.instance.TrainingStamina);
		Assert.True(Open("recoverySuccess"));
		Assert.Equal("Success!", Text("recoveryLabel"));
		Run("click recoverySuccessCloseButton");

		// Run out again and close the offer: it does not open again.
		Data.trainingStaminaTimer = SaveData.StaminaTime;
		Stroke();
		Assert.True(Open("recoveryWindow"));
		// After the close, five frames pass with stamina still at 0 and the offer stays shut.
		Run("click recoveryCloseButton", "frames 5");
		Assert.False(Open("recoveryWindow"));
		Assert.Equal(0, SaveData.instance.TrainingStamina);
		Assert.Empty(Engine.Errors);
	}

	[Fact]
	public void NoRecoveryOfferWhenEnteringWithoutStamina()
	{
		Play.NewPlayer();
		Host.Start();
		// The timer is zeroed before the cage scene loads, so the player enters with no stamina,
		// yet no offer appears on entry.
		Data.trainingStaminaTimer = 0f;
		Run("scene Cage", "frames 5");
		Assert.False(Open("recoveryWindow"));
		Assert.Empty(Engine.Errors);
	}

	[Fact]
	public void CollectionItemsThenTheRewardHamster()
	{
		InCage("US");
		// StrokeNum 9 makes the next stroke the 10th, the first collection threshold.
		Run("set CatManager.StrokeNum 9");
		Stroke();
		Assert.True(Open("collectionWindow"));
		Assert.Equal("Get item!", Text("collectionGetLabel"));
		Assert.Equal("collection_1_1", SpriteName("messageSprite"));
		Run("click collectionCloseButton");
		Assert.False(Open("collectionHamsterButton"));

		// Five kinds (strokes 10, 50, 100, 200, 300): the reward button, hamster 25, the reload.
		Run("set CatManager.StrokeNum 299");
		Stroke();
		Assert.True(Open("collectionWindow"));
		Run("click collectionCloseButton");
		Assert.True(Open("collectionHamsterButton"));
		Assert.False(Open("collectionHelpButton"));
		Run("click collectionHamsterButton");
		Assert.True(Open("collectionRewardWindow"));
		Assert.Equal("5 types collected reward!", Host.Find("collectionRewardWindow").GetComponent<MessageWindow>().titleLabel.text);
		Assert.Equal("hamster_25_1", SpriteName("itemGetSprite"));
		// Claiming the reward stores hamster 25 in the Cat category.
		Assert.NotNull(SaveData.instance.oRMAccess.GetDataItemOne(ORMAccess.CategoryType.Cat, 25, 0));
		// The cage is kept so the test can check that closing the reward window replaces it with a
		// new instance.
		var before = Play.Cage;
		// A collection entry missing before the last: the reload still gives each entry its own slot.
		SaveData.instance.collectionList[SaveData.instance.collectionList.Count - 2] = null;
		Run("click collectionRewardCloseButton", "frames 1");
		Assert.NotSame(before, Play.Cage);
		Assert.Equal(SaveData.instance.collectionList.Count, CollectionManager.CollectionGetList.Count);

		// The reward owned: no button, help again.
		Run("send CollectionManager GetItemCheckAll");
		Assert.False(Open("collectionHamsterButton"));
		Assert.True(Open("collectionHelpButton"));
		Assert.Empty(Engine.Errors);
	}

	[Fact]
	public void CollectionWindowWaitsForOtherWindows()
	{
		InCage("US");
		// One stroke levels up and reaches 10 strokes: the item waits for the level-up window.
		Data.trainingExp = 9;
		Run("set CatManager.StrokeNum 9");
		Stroke();
		Assert.True(Open("trainingLevelUpWindow"));
		Assert.False(Open("collectionWindow"));
		// Closing the level-up window lets the waiting collection window open one frame later.
		Run("click levelUpCloseButton", "frames 1");
		Assert.True(Open("collectionWindow"));
		Assert.Empty(Engine.Errors);
	}

	[Fact]
	public void AchievementsGrantAndShowAndLoveMaxLightsTheIcon()
	{
		Play.NewPlayer();
		Global.country = "US";
		Host.Start();
		// Hamster 1 is seeded with 29 strokes and 10 meals, so the coming stroke brings it to love
		// max.
		SaveData.instance.oRMAccess.AddDataState(ORMAccess.CategoryType.Cat, 1, 0, SaveData.EtcData.StrokeCount, 29);
		SaveData.instance.oRMAccess.AddDataState(ORMAccess.CategoryType.Cat, 1, 0, SaveData.EtcData.EatCount, 10);
		// Three help clicks and a name pass the first-run windows, then hamster 1 is chosen;
		// StrokeNum 99 makes the next stroke the 100th.
		Run("click HelpWindow", "click HelpWindow", "click HelpWindow", "set inputName.value Hamu", "click NameOkButton",
			"click HamsterButton", "click CatIcon1_0", "click HamsterCloseButton", "set CatManager.StrokeNum 99");
		Stroke();
		// The 100th stroke (one diamond) and the first hamster at love max (one diamond).
		Assert.Equal(2, Data.diamondPoint);
		Assert.Equal(1, CatManager.LoveMaxNum);
		Assert.True(Open("unlockWindow"));
		Assert.Equal("Clear!", Text("unlockItemName"));
		Assert.Equal("diamond", SpriteName("unlockItemSprite"));
		Assert.Equal("tx_achieve", SpriteName("unlockTitleSprite"));
		Assert.True(Host.Find("CatIcon1_0").GetComponent<CatIcon>().loveSprite.gameObject.activeSelf);
		Run("click unlockOkButton");
		Assert.False(Open("unlockWindow"));

		// A second stroke grants nothing new: diamonds stay at 2 and no window opens.
		Stroke();
		Assert.Equal(2, Data.diamondPoint);
		Assert.False(Open("unlockWindow"));
		Assert.Empty(Engine.Errors);
	}

	[Fact]
	public void TotalsAreReadFromTheSavedHamsters()
	{
		Play.Start();
		// Hamster 1 gets 30 strokes and 10 meals and hamster 2 gets 5 strokes; after Restart the
		// totals are summed from the saved rows, giving 30 + 5 = 35 strokes, 10 meals and one
		// hamster at love max.
		SaveData.instance.oRMAccess.AddDataState(ORMAccess.CategoryType.Cat, 1, 0, SaveData.EtcData.StrokeCount, 30);
		SaveData.instance.oRMAccess.AddDataState(ORMAccess.CategoryType.Cat, 1, 0, SaveData.EtcData.EatCount, 10);
		BuyDiamondWindow.GetItem(Category.Cat, 2, 1);
		SaveData.instance.oRMAccess.AddDataState(ORMAccess.CategoryType.Cat, 2, 0, SaveData.EtcData.StrokeCount, 5);
		Restart();
		Assert.Equal(35, CatManager.StrokeNum);
		Assert.Equal(10, CatManager.EatNum);
		Assert.Equal(1, CatManager.LoveMaxNum);
		Assert.Empty(Engine.Errors);
	}

	[Fact]
	public void StageClearUnlocksItemsAndHamsters()
	{
		Play.NewPlayer();
		Global.country = "US";
		Host.Start();
		// In Normal mode, stage 7 unlocks the bomb block, 12 the cross block and 17 the rainbow
		// block, each setting its point to 1.
		Run("scene Stage", "set WorldManager.worldMode Normal", "set StageData.stageNumber 7", "create UnlockManager",
			"send UnlockManager CheckUnlockItem", "send UnlockManager CheckUnlockCat");
		Assert.True(Open("unlockWindow"));
		Assert.Equal("BombBlock", Text("unlockItemName"));
		Assert.Equal("block_5_2", SpriteName("unlockItemSprite"));
		Assert.Equal(1, SaveData.instance.oRMAccess.GetDataInt((int)SaveData.DataId.BombPoint).Data);
		Run("set StageData.stageNumber 12", "send UnlockManager CheckUnlockItem");
		Assert.Equal("CrossBlock", Text("unlockItemName"));
		Assert.Equal(1, SaveData.instance.oRMAccess.GetDataInt((int)SaveData.DataId.CrossPoint).Data);
		Run("set StageData.stageNumber 17", "send UnlockManager CheckUnlockItem");
		Assert.Equal("block_19_1", SpriteName("unlockItemSprite"));
		Assert.Equal(1, SaveData.instance.oRMAccess.GetDataInt((int)SaveData.DataId.RainbowPoint).Data);

		// Stage 3's hamster (2): nothing until it is owned, then its window with the stroke button.
		Run("send unlockWindow Close", "set StageData.stageNumber 3", "send UnlockManager CheckUnlockItem", "send UnlockManager CheckUnlockCat");
		Assert.False(Open("unlockWindow"));
		BuyDiamondWindow.GetItem(Category.Cat, 2, 1);
		Run("send UnlockManager CheckUnlockCat");
		Assert.True(Open("unlockWindow"));
		Assert.Equal("Get new Hamster!", Text("unlockItemName"));
		Assert.Equal("hamster_2_1", SpriteName("unlockItemSprite"));
		Assert.True(Open("strokeButton"));
		Run("send UnlockManager GoCage", "frames 1");
		Assert.True(Open("HamsterWindow"));

		// Another world mode: nothing.
		Run("scene Stage", "set WorldManager.worldMode Difficult", "set StageData.stageNumber 7", "create UnlockManager",
			"send UnlockManager CheckUnlockItem");
		Assert.False(Open("unlockWindow"));
		Assert.Equal(1, Data.bombPoint);
		Assert.Empty(Engine.Errors);
	}

	[Fact]
	public void GetItemAndSpriteNameForEachCategory()
	{
		Play.NewPlayer();
		Host.Start();
		// After this call hamster 1's rows carry state03 values 0, 1 and 2, and the row at index 2
		// holds 150 in state04.
		BuyDiamondWindow.GetItem(Category.Cat, 1, 2, 150);
		Assert.Equal(new[] { 0, 1, 2 }, SaveData.instance.oRMAccess.GetDataItemList(ORMAccess.CategoryType.Cat, 1).Select(r => r.state03).OrderBy(n => n));
		Assert.Equal(150, SaveData.instance.oRMAccess.GetDataItemOne(ORMAccess.CategoryType.Cat, 1, 2).state04);
		// Each furniture category has a CategoryType of the same name, found by parsing, under
		// which item 3 is stored.
		foreach (Category furniture in new[] { Category.Bed, Category.Bowl, Category.Pool, Category.Ground, Category.Food, Category.BackGround,
			Category.Fence, Category.Hurdle, Category.Toy, Category.Decoration, Category.Wheel, Category.Slide })
		{
			BuyDiamondWindow.GetItem(furniture, 3, 1);
			var type = (ORMAccess.CategoryType)Enum.Parse(typeof(ORMAccess.CategoryType), furniture.ToString());
			Assert.NotNull(SaveData.instance.oRMAccess.GetDataItemOne(type, 3, 0));
		}
		// Diamond 3 and Coin 4 set those counts; on a new player LifeUp 1 gives 6 chance points
		// and CatCapacity 1 gives a capacity of 4.
		BuyDiamondWindow.GetItem(Category.Diamond, 0, 3);
		BuyDiamondWindow.GetItem(Category.Coin, 0, 4);
		BuyDiamondWindow.GetItem(Category.LifeUp, 0, 1);
		BuyDiamondWindow.GetItem(Category.CatCapacity, 0, 1);
		Data.trainingStaminaTimer = 0f;
		BuyDiamondWindow.GetItem(Category.TrainingStamina, 0, 1);
		Assert.Equal(3, SaveData.instance.oRMAccess.GetDataInt((int)SaveData.DataId.DiamondPoint).Data);
		Assert.Equal(4, Data.coinNum);
		Assert.Equal(6, Data.chancePoint);
		Assert.Equal(4, Data.catCapacityCurrent);
		Assert.Equal(0, SaveData.instance.TrainingStamina);

		// SetSpriteName returns the name it applies and also sets the sprite's atlas: hamster 2
		// gives hamster_2_1 and bed 3 gives bed_3, while heart and diamond ignore the number.
		var sprite = new GameObject("sprite").AddComponent<UISprite>();
		Assert.Equal("hamster_2_1", BuyDiamondWindow.SetSpriteName(sprite, Category.Cat, 2));
		Assert.NotNull(sprite.atlas);
		Assert.Equal("heart", BuyDiamondWindow.SetSpriteName(sprite, Category.LifeUp, 0));
		Assert.Equal("diamond", BuyDiamondWindow.SetSpriteName(sprite, Category.Diamond, 1));
		Assert.Equal("bed_3", BuyDiamondWindow.SetSpriteName(sprite, Category.Bed, 3));
		Assert.Equal("bed_3", sprite.spriteName);
		Assert.Empty(Engine.Errors);
	}
}
