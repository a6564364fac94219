using System;
using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// The furniture shop: a tab per category lists the owned items of it, and "use" puts one in the
/// cage. Opening, a tab and "use" tell the cage's tutorial.
/// </summary>
public class ShopWindow : MonoBehaviour
{
	public CageManager cageManager;
	public MessageWindow window;
	/// <summary>
	/// 選んでるタブ。
	/// </summary>
	public BuyDiamondWindow.Category baseCategory = BuyDiamondWindow.Category.Bed;
	/// <summary>
	/// 持ってるアイテムのラベル。
	/// </summary>
	public UILabel itemLabel;

	public void Open()
	{
		window.Open();
		UpdateItemLabel();
		cageManager.gameObject.SendMessage("ClickShopButton");
	}

	public void Close()
	{
		window.Close();
		cageManager.gameObject.SendMessage("CheckBowlDisp");
	}

	/// <summary>
	/// タブ選択。(カテゴリー名。)
	/// </summary>
	void SelectTab(string category)
	{
		baseCategory = (BuyDiamondWindow.Category)Enum.Parse(typeof(BuyDiamondWindow.Category), category);
		UpdateItemLabel();
		cageManager.ClickShopBowlTab(baseCategory);
	}

	/// <summary>
	/// 使うボタン。(アイテム番号。) An owned item goes into the cage in place of the one there; a
	/// decoration has its own place, so "use" puts it in or takes it out.
	/// </summary>
	void Use(string itemIdText)
	{
		int itemId = int.Parse(itemIdText);
		ORMAccess.CategoryType type = BuyDiamondWindow.GetCategoryType(baseCategory);
		Tbl_User_Item item = SaveData.instance.oRMAccess.GetDataItemOne(type, itemId, 0);
		if (item == null)
		{
			return;
		}
		if (baseCategory == BuyDiamondWindow.Category.Decoration)
		{
			bool inCage = item.use_flag == (int)ORMAccess.UseFlagType.Cage1;
			SaveData.instance.UpdateItemUseFlag(type, itemId, 0, inCage ? ORMAccess.UseFlagType.Get : ORMAccess.UseFlagType.Cage1);
			cageManager.ChangeFurnitureSprite(baseCategory, inCage ? -1 : itemId, itemId);
		}
		else
		{
			int oldItemId = -1;
			Tbl_User_Item old = SaveData.instance.oRMAccess.GetDataItemOne(type, ORMAccess.UseFlagType.Cage1);
			if (old != null)
			{
				oldItemId = old.item_id;
				SaveData.instance.UpdateItemUseFlag(type, old.item_id, old.state03, ORMAccess.UseFlagType.Get);
			}
			SaveData.instance.UpdateItemUseFlag(type, itemId, 0, ORMAccess.UseFlagType.Cage1);
			cageManager.ChangeFurnitureSprite(baseCategory, itemId, oldItemId);
		}
		UpdateItemLabel();
		cageManager.gameObject.SendMessage("ClickShopUseButton");
	}

	/// <summary>
	/// Lists the owned items of the tab, those in the cage marked.
	/// </summary>
	void UpdateItemLabel()
	{
		List<Tbl_User_Item> items = SaveData.instance.oRMAccess.GetDataItemList(BuyDiamondWindow.GetCategoryType(baseCategory));
		string text = string.Empty;
		for (int i = 0; i < items.Count; i++)
		{
			text += (i > 0 ? " " : string.Empty) + baseCategory.ToString().ToLower() + "_" + items[i].item_id;
			if (items[i].use_flag == (int)ORMAccess.UseFlagType.Cage1)
			{
				text += (MainManager.Japanese() ? "(使用中)" : "(in use)");
			}
		}
		itemLabel.text = text;
	}
}
