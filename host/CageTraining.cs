using System.Collections.Generic;
using UnityEngine;

public static partial class Host
{
	/// <summary>What the missing scene file held for the training meter, the level-up and stamina recovery windows,
	/// the collection windows and the unlock/achievement window: where each part sits, the windows' titles and the
	/// buttons (TouchMessage / CallMethod) that send the game's messages.</summary>
	static partial void WireTraining(CageManager cage)
	{
		var training = Shared.TryGetValue(typeof(TrainingLevelManager), out Component t) ? (TrainingLevelManager)t : cage.catBase.trainingLevelManager;
		if (training) WireTrainingLevel(cage, training);
		var collection = Shared.TryGetValue(typeof(CollectionManager), out Component c) ? (CollectionManager)c : cage.catBase.collectionManager;
		if (collection) WireCollection(collection);
		if (cage.unlockManager) WireUnlock(cage.unlockManager);
	}

	static void WireTrainingLevel(CageManager cage, TrainingLevelManager training)
	{
		var levelUp = training.trainingLevelUpWindow;
		levelUp.titleJp = "育成レベル";
		levelUp.titleEn = "Training Level";
		TrainingUnder(levelUp, training.levelLabel, training.levelUpTitle, training.itemSprite);
		TrainingButton(levelUp.transform, "levelUpCloseButton", levelUp.gameObject, "Close");
		if (cage.trainingLevelWindow && cage.trainingLevelWindow.name == "trainingLevelWindow") UnityEngine.Object.Destroy(cage.trainingLevelWindow);
		cage.trainingLevelWindow = levelUp.gameObject;

		training.trainingLevelMeter.trainingLevelManager = training;
		TrainingUnder(training.staminaMeterParent, training.trainingLife, training.staminaNumLabel, training.staminaTimeLabel);

		var effect = training.trainingEffectBase;
		effect.gameObject.SetActive(false);

		// The recovery offer: a BuyDiamondWindow (with a MessageWindow for its title and text) holding the buy button.
		var recovery = training.recoveryWindow;
		recovery.gameObject.SetActive(false);
		var recoveryText = recovery.gameObject.AddComponent<MessageWindow>();
		Fill(recoveryText, new List<Component> { recoveryText }, 0);
		recoveryText.titleLabel.text = "Stamina";
		recoveryText.text = "Refill stamina with diamonds?";
		var button = training.recoveryButton;
		if (button.buyWindow && button.buyWindow != recovery) UnityEngine.Object.Destroy(button.buyWindow.gameObject);
		button.buyWindow = recovery;
		button.transform.SetParent(recovery.transform);
		button.successCallMethodList = new List<CallMethod> { new CallMethod(training.gameObject, "OpenSuccessWindow", null) };
		TrainingButton(recovery.transform, "recoveryCloseButton", recovery.gameObject, "Close", training.gameObject, "CloseRecoveryWindow");

		TrainingUnder(training.recoverySuccess, training.recoveryLabel);
		TrainingButton(training.recoverySuccess.transform, "recoverySuccessCloseButton", training.recoverySuccess.gameObject, "Close");
		training.diamondShopWindow.gameObject.SetActive(false);

		// The coin count that fades in and out (private inspector fields).
		var coinSprite = (UISprite)TrainingField(training, "coinNumSprite");
		coinSprite.alpha = 0f;
		TrainingUnder(coinSprite.gameObject, (Component)TrainingField(training, "coinNumFrame"), (Component)TrainingField(training, "coinNumLabel"));
		((GameObject)TrainingField(training, "rouletteButton")).SetActive(false);
	}

	static void WireCollection(CollectionManager collection)
	{
		var got = collection.messageWindow;
		got.gameObject.name = "collectionWindow";
		TrainingUnder(got, collection.collectionGetLabel, collection.messageSprite);
		TrainingButton(got.transform, "collectionCloseButton", got.gameObject, "Close", collection.gameObject, "GetItemCheckAll");

		var reward = collection.itemGetWindow;
		reward.gameObject.name = "collectionRewardWindow";
		TrainingUnder(reward, collection.itemGetSprite);
		TrainingButton(reward.transform, "collectionRewardCloseButton", reward.gameObject, "Close", collection.gameObject, "GetHamsterCloseButton");

		collection.hamsterButton.name = "collectionHamsterButton";
		collection.hamsterButton.AddComponent<TouchMessage>().sendObjects.Add(TrainingSend(collection.gameObject, "OpenHamsterGetWindow"));
		collection.helpButton.name = "collectionHelpButton";
	}

	static void WireUnlock(UnlockManager unlock)
	{
		var window = unlock.unlockWindow;
		window.gameObject.name = "unlockWindow";
		TrainingUnder(window, unlock.unlockTitleSprite, unlock.unlockItemSprite, unlock.unlockItemName, unlock.unlockPowerText);
		unlock.okButton.name = "unlockOkButton";
		unlock.okButton.transform.SetParent(window.transform);
		unlock.okButton.AddComponent<TouchMessage>().sendObjects.Add(TrainingSend(window.gameObject, "Close"));
		unlock.strokeButton.name = "unlockStrokeButton";
		unlock.strokeButton.transform.SetParent(window.transform);
		unlock.strokeButton.AddComponent<TouchMessage>().sendObjects.Add(TrainingSend(unlock.gameObject, "GoCage"));
		unlock.strokeButton.SetActive(false);
	}

	/// <summary>Puts the parts under the object they belong to (a window's labels and sprites inside it).</summary>
	static void TrainingUnder(Component parent, params Component[] parts) { TrainingUnder(parent.gameObject, parts); }

	static void TrainingUnder(GameObject parent, params Component[] parts)
	{
		foreach (Component part in parts) part.transform.SetParent(parent.transform);
	}

	/// <summary>A button with a TouchMessage: pairs of (object, method) sent on a click.</summary>
	static GameObject TrainingButton(Transform parent, string name, params object[] sends)
	{
		var go = new GameObject(name);
		go.transform.SetParent(parent);
		var touch = go.AddComponent<TouchMessage>();
		for (int i = 0; i < sends.Length; i += 2) touch.sendObjects.Add(TrainingSend((GameObject)sends[i], (string)sends[i + 1]));
		return go;
	}

	static TouchMessage.SendObject TrainingSend(GameObject target, string method)
	{
		return new TouchMessage.SendObject { sendObject = target, methodName = method };
	}

	static object TrainingField(object owner, string name)
	{
		return owner.GetType().GetField(name, All).GetValue(owner);
	}
}
