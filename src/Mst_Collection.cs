/*
 * Row type for mst_collection, keyed by id, read by ORMAccessMst.GetMstCollection and
 * GetMstCollectionAll.
 */
using SimpleSQL;

public class Mst_Collection
{
	[PrimaryKey]
	public int id { get; set; }

	public int condition { get; set; }

	public int condition_value { get; set; }

	public string description { get; set; }

	public string description_en { get; set; }
}
