using UnityEngine;

/// <summary>
/// Visiting a friend's cage: the friend's hamsters and items, and the strokes and meals given to
/// them. Nothing in the game turns visit mode on, so this only holds the state.
/// </summary>
public class VisitManager : MonoBehaviour
{
	public enum StrokeType
	{
		Stroke,
		Eat,
	}

	/// <summary>
	/// The friend's house: hamsters and items in the cage.
	/// </summary>
	public class OuchiInfo
	{
		public Cat[] cats;
		public Item[] items;
	}

	/// <summary>
	/// A hamster: id its number, s its scale in percent.
	/// </summary>
	public class Cat
	{
		public int id;
		public int s;
	}

	/// <summary>
	/// An item in the cage: category (ORMAccess.CategoryType) and id.
	/// </summary>
	public class Item
	{
		public int category;
		public int id;
	}

	public static bool VisitMode;

	public static OuchiInfo userOuchiInfo;

	/// <summary>
	/// Strokes and meals given to the friend's hamsters, by StrokeType.
	/// </summary>
	public static int[] friendStrokeValue = new int[2];

	/// <summary>
	/// The friend's item of this category, or null.
	/// </summary>
	public static Item GetItemInfo(ORMAccess.CategoryType category)
	{
		if (userOuchiInfo == null || userOuchiInfo.items == null)
		{
			return null;
		}
		for (int i = 0; i < userOuchiInfo.items.Length; i++)
		{
			if (userOuchiInfo.items[i].category == (int)category)
			{
				return userOuchiInfo.items[i];
			}
		}
		return null;
	}

	public static void AddFriendStrokeValue(StrokeType strokeType)
	{
		friendStrokeValue[(int)strokeType]++;
	}
}
