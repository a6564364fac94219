/*
 * Runs the game's server calls, purchases, Facebook and rewarded-video code through the test host,
 * and checks what it logs, saves and shows. Most facts load a scene with Scene, drive objects with
 * host commands, and step frames so that requests finish before Log, SaveData and the windows are
 * read. Facebook state lives in static fields (session, graph), so every fact that calls Account
 * restores it in finally through NoAccount. The server-setting fact likewise restores its
 * environment variable in finally.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using ObveZa.Android.Billing;
using ObveZa.MonoBehaviour.WWW.Json;
using UnityEngine;
using Xunit;
using static Play;
using Facebook = Prime31.Facebook;

/// <summary>The game server calls, purchases, Facebook and rewarded videos, run through the host's commands.</summary>
[Collection("engine")]
public class ServerTests
{
	/// <summary>
	/// Reads the value stored in the user database rather than SaveData's copy in memory.
	/// </summary>
	static int Saved(SaveData.DataId id) { return SaveData.instance.oRMAccess.GetDataInt((int)id).Data; }

	[Fact]
	public void SampleJsonLogsTheUserStatusOnceAndStopsAfterAFailure()
	{
		Scene("Title");
		Run("create SampleJson", "frames 3");
		int answer = Log.IndexOf("mode : Success");
		Assert.True(answer >= 0, string.Join("\n", Log));
		// The success line is followed by a positive number, then 123456789, True and True.
		Assert.True(int.Parse(Log[answer + 1]) > 0);
		Assert.Equal(new[] { "123456789", "True", "True" }, Log.Skip(answer + 2).Take(3));
		// Only one mode line other than Ready or Loading appears, so the status is logged just
		// once.
		Assert.Single(Log, l => l.StartsWith("mode : ") && l != "mode : Ready" && l != "mode : Loading");
		Assert.Null(Get<SampleJson>().operation);

		string server = Environment.GetEnvironmentVariable(JsonManager.ServerSetting);
		try
		{
			Environment.SetEnvironmentVariable(JsonManager.ServerSetting, "http://127.0.0.1:1");
			Log.Clear();
			Run("create SampleJson", "frames 3");
		}
		finally
		{
			Environment.SetEnvironmentVariable(JsonManager.ServerSetting, server);
		}
		// The game's failure message is logged.
		Assert.Contains("通信が失敗", Log);
		Assert.Equal("mode : Failure", Log.Last(l => l.StartsWith("mode : ")));
		// Exactly one Failure line appears, so the game stops after the failure rather than trying
		// again.
		Assert.Single(Log, "mode : Failure");
		Assert.Null(Get<SampleJson>().operation);
		Assert.Empty(Engine.Errors);
	}

	[Fact]
	public void GetCatDataSendsOneRequestAtATimeAndCallsBackOnSuccess()
	{
		Scene("Title");
		var called = new List<int>();
		Assert.True(SaveData.instance.SendGetCatData(2, 1, 100, ORMAccess.CategoryType.Cat, (no, id, scale) => called.Add(no)));
		// While the first request is in flight a second one is refused with false, and its
		// callback never runs.
		Assert.False(SaveData.instance.SendGetCatData(3, 1, 100, ORMAccess.CategoryType.Cat, (no, id, scale) => called.Add(no)));
		Run("frames 2");
		Assert.Equal(new[] { 2 }, called);
		Assert.True(SaveData.instance.SendGetCatData(3, 1, 100, ORMAccess.CategoryType.Cat, (no, id, scale) => called.Add(no)));
		Run("frames 2");
		Assert.Equal(new[] { 2, 3 }, called);
		Assert.Contains(Log, l => l.StartsWith("POST ") && l.EndsWith("/jewels7web/rest/user/getCatData"));
		Assert.Empty(Engine.Errors);
	}

	public class Purchase
	{
		/// <summary>
		/// The field names match the keys of the purchase JSON, so GetJson can fill them.
		/// </summary>
		public string pruduct_id;
		public string order_number;
		public string item_category;
		public string item_after;
	}

	[Fact]
	public void APurchaseOpensTheWindowFailsUnpaidAndGrantsWhenPaid()
	{
		Scene("Shop");
		// A separate window: the button's special list opens it after a paid purchase, and the buy
		// window's close list closes it.
		var other = Host.Compose<MessageWindow>(null, "ThanksWindow");
		Run("set Global.country JP", "create BuyButton", "set BuyButton.itemId diamond2",
			"set BuyButton.titleJp ジュエル6個", "set BuyButton.titleEn 6 Jewels", "set BuyButton.textJp ジュエルを6個購入します",
			"set BuyButton.textEn Buy 6 jewels", "set BuyButton.itemSpriteName diamond_02", "set BuyButton.buySuccessMethodName BuySuccessDiamond2");
		var button = Get<BuyButton>();
		var buy = button.buyWindow;
		buy.buyCloseMethodList.Add(new CallMethod(other.gameObject, "Close", ""));
		button.buySpecialMethodList.Add(new CallMethod(other.gameObject, "Open", ""));

		Run("click BuyButton");
		Assert.True(buy.window.openFlag);
		Assert.Equal("ジュエル6個", buy.title.text);
		Assert.Equal("ジュエルを6個購入します", buy.text.text);
		Assert.Equal("購入しますか？", buy.text2.text);
		Assert.Equal("diamond_02", buy.itemSprite.spriteName);

		// Unpaid: the click logs BuyFailure and closes the buy window without opening the other
		// window, granting no diamonds and leaving no operation.
		Run("click buyWindow");
		Assert.Contains("BuyFailure", Log);
		Assert.False(buy.window.openFlag);
		Assert.False(other.openFlag);
		Assert.Equal(0, SaveData.instance.data.diamondPoint);
		Assert.Null(buy.purchaseOperation);

		// With the country set to US, the window shows the English texts.
		Run("set Global.country US", "click BuyButton");
		Assert.Equal("6 Jewels", buy.title.text);
		Assert.Equal("Buy 6 jewels", buy.text.text);
		BillingManager.SetPaid("diamond2");
		Run("click buyWindow", "frames 1");
		// diamond2 grants 6, both in memory and in the saved row.
		Assert.Equal(6, SaveData.instance.data.diamondPoint);
		Assert.Equal(6, Saved(SaveData.DataId.DiamondPoint));
		Assert.False(buy.window.openFlag);
		Assert.True(other.openFlag);
		Assert.Equal(JsonOperation.Mode.Success, buy.purchaseOperation.mode);
		var sent = buy.purchaseOperation.GetJson<Purchase>();
		// The JSON sent holds the product, order number GPA.test-1, category 22, and the diamond
		// total after purchase, 6.
		Assert.Equal("diamond2", sent.pruduct_id);
		Assert.Equal("GPA.test-1", sent.order_number);
		Assert.Equal("22", sent.item_category);
		Assert.Equal("6", sent.item_after);
		Assert.Empty(Engine.Errors);
	}

	/// <summary>
	/// Keys of Facebook.graph are the requests the game makes, and the values are the JSON answers
	/// they get.
	/// </summary>
	const string Me = "me/?fields=picture,name,score,friends";

	/// <summary>A Facebook account with three friends: Ann plays the game, Bob was asked before, Cy neither.</summary>
	static void Account()
	{
		Facebook.session = "token";
		Facebook.graph[Me] = "{'id':'me','name':'Me','picture':{'data':{'url':'http://127.0.0.1:1/me.png'}},"
			+ "'friends':{'data':[{'id':'ann','name':'Ann'},{'id':'bob','name':'Bob'},{'id':'cy','name':'Cy'}]}}";
		// Only Ann's answer carries a score for FacebookWindow.appId, which marks her as a player.
		// Bob's earlier request is the AppRequestFriend_bob flag.
		foreach (string id in new[] { "ann", "bob", "cy" })
			Facebook.graph[id + "/?fields=picture,name,scores"] = "{'id':'" + id + "','name':'" + id + "','picture':{'data':{'url':'http://127.0.0.1:1/" + id + ".png'}}"
				+ (id == "ann" ? ",'scores':{'data':[{'score':5,'application':{'id':'" + FacebookWindow.appId + "'}}]}" : "") + "}";
		PlayerPrefs.SetInt("AppRequestFriend_bob", 1);
	}

	static void NoAccount()
	{
		Facebook.session = null;
		Facebook.instance.accessToken = null;
		Facebook.graph.Clear();
	}

	[Fact]
	public void WithoutASessionALoginFailsClosesTheWindowsAndLeavesNothingForTheNextLogin()
	{
		Scene("Title");
		try
		{
			Run("set Global.country US", "create FacebookWindow", "send FacebookWindow OpenFriendWindow");
			var facebook = Get<FacebookWindow>();
			// Without a session the login fails with this reason logged, and both windows end up
			// closed.
			Assert.Contains("AAAAAAALoginFailure_no Facebook account on this device", Log);
			Assert.False(facebook.friendWindow.openFlag);
			Assert.False(MainManager.instance.messageWindow.openFlag);
			Run("send FacebookWindow PostFacebook");
			// PostFacebook fails the same way, a second logged failure, and grants nothing.
			Assert.Equal(2, Log.Count(l => l.StartsWith("AAAAAAALoginFailure_")));
			Assert.Equal(0, SaveData.instance.data.diamondPoint);

			// The account appears: one post, once, and no "once a day" left over from the failed tries.
			Account();
			Log.Clear();
			Run("send FacebookWindow PostFacebook", "frames 5");
			// One login and one publish dialog, with one diamond granted.
			Assert.Single(Log, l => l.StartsWith("Facebook: login"));
			Assert.Single(Log, l => l.StartsWith("Facebook: dialog stream.publish"));
			Assert.Equal(1, SaveData.instance.data.diamondPoint);
			Assert.False(MainManager.instance.messageWindow.openFlag);
		}
		finally
		{
			NoAccount();
		}
		Assert.Empty(Engine.Errors);
	}

	[Fact]
	public void WithASessionFriendRowsAppRequestsAndAPostOnceADay()
	{
		Scene("Title");
		try
		{
			Run("set Global.country US", "create FacebookWindow");
			var facebook = Get<FacebookWindow>();
			// The template row's mark is switched off first, so rows copied from it show a mark
			// only where the game sets one.
			facebook.friendIndexOriginal.checkMark.gameObject.SetActive(false);
			Account();
			Run("send FacebookWindow OpenFriendWindow", "frames 5");
			Assert.True(facebook.friendWindow.openFlag);
			Assert.False(MainManager.instance.messageWindow.openFlag);
			var rows = facebook.friendIndexList;
			Assert.Equal(new[] { "ann", "bob", "cy" }, rows.Select(r => r.userId));
			// Rows are spaced 120 apart downward from 0.
			Assert.Equal(new[] { 0f, -120f, -240f }, rows.Select(r => r.transform.localPosition.y));
			// Ann plays and Bob was asked before, so both are marked; Cy is not.
			Assert.Equal(new[] { true, true, false }, rows.Select(r => r.checkMark.gameObject.activeSelf));
			Assert.False(facebook.friendIndexOriginal.gameObject.activeSelf);

			rows[2].button.gameObject.SendMessage("OnClick");
			Run("frames 1");
			// After asking Cy, the row shows the mark, hides the button text and clears the
			// button's targets, and the flag is saved.
			Assert.True(rows[2].checkMark.gameObject.activeSelf);
			Assert.False(rows[2].buttonText.gameObject.activeSelf);
			Assert.Empty(rows[2].button.sendObjects);
			Assert.Equal(1, PlayerPrefs.GetInt("AppRequestFriend_cy", 0));
			// The dialog goes out with the user's token and without the app secret.
			string dialog = Log.Last(l => l.StartsWith("Facebook: dialog stream.publish"));
			Assert.Contains(" access_token=token ", dialog);
			Assert.DoesNotContain("client_secret", dialog);
			Assert.Contains(Log, l => l.StartsWith("POST ") && l.EndsWith("/jewels7web/rest/history/insertUserAction"));
			// The request to Cy is what granted the first diamond.
			Assert.Equal(1, SaveData.instance.data.diamondPoint);

			Run("send FacebookWindow PostFacebook");
			// The first post of the day saves a second diamond.
			Assert.Equal(2, Saved(SaveData.DataId.DiamondPoint));
			Run("send FacebookWindow PostFacebook");
			// A second post the same day adds nothing and shows the once-a-day message.
			Assert.Equal(2, SaveData.instance.data.diamondPoint);
			Assert.True(MainManager.instance.messageWindow.openFlag);
			Assert.Equal("Bonus in the post is up to once a day", MainManager.instance.messageWindow.text);
		}
		finally
		{
			NoAccount();
		}
		Assert.Empty(Engine.Errors);
	}

	[Fact]
	public void ALoginAgainRenewsTheFriendRowsAndAGraphWithoutFriendsEndsTheLoading()
	{
		Scene("Title");
		try
		{
			Run("set Global.country US", "create FacebookWindow");
			var facebook = Get<FacebookWindow>();
			Account();
			Run("send FacebookWindow OpenFriendWindow", "frames 5");
			// The plugin reports the permissions again (a session refresh): the same rows, with live icons.
			Run("send FacebookWindow Login_PublishPermissionsSuccess", "frames 5");
			Assert.Equal(3, facebook.friendIndexList.Count);
			// Each of the three rows has an icon with a material.
			Assert.All(facebook.friendIndexList, r => Assert.True(r.icon.material));
			// A logout and a new login make the rows again.
			Run("send FacebookWindow Logout", "send FacebookWindow OpenFriendWindow", "frames 5");
			Assert.Equal(new[] { "ann", "bob", "cy" }, facebook.friendIndexList.Select(r => r.userId));

			// A graph without friends: an empty window, and the loading message closes.
			Run("send FacebookWindow Logout");
			// This answer has no friends key.
			Facebook.graph[Me] = "{'id':'me','name':'Me','picture':{'data':{'url':'http://127.0.0.1:1/me.png'}}}";
			Run("send FacebookWindow OpenFriendWindow", "frames 5");
			Assert.True(facebook.friendWindow.openFlag);
			Assert.False(MainManager.instance.messageWindow.openFlag);
			Assert.Empty(facebook.friendIndexList);
		}
		finally
		{
			NoAccount();
		}
		Assert.Empty(Engine.Errors);
	}

	[Fact]
	public void VideosFillTheHeartGaugeAndAFullGaugeGivesALife()
	{
		Play.Start();
		Run("create UnityAdsButton");
		// In the cage scene, clicking the video button throws ArgumentException and the load
		// window stays hidden.
		Assert.Throws<ArgumentException>(() => Run("click UnityAdsButton"));
		Assert.False(Host.Find("loadWindow").activeSelf);

		Scene("Title");
		Run("create UnityAdsButton");
		var heart = Host.Find("heartSprite").GetComponent<UISprite>();
		Assert.True(Host.Find("UnityAdsButton").activeSelf);
		Run("click UnityAdsButton");
		// The click shows the load window; one frame later the heart count is 1 and the window is
		// hidden.
		Assert.True(Host.Find("loadWindow").activeSelf);
		Run("frames 1");
		Assert.Equal(1, SaveData.instance.data.unityAdsHeartNum);
		Assert.False(Host.Find("loadWindow").activeSelf);
		Assert.Contains(Log, l => l.StartsWith("POST ") && l.EndsWith("/Jewels7_2Web/rest//history/insertUserAction"));
		Run("frames 1");
		// The gauge fills gradually: a little after one frame, and 0.2 (one heart of five) after
		// 30 more.
		Assert.InRange(heart.fillAmount, 0.001f, 0.1f);
		Run("frames 30");
		Assert.Equal(0.2f, heart.fillAmount, 3);

		int lives = SaveData.instance.data.chancePoint;
		// Four more clicks bring the count to 5.
		Run("click UnityAdsButton", "click UnityAdsButton", "click UnityAdsButton", "click UnityAdsButton", "frames 1");
		Assert.Equal(5, SaveData.instance.data.unityAdsHeartNum);
		Run("frames 100");
		// A full gauge grants one saved life, resets the saved heart count to 0, shows the heart
		// in the get-item window and hides the button.
		Assert.Equal(lives + 1, Saved(SaveData.DataId.ChancePoint));
		Assert.Equal(0, Saved(SaveData.DataId.UnityAdsHeartNum));
		Assert.True(Host.Find("getItemWindow").activeSelf);
		Assert.Equal("heart", Host.Find("getItemSprite").GetComponent<UISprite>().spriteName);
		Assert.False(Host.Find("UnityAdsButton").activeSelf);
		Assert.Empty(Engine.Errors);
	}

	[Fact]
	public void ChartboostPaysOnceWhicheverComesLastAndAppLovinPaysOnApproval()
	{
		Scene("Title");
		Run("create UnityAdsButton");
		// Chartboost's reward before its close: the close pays.
		UnityAdsButton.VideoPlaying = true;
		ChartboostCustom.RewardAction();
		Assert.Equal(0, SaveData.instance.data.unityAdsHeartNum);
		ChartboostCustom.CloseAction();
		// The close pays 1, since the reward already came while the video was marked as playing.
		Assert.Equal(1, SaveData.instance.data.unityAdsHeartNum);
		// The reward after the close: the reward pays, and nothing more.
		UnityAdsButton.VideoPlaying = true;
		ChartboostCustom.CloseAction();
		Assert.Equal(1, SaveData.instance.data.unityAdsHeartNum);
		ChartboostCustom.RewardAction();
		// This close comes after the reward, which already paid, and it adds nothing, so the total
		// is 2.
		ChartboostCustom.CloseAction();
		Assert.Equal(2, SaveData.instance.data.unityAdsHeartNum);

		Run("send UnityAds onAppLovinEventReceived HIDDENREWARDED");
		// HIDDENREWARDED pays nothing; REWARDAPPROVEDINFO pays 1.
		Assert.Equal(2, SaveData.instance.data.unityAdsHeartNum);
		Run("send UnityAds onAppLovinEventReceived REWARDAPPROVEDINFO");
		Assert.Equal(3, SaveData.instance.data.unityAdsHeartNum);
		Assert.Empty(Engine.Errors);
	}

	[Fact]
	public void CageStrokesAndMealsReachTheAchievementsAndTheButtonIsHiddenWithoutLogin()
	{
		var cage = InCage();
		// Without a login the achievement button is hidden.
		Assert.False(cage.achieveButton.activeSelf);

		var cat = cage.catList.First(c => c.gameObject.activeSelf);
		cat.ChangeMotion(CatManager.MotionType.None);
		Run("hold Cat1 0");
		// The stroke achievements are checked once, logged as not logged in.
		Assert.Single(Log, "GooglePlayGames: check stroke achievements (not logged in)");

		Run("click furnitureShopButton", "click TabBowl", "click UseButton1", "click ShopCloseButton", "hold Bowl 0");
		// This idles the hamster at the bowl until it eats, up to 100 frames, as UntilAt in
		// CageTests does.
		for (int i = 0; i < 100 && cat.motionType != CatManager.MotionType.Eat; i++)
		{
			cat.ChangeMotion(CatManager.MotionType.None);
			cat.transform.localPosition = cage.bowl.transform.localPosition;
			cat.motionTimer = cat.motionTime;
			Host.Frame();
		}
		// The first meal checks the eat achievements once.
		Assert.Single(Log, "GooglePlayGames: check eat achievements (not logged in)");
		Assert.Empty(Engine.Errors);
	}
}
