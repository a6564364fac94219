/*
 * Places the parts of the shared training, collection and unlock objects inside their windows, and
 * puts TouchMessage buttons on them that send messages by name. WireTraining reads the
 * TrainingLevelManager and CollectionManager entries from Shared, which BuildCage composes before
 * it calls this.
 */
using System.Collections.Generic;
using UnityEngine;

public static partial class Host
{
	/// <summary>What the missing scene file held for the training meter, the level-up and stamina recovery windows,
	/// the collection windows and the unlock/achievement window: where each part sits, the windows' titles and the
	/// buttons (TouchMessage / CallMethod) that send the game's messages.</summary>
	static partial void WireTraining(CageManager cage)
	{
		WireTrainingLevel(cage, (TrainingLevelManager)Shared[typeof(TrainingLevelManager)]);
		WireCollection((CollectionManager)Shared[typeof(CollectionManager)]);
		// A UnityEngine.Object tests false when it is null or destroyed, so unlock wiring is
		// skipped when the cage has no live unlock manager.
		if (cage.unlockManager) WireUnlock(cage.unlockManager);
	}

	static void WireTrainingLevel(CageManager cage, TrainingLevelManager training)
	{
		var levelUp = training.trainingLevelUpWindow;
		levelUp.titleJp = "育成レベル";
		levelUp.titleEn = "Training Level";
		Into(levelUp, training.levelLabel, training.levelUpTitle, training.itemSprite);
		Button(levelUp.gameObject, "levelUpCloseButton", levelUp.gameObject, "Close", null);
		// Fill names an empty GameObject field's placeholder after the field, so only that
		// placeholder is destroyed; any other window assigned there is kept.
		if (cage.trainingLevelWindow && cage.trainingLevelWindow.name == "trainingLevelWindow") UnityEngine.Object.Destroy(cage.trainingLevelWindow);
		cage.trainingLevelWindow = levelUp.gameObject;

		training.trainingLevelMeter.trainingLevelManager = training;
		Into(training.staminaMeterParent, training.trainingLife, training.staminaNumLabel, training.staminaTimeLabel);

		var effect = training.trainingEffectBase;
		// The effect is a template and starts hidden.
		effect.gameObject.SetActive(false);

		// The recovery offer.
		var recovery = training.recoveryWindow;
		DiamondOffer(training.recoveryButton, recovery, "recoveryWindow", "スタミナ", "Stamina", "ジュエルでスタミナを回復しますか？", "Refill stamina with jewels?");
		// Replaces any existing list, so a successful refill only opens the success window.
		training.recoveryButton.successCallMethodList = new List<CallMethod> { new CallMethod(training.gameObject, "OpenSuccessWindow", null) };
		// One click sends two messages in order: Close to the window, then CloseRecoveryWindow to
		// the training manager.
		Button(recovery.gameObject, "recoveryCloseButton", recovery.gameObject, "Close", null, training.gameObject, "CloseRecoveryWindow", null);

		Into(training.recoverySuccess, training.recoveryLabel);
		Button(training.recoverySuccess.gameObject, "recoverySuccessCloseButton", training.recoverySuccess.gameObject, "Close", null);
		training.diamondShopWindow.gameObject.SetActive(false);

		// The coin count that fades in and out (private inspector fields).
		var coinSprite = (UISprite)Private(training, "coinNumSprite");
		// Starts invisible; the count fades in from alpha 0.
		coinSprite.alpha = 0f;
		Into(coinSprite.gameObject, (Component)Private(training, "coinNumFrame"), (Component)Private(training, "coinNumLabel"));
		((GameObject)Private(training, "rouletteButton")).SetActive(false);
	}

	static void WireCollection(CollectionManager collection)
	{
		var got = collection.messageWindow;
		// Renamed so that Host.Find can reach the window by this name from a command such as
		// "click".
		got.gameObject.name = "collectionWindow";
		Into(got, collection.collectionGetLabel, collection.messageSprite);
		Button(got.gameObject, "collectionCloseButton", got.gameObject, "Close", null, collection.gameObject, "GetItemCheckAll", null);

		var reward = collection.itemGetWindow;
		reward.gameObject.name = "collectionRewardWindow";
		Into(reward, collection.itemGetSprite);
		Button(reward.gameObject, "collectionRewardCloseButton", reward.gameObject, "Close", null, collection.gameObject, "GetHamsterCloseButton", null);

		collection.hamsterButton.name = "collectionHamsterButton";
		// A null name puts the TouchMessage on the hamster button itself, not on a new child.
		Button(collection.hamsterButton, null, collection.gameObject, "OpenHamsterGetWindow", null);
		collection.helpButton.name = "collectionHelpButton";
	}

	static void WireUnlock(UnlockManager unlock)
	{
		var window = unlock.unlockWindow;
		window.gameObject.name = "unlockWindow";
		Into(window, unlock.unlockTitleSprite, unlock.unlockItemSprite, unlock.unlockItemName, unlock.unlockPowerText);
		unlock.okButton.name = "unlockOkButton";
		unlock.okButton.transform.SetParent(window.transform);
		Button(unlock.okButton, null, window.gameObject, "Close", null);
		unlock.strokeButton.name = "unlockStrokeButton";
		unlock.strokeButton.transform.SetParent(window.transform);
		Button(unlock.strokeButton, null, unlock.gameObject, "GoCage", null);
		// Starts hidden, so a "click" on it throws until the game shows it.
		unlock.strokeButton.SetActive(false);
	}
}
