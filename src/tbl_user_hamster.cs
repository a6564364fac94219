using SimpleSQL;

/// <summary>
/// One hamster of the older save.
/// </summary>
public class tbl_user_hamster
{
	[PrimaryKey]
	public int id { get; set; }

	public int hamster_id { get; set; }

	public int stroke { get; set; }

	public int eat { get; set; }

	public string name { get; set; }
}
