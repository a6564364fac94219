using SimpleSQL;

/// <summary>
/// One row of the older save's tbl_user_item.
/// </summary>
public class tbl_user_item_old
{
	[PrimaryKey]
	public int id { get; set; }

	public int item_id { get; set; }

	public int category { get; set; }

	public int use_flag { get; set; }
}
