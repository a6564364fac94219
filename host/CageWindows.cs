using System.Collections.Generic;
using UnityEngine;

public static partial class Host
{
	/// <summary>
	/// The cage's windows as the missing scene file held them: each window's labels and buttons inside it, the
	/// window titles, and the buttons (TouchMessage) that send the cage's messages by name.
	/// </summary>
	static partial void WireWindows(CageManager cage)
	{
		GameObject c = cage.gameObject;
		// The hamster app: the first name asked for is the house's, after the help pages.
		MainManager.instance.catFlag = true;

		// Hamster selection: the hamster button, the window with its icons, and the "hamster" message window.
		CatSelectWindow select = cage.catSelectWindow;
		select.name = "CatSelect";
		MessageWindow selectWindow = Titled(select.catSelectWindow, "HamsterWindow", "ハムスター", "Hamsters");
		Button(c, "HamsterButton", c, "OpenCatSelectWindow", null, c, "SetFinger", "1");
		Button(selectWindow.gameObject, "HamsterCloseButton", selectWindow.gameObject, "Close", null, c, "CheckCatDisp", null);
		Into(selectWindow, select.desLabel, cage.catDraggablePanel);
		Object.Destroy(select.catIconBase.gameObject);
		select.catIconBase = IconBase(cage, cage.catDraggablePanel.transform);
		select.button.name = "CapacityBuyButton";
		DiamondOffer(select.button, select.button.buyWindow, "CapacityWindow", "ハムスター", "More room",
			"ジュエルでハムスターを1匹増やせるようにしますか？", "Make room for one more hamster with jewels?");
		select.button.successCallMethodList.Add(new CallMethod(select.gameObject, "SetDesLabel", null));
		Button(select.button.buyWindow.gameObject, "CapacityCloseButton", select.button.buyWindow.gameObject, "Close", null);
		MessageWindow over = Titled(cage.catOverWindow, "HamsterMessageWindow", "ハムスター", "Hamster");
		Into(over, select.catBuyButtonObject, select.selectButtonObject, select.catOverBackButton);
		select.selectButtonLabel.transform.SetParent(select.selectButtonObject.transform);
		Button(select.catOverBackButton, null, over.gameObject, "Close", null);

		// A hamster's status, with its own name window for the hamster's name.
		CatStatusWindow status = cage.catStatusWindow;
		MessageWindow statusWindow = Titled(status.window, "StatusWindow", "ステータス", "Status");
		Into(statusWindow, status.catSprite, status.nameLabel, status.strokeLabel, status.eatLabel, status.loveGauge);
		status.loveGauge.spriteName = "love_gauge";
		Button(statusWindow.gameObject, "RenameButton", status.gameObject, "OpenNameInput", null);
		Button(statusWindow.gameObject, "StatusCloseButton", statusWindow.gameObject, "Close", null);
		status.nameInputWindow = Compose<NameInputWindow>(status.transform, "HamsterNameInput", false);
		status.nameInputWindow.catNameFlag = true;
		status.nameInputWindow.gameObject.SetActive(true);
		NameWindow(status.nameInputWindow, "HamsterNameWindow");

		// First visit: the help pages (a click turns the page) and the user's (house) name.
		HelpManager help = cage.catHelpManager;
		MessageWindow helpWindow = Titled(help.helpWindow, "HelpWindow", "遊び方", "How to play");
		for (int i = 1; i <= 3; i++)
		{
			var page = new GameObject("HelpPage" + i);
			page.transform.SetParent(helpWindow.transform);
			page.AddComponent<UISprite>().spriteName = "help_" + i;
			help.pageList.Add(page);
		}
		Button(helpWindow.gameObject, null, help.gameObject, "NextPage", null);
		NameWindow(cage.nameInputWindow, "NameWindow");
		Object.Destroy(cage.nameInputMessageWindowPanel.gameObject);
		cage.nameInputMessageWindowPanel = cage.nameInputWindow.window;

		// The finger tutorial's finger and speech bubble.
		cage.finger.spriteName = "finger";
		cage.finger.gameObject.SetActive(false);
		cage.tutorialLabel.transform.SetParent(cage.tutorialMessage.transform);
		cage.tutorialMessage.SetActive(false);

		// The furniture shop: its button, a tab per category, a "use" button per owned item, close.
		ShopWindow shop = cage.furniturShopWindow;
		MessageWindow shopWindow = Titled(shop.window, "ShopWindow", "お店", "Shop");
		Into(shopWindow, shop.itemLabel, cage.shopDraggablePanel, cage.shopTabDraggablePanel);
		Button(cage.furnitureShopButtonCollider.gameObject, null, shop.gameObject, "Open", null);
		for (var category = BuyDiamondWindow.Category.Bed; category <= BuyDiamondWindow.Category.Slide; category++)
			Button(cage.shopTabDraggablePanel.gameObject, "Tab" + category, shop.gameObject, "SelectTab", category.ToString());
		for (int i = 1; i <= 5; i++)
			Button(cage.shopDraggablePanel.gameObject, "UseButton" + i, shop.gameObject, "Use", i.ToString());
		Button(shopWindow.gameObject, "ShopCloseButton", shop.gameObject, "Close", null);

		// The menu (help again, the name), and the tired windows.
		MessageWindow menu = Titled(cage.menuWindow, "MenuWindow", "メニュー", "Menu");
		Button(c, "MenuButton", c, "OpenMenuWindow", null);
		Button(menu.gameObject, "HelpButton", menu.gameObject, "Close", null, help.gameObject, "OpenHelp", null);
		Button(menu.gameObject, "UserNameButton", menu.gameObject, "Close", null, cage.nameInputWindow.gameObject, "Open", null);
		Button(menu.gameObject, "MenuCloseButton", menu.gameObject, "Close", null);
		MessageWindow tired = Titled(cage.userTiredWindow, "TiredWindow", "お知らせ", "Notice");
		Button(tired.gameObject, "TiredCloseButton", tired.gameObject, "Close", null);
		MessageWindow tiredMax = Titled(cage.userTiredMaxWindow, "TiredMaxWindow", "お知らせ", "Notice");
		Into(tiredMax, cage.buyLifeLabel);
		Button(tiredMax.gameObject, "TiredMaxCloseButton", tiredMax.gameObject, "Close", null);
	}

