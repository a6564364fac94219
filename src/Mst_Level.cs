/*
 * Row of mst_level keyed by id, read by GetMstLevel and GetMstLevelAll.
 */
using SimpleSQL;

public class Mst_Level
{
	[PrimaryKey]
	public int id { get; set; }

	public int star { get; set; }

	public int item_type { get; set; }

	public int item_num { get; set; }
}
