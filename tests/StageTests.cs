/*
 * Drives the Stage scene's tutorial, reward video, clouds, UI root, link button and name label
 * through the shared Play host. Each test loads a scene, issues text commands with Run, fetches
 * components with Get, and finally asserts that Engine.Errors stayed empty. All tests share static
 * engine state, so the named xUnit collection keeps them from running in parallel, and the
 * screen-size test restores what it changes.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using UnityEngine;
using Xunit;
using static Play;

/// <summary>The stage-side handlers and the small handlers, each run through the host's commands.</summary>
[Collection("engine")]
public class StageTests
{
	/// <summary>
	/// Clears the shared Log first, so the list it hands back holds only what these commands wrote;
	/// a later Logged call clears the same list again.
	/// </summary>
	static List<string> Logged(params string[] lines)
	{
		Log.Clear();
		Run(lines);
		return Log;
	}

	[Fact]
	public void Stage1TeachesLinesThenThePanelUntilATouch()
	{
		Scene("Stage");
		// The stage number is set before the tutorial is created, because the tutorial reads it to
		// pick its first step: stage 1 opens at the line-up step with a 0.1 s hint delay, one
		// judge callback and one clear callback.
		Run("set StageData.stageNumber 1", "create BlockManager", "send BlockManager InitBlocks opo/oop", "create Tutorial");
		var blocks = Get<BlockManager>();
		var tutorial = Get<Tutorial>();
		Assert.True(tutorial.messageWindow.openFlag);
		Assert.Equal("Line up 3 marks.", tutorial.messageWindow.text);
		Assert.Equal(0.1f, blocks.hintTime);
		Assert.Single(blocks.judgeTimingCallMethodList);
		Assert.Single(tutorial.stageModeManager.clearCallMethodList);

		// After hintTime the hint marks two neighbouring blocks, raised over the board while the message is up.
		Run("frames 4");
		Assert.True(blocks.hintMark.gameObject.activeSelf);
		// Depth 20 is the raised layer; the board's blocks otherwise sit at 0.
		Assert.Equal(new[] { 20, 20, 20 }, new[] { blocks.hintBlockA.sprite.depth, blocks.hintBlockB.sprite.depth, blocks.hintMark.depth });

		// A judged move takes the hint away and lowers the board, and nothing raises it again on the next frame.
		Run("send BlockManager JudgeTiming", "frames 1");
		Assert.Null(blocks.hintBlockA);
		Assert.False(blocks.hintMark.gameObject.activeSelf);
		Assert.All(blocks.blocks.Cast<BlockManager.Block>(), b => Assert.Equal(0, b.sprite.depth));

		// A finished combo takes a new hint away too, and the judge after it lowers the board. One combo is not
		// enough; the second moves on to the panel step.
		Run("frames 4", "send BlockManager ComboFinish");
		Assert.Null(blocks.hintBlockA);
		Assert.False(blocks.hintMark.gameObject.activeSelf);
		Run("send BlockManager JudgeTiming");
		Assert.Equal("Line up 3 marks.", tutorial.messageWindow.text);
		// The second ComboFinish plus a frame switches to the panel step: the hint delay returns
		// to 5, block [0,1] is raised to depth 21 over its plate at 20, and [0,0] stays at 0.
		Run("send BlockManager ComboFinish", "frames 1");
		Assert.Equal("Break the background panel.", tutorial.messageWindow.text);
		Assert.Equal(5f, blocks.hintTime);
		Assert.Equal(21, blocks.blocks[0, 1].sprite.depth);
		Assert.Equal(20, blocks.blocks[0, 1].plateSprite.depth);
		Assert.Equal(0, blocks.blocks[0, 0].sprite.depth);

		// Touch and release close the message and lower the board again, with block depth 0 and
		// plate depth -1.
		Run("touch 240 400", "release");
		Assert.False(tutorial.messageWindow.openFlag);
		Assert.Equal(0, blocks.blocks[1, 2].sprite.depth);
		Assert.Equal(-1, blocks.blocks[1, 2].plateSprite.depth);
		Assert.Empty(Engine.Errors);
	}

	[Fact]
	public void Stage1MessageWaitsForTheBoardAndStopsAtTheResult()
	{
		Scene("Stage");
		Run("create BlockManager", "send BlockManager InitBlocks oo/oo", "create Tutorial");
		var blocks = Get<BlockManager>();
		var tutorial = Get<Tutorial>();

		// Judge timing hides the message; it comes back only once no combo is running.
		blocks.comboCount = 1;
		Run("send BlockManager JudgeTiming", "frames 2");
		Assert.False(tutorial.messageWindow.openFlag);
		// Once comboCount drops to 0, the very next frame reopens the window.
		blocks.comboCount = 0;
		Run("frames 1");
		Assert.True(tutorial.messageWindow.openFlag);

		// After the result, combos no longer move the tutorial on.
		tutorial.stageModeManager.resultFlag = true;
		// Two combos reach the panel step in the first test, so the unchanged text shows that the
		// result flag holds the tutorial back.
		Run("send BlockManager ComboFinish", "send BlockManager ComboFinish", "frames 2");
		Assert.Equal("Line up 3 marks.", tutorial.messageWindow.text);
		Assert.Empty(Engine.Errors);
	}

	[Fact]
	public void Stage2StartsAtThePanelStepInJapanese()
	{
		Scene("Stage");
		// Country JP selects the Japanese text. Stage 2 skips the line-up step, so no combo-finish
		// callback is registered and block [0,0] is raised to 21.
		Run("set Global.country JP", "set StageData.stageNumber 2", "create BlockManager", "send BlockManager InitBlocks pc/oo", "create Tutorial");
		var blocks = Get<BlockManager>();
		Assert.Equal("後ろのパネルを壊しましょう", Get<Tutorial>().messageWindow.text);
		Assert.Equal(21, blocks.blocks[0, 0].sprite.depth);
		Assert.Equal(0, blocks.blocks[0, 1].sprite.depth);
		Assert.Empty(blocks.comboFinishCallMethodList);
		Assert.Empty(Engine.Errors);
	}

	[Fact]
	public void Stage7BringsClearBlocksForwardUntilATouch()
	{
		Scene("Stage");
		// Stage 7 moves block [0,1] to z = -500, both in its stored blockPosZ and in its sprite's
		// local position, and leaves [0,0] at 0.
		Run("set StageData.stageNumber 7", "create BlockManager", "send BlockManager InitBlocks pc/oo", "create Tutorial", "frames 1");
		var blocks = Get<BlockManager>();
		Assert.Equal(-500f, blocks.blocks[0, 1].blockPosZ);
		Assert.Equal(-500f, blocks.blocks[0, 1].sprite.transform.localPosition.z);
		Assert.Equal(0f, blocks.blocks[0, 0].blockPosZ);

		// A touch closes the message and brings the sprite back to z = 0.
		Run("touch 240 400", "release", "frames 1");
		Assert.False(Get<Tutorial>().messageWindow.openFlag);
		Assert.Equal(0f, blocks.blocks[0, 1].sprite.transform.localPosition.z);
		Assert.Empty(Engine.Errors);
	}

	[Fact]
	public void OtherStagesAndWorldModesHaveNoTutorial()
	{
		// Each pair holds a world mode and a stage number; Normal stage 3 and Difficult stage 1
		// both keep every default, even after a touch.
		foreach (string[] setting in new[] { new[] { "Normal", "3" }, new[] { "Difficult", "1" } })
		{
			// Reloading the scene on each pass gives each setting a fresh board and tutorial.
			Scene("Stage");
			Run("set WorldManager.worldMode " + setting[0], "set StageData.stageNumber " + setting[1],
				"create BlockManager", "send BlockManager InitBlocks pc/oo", "create Tutorial", "touch 240 400", "release");
			var blocks = Get<BlockManager>();
			Assert.False(Get<Tutorial>().messageWindow.openFlag);
			Assert.Equal(5f, blocks.hintTime);
			Assert.Empty(blocks.comboFinishCallMethodList);
			Assert.Equal(0, blocks.blocks[0, 0].sprite.depth);
			Assert.Equal(0f, blocks.blocks[0, 1].blockPosZ);
			Assert.Empty(Engine.Errors);
		}
	}

	[Fact]
	public void WatchedVideoAddsATouchAndPostsTheAction()
	{
		Scene("Stage");
		// Starting from 3 touches makes the reward's +1 show as 4.
		Run("create UnityAdsButtonStage", "set stagemodemanager.restTouch 3", "send rewardWindow Open");
		var stage = Get<StageModeManager>();
		Assert.True(stage.rewardWindow.openFlag);

		// Running the click inside Logged leaves only the reward's lines in the log, including the
		// POST to the user-action path.
		List<string> log = Logged("click UnityAdsButtonStage", "frames 3");
		Assert.Equal(4, stage.restTouch);
		Assert.Contains("+1 : restTouch 4", log);
		Assert.False(stage.rewardWindow.openFlag);
		Assert.Contains(log, l => l.StartsWith("POST ") && l.EndsWith("/history/insertUserAction"));
		Assert.Empty(Engine.Errors);
	}

	[Fact]
	public void CloudsFollowTheWorldMode()
	{
		Scene("Stage");
		// The second cloud's name swaps "_1" for "_2": object_1 becomes object_2, object_1_2
		// becomes object_2_2, and object_1_3 becomes object_2_3.
		var expected = new Dictionary<string, string> { { "Normal", "object_1" }, { "Difficult", "object_1_2" }, { "Special", "object_1_3" } };
		foreach (var mode in expected)
		{
			Run("set WorldManager.worldMode " + mode.Key, "create StageSelectObjects");
			var clouds = Get<StageSelectObjects>();
			Assert.Equal(mode.Value, clouds.cloud1.spriteName);
			Assert.Equal(mode.Value.Replace("_1", "_2"), clouds.cloud2.spriteName);
			// Destroying the instance and stepping a frame leaves only one StageSelectObjects when
			// the next mode's instance is created.
			UnityEngine.Object.Destroy(clouds.gameObject);
			Run("frames 1");
		}
		Assert.Empty(Engine.Errors);
	}

	[Fact]
	public void UIRootHeightFollowsTheScreensAspect()
	{
		Scene("Stage");
		// Screen size is static and shared across tests, so it is saved here and restored in
		// finally even when an assertion fails.
		int width = Screen.width, height = Screen.height;
		try
		{
			// At height 960 the scalable root copies the screen height into manualHeight and turns
			// automatic scaling off.
			Run("set UnityEngine.Screen.height 960", "create UIRoot NGUIUtilScalableUIRoot");
			var root = Get<UIRoot>();
			Assert.Equal(960, root.manualHeight);
			Assert.False(root.automatic);

			// A screen wider than 480×800 keeps the height at 800.
			Run("set UnityEngine.Screen.width 600", "set UnityEngine.Screen.height 800", "frames 1");
			Assert.Equal(800, root.manualHeight);
		}
		finally
		{
			Screen.width = width;
			Screen.height = height;
		}
		Assert.Empty(Engine.Errors);
	}

	[Fact]
	public void MoreButtonOpensItsAddressAndInputNameShowsTheText()
	{
		Scene("Stage");
		Run("create MoreButton");
		// Logged returns only the click's lines, and one of them is the OpenURL call.
		Assert.Contains("OpenURL http://games.example/", Logged("click MoreButton"));

		// Setting the label's text and stepping one frame copies the text into the InputName text
		// mesh.
		Run("create InputName", "set uiLabel.text Hamu", "frames 1");
		Assert.Equal("Hamu", Get<InputName>().textMesh.text);
		Assert.Empty(Engine.Errors);
	}

	[Fact]
	public void EveryFirstCommitTypeIsBuilt()
	{
		// Each listed type, from the iterator tasks, the sprite-collection build interface and the
		// game's own classes, must be compiled into the assembly named Game.
		Type[] types = { typeof(Aiming.IteratorTasks.IProgress<int>), typeof(Aiming.IteratorTasks.TaskStatus),
			typeof(tk2dRuntime.ISpriteCollectionForceBuild), typeof(Test), typeof(RankingIndex), typeof(FriendIndex),
			typeof(BuyButtonControllerFired), typeof(NGUIUtilScalableUIRoot) };
		Assert.All(types, t => Assert.Equal("Game", t.Assembly.GetName().Name));
	}
}
