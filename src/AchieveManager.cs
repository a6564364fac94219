using UnityEngine;

/// <summary>
/// Rewards for stroke, meal and full-love totals: reaching a step grants its item.
/// </summary>
public class AchieveManager : MonoBehaviour
{
	public enum AchieveType
	{
		Stroke,
		Eat,
		Love
	}

	public class Achieve
	{
		public BuyDiamondWindow.Category itemCategory;
		public int itemId;
		public int itemNum;
	}

	/// <summary>
	/// The steps of each AchieveType, in its order.
	/// </summary>
	static readonly int[][] Steps =
	{
		new int[] { 100, 500, 1000, 5000, 10000 },
		new int[] { 10, 50, 100, 500, 1000 },
		new int[] { 1, 3, 5, 10, 20 },
	};

	/// <summary>
	/// Grants one diamond and returns it when count is a step of type, else null.
	/// </summary>
	public static Achieve CheckAchieve(AchieveType type, int count)
	{
		if (System.Array.IndexOf(Steps[(int)type], count) < 0)
		{
			return null;
		}
		Achieve achieve = new Achieve { itemCategory = BuyDiamondWindow.Category.Diamond, itemId = 1, itemNum = 1 };
		BuyDiamondWindow.GetItem(achieve.itemCategory, achieve.itemId, achieve.itemNum);
		return achieve;
	}
}