	/// <summary>A window's name and its title in both languages.</summary>
	static MessageWindow Titled(MessageWindow window, string name, string titleJp, string titleEn)
	{
		window.name = name;
		window.titleJp = titleJp;
		window.titleEn = titleEn;
		return window;
	}

	/// <summary>An offer to buy with diamonds: the button's window, closed, with a MessageWindow on it for its title
	/// and its text in the device's language, and the buy button inside it.</summary>
	static void DiamondOffer(BuyDiamondButton button, BuyDiamondWindow window, string name, string titleJp, string titleEn, string textJp, string textEn)
	{
		window.gameObject.SetActive(false);
		Into(button.transform.parent, window);
		var message = window.gameObject.AddComponent<MessageWindow>();
		Fill(message, new List<Component> { message }, 0);
		Titled(message, name, titleJp, titleEn).text = MainManager.Japanese() ? textJp : textEn;
		if (button.buyWindow != window) Object.Destroy(button.buyWindow.gameObject);
		button.buyWindow = window;
		Into(window, button);
	}

	/// <summary>A name window: the input and title inside it, its OK button.</summary>
	static void NameWindow(NameInputWindow nameWindow, string windowName)
	{
		MessageWindow window = Titled(nameWindow.window, windowName, "名前", "Name");
		Into(window, nameWindow.inputName, nameWindow.titleText);
		Button(window.gameObject, "NameOkButton", nameWindow.gameObject, "SaveUserName", null);
	}

	/// <summary>The icon template: a copy of the hamster template shown as an icon (CatManager.iconFlag) with the
	/// icon's marks; CatSelectWindow names its copies "CatIcon&lt;no&gt;_&lt;id&gt;".</summary>
	static CatIcon IconBase(CageManager cage, Transform parent)
	{
		CatManager cat = Object.Instantiate(cage.catBase);
		cat.name = "CatIconBase";
		cat.transform.SetParent(parent);
		cat.transform.localPosition = new Vector3(-165f, 150f, 0f);
		cat.iconFlag = true;
		cat.cageManager = cage;
		var icon = cat.gameObject.AddComponent<CatIcon>();
		icon.catManager = cat;
		Fill(icon, new List<Component> { icon }, 1);
		icon.checkSprite.spriteName = "icon_check";
		icon.lockSprite.spriteName = "icon_lock";
		icon.loveSprite.spriteName = "icon_love";
		return icon;
	}
}
