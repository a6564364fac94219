using SimpleSQL;

/// <summary>
/// The user row of the older save.
/// </summary>
public class tbl_user
{
	[PrimaryKey]
	public int id { get; set; }

	public string user_name { get; set; }

	public int coin { get; set; }
}
