using System;
using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// The window that asks whether to buy an item with diamonds (its BuyDiamondButton buys), and the
/// granting of items: hamsters and furniture become Tbl_User_Item rows, the rest SaveData points.
/// </summary>
public class BuyDiamondWindow : MonoBehaviour
{
	public enum Category
	{
		Cat,
		Bed,
		Bowl,
		Pool,
		Ground,
		Food,
		BackGround,
		Fence,
		Hurdle,
		Toy,
		Decoration,
		Wheel,
		Slide,
		LifeUp,
		Diamond,
		Coin,
		TrainingStamina,
		CatCapacity
	}

	/// <summary>
	/// The price in diamonds of the item on offer (BuyDiamondButton.OpenBuyWindow sets it).
	/// </summary>
	public UILabel priceLabel;

	/// <summary>
	/// Closes the window without buying (the close button).
	/// </summary>
	void Close()
	{
		gameObject.SetActive(false);
	}

	/// <summary>
	/// Grants num of the item. Hamsters and furniture: one row each, with the next identity number
	/// of that item and scale (percent, 0 = normal). Points are saved when save is set.
	/// </summary>
	public static void GetItem(Category category, int id, int num, int scale = 0, bool save = true)
	{
		switch (category)
		{
		case Category.LifeUp:
			SaveData.instance.data.chancePoint += num;
			break;
		case Category.Diamond:
			SaveData.instance.data.diamondPoint += num;
			break;
		case Category.Coin:
			SaveData.instance.data.coinNum += num;
			break;
		case Category.TrainingStamina:
			// Refilled by the purchase's success call (TrainingLevelManager.OpenSuccessWindow).
			break;
		case Category.CatCapacity:
			SaveData.instance.data.catCapacityCurrent += num;
			break;
		default:
			ORMAccess.CategoryType type = GetCategoryType(category);
			for (int i = 0; i < num; i++)
			{
				int identityNo = 0;
				List<Tbl_User_Item> owned = SaveData.instance.oRMAccess.GetDataItemList(type, id);
				if (owned != null)
				{
					foreach (Tbl_User_Item item in owned)
					{
						identityNo = Math.Max(identityNo, item.state03 + 1);
					}
				}
				SaveData.instance.oRMAccess.InsertDataItem(type, id, 0, 0, identityNo, scale, 0, 0, 0, 0, 0, 0, ORMAccess.UseFlagType.Get);
			}
			break;
		}
		if (save)
		{
			SaveData.instance.Save();
		}
	}

	/// <summary>
	/// The table category of a hamster or furniture category (the same name).
	/// </summary>
	public static ORMAccess.CategoryType GetCategoryType(Category category)
	{
		return (ORMAccess.CategoryType)Enum.Parse(typeof(ORMAccess.CategoryType), category.ToString());
	}

	/// <summary>
	/// Puts the item's picture on sprite and returns its name. A hamster also takes its own atlas
	/// unless changeAtlas is false.
	/// </summary>
	public static string SetSpriteName(UISprite sprite, Category category, int id, bool changeAtlas = true)
	{
		string spriteName;
		switch (category)
		{
		case Category.Cat:
			if (changeAtlas)
			{
				sprite.atlas = MainManager.instance.catAtlasList.GetAtlas(id);
			}
			spriteName = CatManager.GetImageName(id, 1);
			break;
		case Category.LifeUp:
			spriteName = "heart";
			break;
		case Category.Diamond:
		case Category.Coin:
			spriteName = category.ToString().ToLower();
			break;
		default:
			spriteName = category.ToString().ToLower() + "_" + id;
			break;
		}
		sprite.spriteName = spriteName;
		return spriteName;
	}
}
