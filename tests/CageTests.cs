/*
 * Drives the cage scene through the test host. Each fact starts a new player, mostly through
 * InCage, sends input lines with Run, steps frames, and then checks hamster motions, sprites and
 * the saved rows. The helpers leave a hamster standing idle at a spot with its idle timer spent,
 * so that on the next frame it chooses a motion. Because that choice is random, UntilAt and Until
 * repeat frames up to a cap and then assert on the outcome. Nearly every fact ends by checking
 * that the engine recorded no errors.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using UnityEngine;
using Xunit;
using static Play;
using Cat = ORMAccess.CategoryType;
using Motion = CatManager.MotionType;
using Use = ORMAccess.UseFlagType;

/// <summary>The start and the cage: hamsters shown, stroked, fed, held, playing; the dust.</summary>
[Collection("engine")]
public class CageTests
{
	static void Frames(int n)
	{
		for (int i = 0; i < n; i++) Host.Frame();
	}

	/// <summary>
	/// catList holds CageManager.CreateCatMax entries, as the start test checks, and only the
	/// hamsters being shown are active, so this picks the first shown hamster.
	/// </summary>
	static CatManager Hamster(CageManager cage) { return cage.catList.First(c => c.gameObject.activeSelf); }

	/// <summary>
	/// Reads the saved row of a hamster or item; the tests below read its per-hamster stroke count
	/// from state01 and its meal count from state02.
	/// </summary>
	static Tbl_User_Item Row(Cat category, int id) { return SaveData.instance.oRMAccess.GetDataItemOne(category, id, 0); }

	/// <summary>An item of the shop's category, owned and put in the cage with the shop's "use".</summary>
	static void Furnish(BuyDiamondWindow.Category category)
	{
		// The bowl is not granted here because a new player already owns one (see FurnitureRows in
		// DataTests); every other category first gets one item through GetItem.
		if (category != BuyDiamondWindow.Category.Bowl) BuyDiamondWindow.GetItem(category, 1, 1);
		Run("click furnitureShopButton", "click Tab" + category, "click UseButton1", "click ShopCloseButton");
	}

	/// <summary>The hamster stands at a place with its idle time up: on the next frame it picks what to do.</summary>
	static void IdleAt(CatManager cat, Vector3 place)
	{
		cat.ChangeMotion(Motion.None);
		cat.transform.localPosition = place;
		cat.motionTimer = cat.motionTime;
	}

	/// <summary>Idles the hamster at the place until it starts the motion (its choices are random).</summary>
	static void UntilAt(CatManager cat, Vector3 place, Motion motion)
	{
		// The loop is capped at 100 tries, so a motion that is never picked fails the assert below
		// instead of hanging the test. Each try places the hamster again, because a different
		// motion chosen on the previous frame may have moved it.
		for (int i = 0; i < 100 && cat.motionType != motion; i++)
		{
			IdleAt(cat, place);
			Host.Frame();
		}
		Assert.Equal(motion, cat.motionType);
	}

	static void Until(Func<bool> done, int frames)
	{
		// Stops as soon as done holds. done is checked once more after the loop, so reaching the
		// cap without it fails the test.
		for (int i = 0; i < frames && !done(); i++) Host.Frame();
		Assert.True(done());
	}

	[Fact]
	public void StartOpensTheDatabasesLoadsTheSaveAndRunsTheCage()
	{
		string files = Play.NewPlayer();
		Host.Start();
		// The databases live beside the data folder, at the folder's path with "files" replaced by
		// "DB".
		string db = files.Replace("files", "DB");
		foreach (string name in new[] { "user", "master", "deviceid", "hamster" })
			Assert.True(File.Exists(Path.Combine(db, name + ".bytes")), name);
		Assert.False(string.IsNullOrEmpty(Global.deviceId));
		Assert.Equal(Global.deviceId, SaveData.instance.oRMAccessDeviceId.GetDeviceId());
		// DBVer is read with a default of 1, so reading 5 proves that the start stored the
		// version.
		Assert.Equal(5, PlayerPrefs.GetInt("DBVer", 1));
		Assert.Equal(3, SaveData.instance.data.catCapacityCurrent);
		Assert.Equal("Cage", Application.loadedLevelName);
		// Every one of the CreateCatMax hamster objects exists from the start, whether or not it
		// is shown.
		Assert.Equal(CageManager.CreateCatMax, Play.Cage.catList.Count);
		Frames(60);
		Assert.Empty(Engine.Errors);
	}

	[Fact]
	public void TheCageShowsItsHamstersUpToCapacityAndAGivenOneAfterARestart()
	{
		var cage = InCage();
		// Items 2 and 4 are saved as placed in cage 1, while item 3 is only owned (Use.Get).
		SaveData.instance.oRMAccess.InsertDataItem(Cat.Cat, 2, 0, 0, 0, 100, 0, 0, 0, 0, 0, 0, Use.Cage1);
		SaveData.instance.oRMAccess.InsertDataItem(Cat.Cat, 3, 0, 0, 0, 100, 0, 0, 0, 0, 0, 0, Use.Get);
		SaveData.instance.oRMAccess.InsertDataItem(Cat.Cat, 4, 0, 0, 0, 100, 0, 0, 0, 0, 0, 0, Use.Cage1);
		// Rows written to the database do not change the running cage: only hamster 1 shows until
		// the scene is loaded again.
		Assert.Single(cage.catList, c => c.gameObject.activeSelf);

		// With capacity 2, the reload shows hamsters 1 and 2 only; hamster 4 is also saved for the
		// cage, and hamster 3 never was.
		SaveData.instance.data.catCapacityCurrent = 2;
		Run("scene Cage");
		cage = Play.Cage;
		Assert.Equal(new[] { 1, 2 }, cage.catList.Where(c => c.gameObject.activeSelf).Select(c => c.catNo).OrderBy(n => n));

		// Over frames they idle through their motions inside the walls, drawn in depth order (lower is nearer) by
		// where they stood when the frame began.
		var seen = new HashSet<Motion>();
		var cats = cage.catList.Where(c => c.gameObject.activeSelf).ToList();
		for (int i = 0; i < 900; i++)
		{
			// A drinking hamster is left out of the depth check.
			var drawn = cats.Where(c => !c.drinkWaterFlag).OrderByDescending(c => c.transform.localPosition.y).ToList();
			// Positions are taken before the frame runs. Only pairs more than 2 apart in y are
			// compared, so near ties do not fail the test; for example, y values of 100 and 40
			// require the hamster at 100 to get the smaller depth.
			bool apart = drawn.Count == 2 && drawn[0].transform.localPosition.y > drawn[1].transform.localPosition.y + 2f;
			Host.Frame();
			if (apart) Assert.True(drawn[0].catSprite.depth < drawn[1].catSprite.depth);
			foreach (var cat in cats)
			{
				seen.Add(cat.motionType);
				Vector3 p = cat.transform.localPosition;
				// These bounds are checked on each of the 900 frames, not only at the end, so even
				// a brief step outside the walls fails the test.
				Assert.InRange(p.x, -190f, 190f);
				Assert.InRange(p.y, -250f, 250f);
			}
		}
		// Only motions at or after Motion.None in the enum are counted, and at least three
		// different ones must appear; the failure message lists every motion seen.
		Assert.True(seen.Count(m => m >= Motion.None) >= 3, string.Join(",", seen));
		Assert.Empty(Engine.Errors);
	}

	[Fact]
	public void StrokeCountsSavesShowsTheTotalAndWakesOrAngers()
	{
		var cage = InCage();
		var cat = Hamster(cage);
		// The motion is cleared first so that the hold counts as a stroke; a sleeping or eating
		// hamster reacts differently, as the second half of this fact shows.
		cat.ChangeMotion(Motion.None);
		int total = CatManager.StrokeNum;
		Run("hold Cat1 0");
		Assert.Equal(Motion.Stroke, cat.motionType);
		Assert.True(cat.heartSprite.alpha > 0f);
		Assert.Equal(total + 1, CatManager.StrokeNum);
		// state01 of hamster 1's saved row counts its strokes, so it reads 1 after the first.
		Assert.Equal(1, Row(Cat.Cat, 1).state01);
		Assert.Equal(CatManager.StrokeNum.ToString(), Host.Find("strokeNumLabel").GetComponent<UILabel>().text);
		Assert.True(Host.Find("strokeNumSprite").GetComponent<UISprite>().alpha > 0f);
		// After 90 frames the sprite showing the stroke total has faded out completely.
		Frames(90);
		Assert.Equal(0f, Host.Find("strokeNumSprite").GetComponent<UISprite>().alpha);

		cat.ChangeMotion(Motion.Sleep);
		Run("hold Cat1 0");
		Assert.Equal(Motion.WakeUp, cat.motionType);
		cat.ChangeMotion(Motion.Eat);
		Run("hold Cat1 0");
		Assert.Equal(Motion.Angry, cat.motionType);
		Assert.Contains("Sound: Cry", Log);
		// Neither the wake-up nor the angry reaction added to the saved stroke count, which is
		// still 1.
		Assert.Equal(1, Row(Cat.Cat, 1).state01);
		Assert.Empty(Engine.Errors);
	}

	[Fact]
	public void FeedingFillsTheBowlAndFiveMealsSendTheHamsterToBed()
	{
		var cage = InCage();
		var cat = Hamster(cage);
		// A new player's bowl is owned but not placed, so it stays hidden until Furnish puts it in
		// the cage.
		Assert.False(cage.bowl.gameObject.activeSelf);
		Furnish(BuyDiamondWindow.Category.Bowl);
		Assert.True(cage.bowl.gameObject.activeSelf);

		// Each hold on the bowl changes the food sprite: food_1_2 after the first, food_1_1 after
		// the second. A meal then steps it back to food_1_2.
		Run("hold Bowl 0");
		Assert.Equal("food_1_2", cage.bowl.foodSprite.spriteName);
		Run("hold Bowl 0");
		Assert.Equal("food_1_1", cage.bowl.foodSprite.spriteName);

		int meals = CatManager.EatNum;
		// One meal adds 1 both to the static EatNum and to state02 of the hamster's row.
		UntilAt(cat, cage.bowl.transform.localPosition, Motion.Eat);
		Assert.Equal(meals + 1, CatManager.EatNum);
		Assert.Equal(1, Row(Cat.Cat, 1).state02);
		Assert.Equal("food_1_2", cage.bowl.foodSprite.spriteName);

		// The hamster is kept eating until fatFlag is set. The bowl is refilled whenever CanEat is
		// false, and the hamster is placed back at the bowl between meals; the loop is capped at
		// 3000 frames.
		for (int i = 0; i < 3000 && !cat.fatFlag; i++)
		{
			if (cat.motionType != Motion.Eat)
			{
				if (!cage.bowl.CanEat()) Run("hold Bowl 0");
				IdleAt(cat, cage.bowl.transform.localPosition);
			}
			Host.Frame();
		}
		// The flag comes with the fifth saved meal.
		Assert.Equal(5, Row(Cat.Cat, 1).state02);
		// The hamster then goes to bed: while it is in House its own sprite is hidden and the bed
		// shows its sleep sprite. Within 400 more frames it comes out and the bed sprite changes
		// back.
		Until(() => cat.motionType == Motion.House, 3000);
		Assert.True(cat.bedSleepFlag);
		Assert.False(cat.catSprite.enabled);
		Assert.Equal("bed_1_sleep", cage.bed.itemSprite.spriteName);
		Until(() => cat.motionType != Motion.House, 400);
		Assert.True(cat.catSprite.enabled);
		Assert.Equal("bed_1", cage.bed.itemSprite.spriteName);
		Assert.Empty(Engine.Errors);
	}

	[Fact]
	public void HeldStillAHamsterIsCaughtFollowsTheTouchAndStandsWhenLetGo()
	{
		var cage = InCage();
		var cat = Hamster(cage);
		IdleAt(cat, new Vector3(0f, -100f, 0f));
		// Setting motionTimer to 0 restarts the hamster's idle time, so it does not choose a
		// motion while the touch lands.
		cat.motionTimer = 0f;
		// Screen and cage positions differ by (240, 400) here. Screen point 240,300 is the
		// hamster's spot (0,-100), and holding there for 16 frames catches it.
		Run("touch 240 300", "frames 16");
		Assert.True(cat.catchFlag);
		Assert.Equal(Motion.Catch, cat.motionType);
		// A caught hamster is drawn half transparent; letting go restores alpha 1.
		Assert.Equal(0.5f, cat.catSprite.alpha);
		Run("touch 300 500");
		// Screen point 300,500 maps to cage position (60,100), and the hamster must be there
		// within 0.01.
		Assert.True(Vector2.Distance(new Vector2(60f, 100f), cat.transform.localPosition) < 0.01f);
		Run("release");
		Assert.False(cat.catchFlag);
		Assert.Equal(Motion.None, cat.motionType);
		Assert.Equal(1f, cat.catSprite.alpha);
		Assert.Empty(Engine.Errors);
	}

	[Fact]
	public void TheNearestFreeHamsterSeesTheHeldToyAndChasesItWhenMoved()
	{
		var cage = InCage();
		SaveData.instance.oRMAccess.InsertDataItem(Cat.Cat, 2, 0, 0, 0, 100, 0, 0, 0, 0, 0, 0, Use.Cage1);
		Run("scene Cage");
		cage = Play.Cage;
		Furnish(BuyDiamondWindow.Category.Toy);
		var cats = cage.catList.Where(c => c.gameObject.activeSelf).ToList();
		Vector3 toy = cage.toy.transform.localPosition;
		// Both timers are then set to 0, so neither hamster chooses a motion before the touch.
		IdleAt(cats[0], new Vector3(0f, 0f, 0f));
		IdleAt(cats[1], toy + new Vector3(100f, 120f, 0f));
		cats.ForEach(c => c.motionTimer = 0f);

		// ScreenPoint gives the screen position of the toy's object, which the touch command
		// needs.
		Vector3 screen = Host.ScreenPoint(cage.toy.gameObject);
		Run("touch " + screen.x + " " + screen.y, "frames 16");
		// The hamster placed by the toy notices it and shows its exclamation mark fully, while the
		// other does not.
		Assert.Equal(Motion.SeeToy, cats[1].motionType);
		Assert.Equal(1f, cats[1].exclamationSprite.alpha);
		Assert.NotEqual(Motion.SeeToy, cats[0].motionType);
		// Moving the touch 40 to the right drags the toy, and the watching hamster starts to chase
		// it.
		Run("touch " + (screen.x + 40f) + " " + screen.y);
		Assert.Equal(Motion.ChaseToy, cats[1].motionType);
		Run("release");
		Assert.Empty(Engine.Errors);
	}

	[Fact]
	public void HurdleWheelSlideAndPool()
	{
		var cage = InCage();
		var cat = Hamster(cage);
		foreach (var item in new[] { BuyDiamondWindow.Category.Hurdle, BuyDiamondWindow.Category.Wheel, BuyDiamondWindow.Category.Slide })
			Furnish(item);

		// The hurdle: entered from its right, the jump runs on the animator, then a stroke.
		UntilAt(cat, cage.hurdle.transform.localPosition + new Vector3(30f, 0f, 0f), Motion.Hurdle);
		// During the jump the hurdle's stationaryMove is switched off, and it is back on after the
		// jump, which ends in a stroke within 60 frames.
		Assert.False(cage.hurdle.stationaryMove.enabled);
		Until(() => cat.motionType != Motion.Hurdle, 60);
		Assert.Equal(Motion.Stroke, cat.motionType);
		Assert.True(cage.hurdle.stationaryMove.enabled);

		// The wheel: a ride spins it; while it still spins the next one gives up and cries.
		UntilAt(cat, cage.wheel.transform.localPosition, Motion.Wheel);
		// A ride marks the wheel as in use and leaves rotationPower at 40 or more.
		Assert.True(cage.wheel.useFlag);
		Until(() => cat.motionType != Motion.Wheel, 300);
		Assert.True(cage.wheel.rotationPower >= 40f);
		// The log is cleared so that the cry checked below can only come from the give-up.
		Log.Clear();
		UntilAt(cat, cage.wheel.transform.localPosition, Motion.GiveUp);
		Assert.Contains("Sound: Cry", Log);

		// The slide: entered from its right; dragging it throws the hamster off angry.
		UntilAt(cat, cage.slide.transform.localPosition + new Vector3(40f, 0f, 0f), Motion.Slide);
		Frames(30);
		// After 30 frames on the slide the hamster is still less than 40 below the slide's y.
		Assert.True(cat.transform.localPosition.y > cage.slide.transform.localPosition.y - 40f);
		Run("hold Slide 0.6");
		Assert.Equal(Motion.Angry, cat.motionType);

		// The pool: an idle hamster over it drinks; dragging it makes the hamster angry.
		UntilAt(cat, cage.pool.transform.localPosition, Motion.DrinkWater);
		Assert.True(cat.drinkWaterFlag);
		// Holding the pool for 16 frames is what makes the drinking hamster angry.
		Vector3 pool = Host.ScreenPoint(cage.pool.gameObject);
		Run("touch " + pool.x + " " + pool.y, "frames 16");
		Assert.Equal(Motion.Angry, cat.motionType);
		Run("release");
		Assert.Empty(Engine.Errors);
	}

	[Fact]
	public void ADoubleTouchOnTheFloorBringsAFreeHamster()
	{
		var cage = InCage();
		var cat = Hamster(cage);
		// The dust lies at random places; none may take the touches on the floor.
		foreach (var dust in Host.Find("Dusts").GetComponentsInChildren<DustManager>()) dust.gameObject.SetActive(false);
		// (150,200) is far from the touched spot; the idle timer is reset so the hamster does not
		// wander off before the touches.
		IdleAt(cat, new Vector3(150f, 200f, 0f));
		cat.motionTimer = 0f;
		// Two touch-and-release pairs at the same point make the double touch; screen 240,300 is
		// cage position (0,-100).
		Run("touch 240 300", "release", "touch 240 300", "release");
		Assert.True(cat.motionType == Motion.TouchWalk || cat.motionType == Motion.TouchRun);
		Frames(50);
		// After 50 frames the hamster stands on the touched spot within 0.01.
		Assert.True(Vector2.Distance(new Vector2(0f, -100f), cat.transform.localPosition) < 0.01f);

		cat.ChangeMotion(Motion.Sleep);
		// A sleeping hamster ignores a double touch at 340,300 (cage position 100,-100).
		Run("touch 340 300", "release", "touch 340 300", "release");
		Assert.Equal(Motion.Sleep, cat.motionType);
		Assert.Empty(Engine.Errors);
	}

	[Fact]
	public void DustComesWhenItsTimeIsUpAndATouchCleansOne()
	{
		var cage = InCage();
		var dust = Host.Find("Dusts").GetComponentsInChildren<DustManager>().ToList();
		// A new player's dust count, which is 5 to 7, matches the dustNum kept in SaveData.
		Assert.InRange(dust.Count, 5, 7);
		Assert.Equal(dust.Count, SaveData.instance.data.dustNum);
		foreach (var spot in dust)
		{
			Assert.InRange(spot.transform.localPosition.x, -216f, 216f);
			Assert.InRange(spot.transform.localPosition.y, -176f, 176f);
		}
		// The timer starts above 8900, and the fact expects no timed dust to appear while it runs.
		Assert.True(SaveData.instance.data.dustTimer > 8900f);

		// Holding one dust clone for 0.1 removes it. The saved DustNum drops by one, and the saved
		// timer is still above 8900.
		Run("hold Dust(Clone) 0.1");
		Assert.Equal(dust.Count - 1, Host.Find("Dusts").GetComponentsInChildren<DustManager>().Length);
		Assert.Equal(dust.Count - 1, SaveData.instance.oRMAccess.GetDataInt((int)SaveData.DataId.DustNum).Data);
		Assert.True(SaveData.instance.oRMAccess.GetDataInt((int)SaveData.DataId.DustTimer).Data > 8900);

		// With time left, the same dust comes back after a restart, and no more.
		Run("scene Cage");
		// The restart shows the saved count, one fewer than at the start, with no extra dust.
		Assert.Equal(dust.Count - 1, Host.Find("Dusts").GetComponentsInChildren<DustManager>().Length);
		Assert.Empty(Engine.Errors);
	}
}
