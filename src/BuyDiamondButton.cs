using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// The buy button of a BuyDiamondWindow: OpenBuyWindow shows the window with the price of itemType, a click pays
/// the price in diamonds, grants the item, closes the window and sends successCallMethodList.
/// With too few diamonds a click buys nothing.
/// </summary>
public class BuyDiamondButton : MonoBehaviour
{
	/// <summary>
	/// Indexes itemList. CatCapacityN raises the hamster capacity to N, so the step for the
	/// current capacity c is 19 + c - 1.
	/// </summary>
	public enum ItemType
	{
		TrainingStamina = 18,
		CatCapacity2 = 19,
		CatCapacity3,
		CatCapacity4,
		CatCapacity5,
		CatCapacity6,
		CatCapacity7,
		CatCapacity8,
		CatCapacity9,
		CatCapacity10,
		CatCapacity11,
		CatCapacity12
	}

	public class Item
	{
		public BuyDiamondWindow.Category category;
		public int itemId;
		public int itemNum;
		public int itemPrice;	// ダイヤ数
	}

	/// <summary>
	/// The items on sale, by ItemType; null where nothing is sold.
	/// </summary>
	public static Item[] itemList = CreateItemList();

	public ItemType itemType;
	public BuyDiamondWindow buyWindow;
	public List<CallMethod> successCallMethodList = new List<CallMethod>();

	static Item[] CreateItemList()
	{
		Item[] list = new Item[(int)ItemType.CatCapacity12 + 1];
		list[(int)ItemType.TrainingStamina] = new Item { category = BuyDiamondWindow.Category.TrainingStamina, itemNum = 1, itemPrice = 5 };
		for (int i = (int)ItemType.CatCapacity2; i <= (int)ItemType.CatCapacity12; i++)
		{
			list[i] = new Item { category = BuyDiamondWindow.Category.CatCapacity, itemNum = 1, itemPrice = 10 };
		}
		return list;
	}

	public void OpenBuyWindow()
	{
		buyWindow.priceLabel.text = itemList[(int)itemType].itemPrice.ToString();
		buyWindow.gameObject.SetActive(true);
	}

	void OnClick()
	{
		Item item = itemList[(int)itemType];
		if (SaveData.instance.data.diamondPoint < item.itemPrice)
		{
			return;
		}
		SaveData.instance.data.diamondPoint -= item.itemPrice;
		BuyDiamondWindow.GetItem(item.category, item.itemId, item.itemNum);
		buyWindow.gameObject.SetActive(false);
		for (int i = 0; i < successCallMethodList.Count; i++)
		{
			successCallMethodList[i].Send();
		}
	}
}
