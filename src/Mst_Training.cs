using SimpleSQL;

/// <summary>
/// One training level: the exp that leaves it, the stamina cap, and the reward (item_type takes
/// ORMAccessMst.ItemType values, item_num is the quantity).
/// </summary>
public class Mst_Training
{
	[PrimaryKey]
	public int id { get; set; }

	public int exp { get; set; }

	public int stamina { get; set; }

	public int item_type { get; set; }

	public int item_num { get; set; }
}
