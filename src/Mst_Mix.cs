/*
 * Row type for mst_mix, keyed by id, with five probability columns and five born_id columns, read
 * whole by ORMAccessMst.GetMstMix and GetMstMixAll.
 */
using SimpleSQL;

public class Mst_Mix
{
	[PrimaryKey]
	public int id { get; set; }

	public int probability1 { get; set; }

	public int probability2 { get; set; }

	public int probability3 { get; set; }

	public int probability4 { get; set; }

	public int probability5 { get; set; }

	public int born_id1 { get; set; }

	public int born_id2 { get; set; }

	public int born_id3 { get; set; }

	public int born_id4 { get; set; }

	public int born_id5 { get; set; }
}
