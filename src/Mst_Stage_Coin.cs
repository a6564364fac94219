/*
 * Row of mst_stage_coin keyed by id, read by GetMstStageCoinAll.
 */
using SimpleSQL;

public class Mst_Stage_Coin
{
	[PrimaryKey]
	public int id { get; set; }

	public int star1 { get; set; }

	public int star2 { get; set; }

	public int star3 { get; set; }
}
