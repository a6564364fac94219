using SimpleSQL;

/// <summary>
/// One saved text by id.
/// </summary>
public class Tbl_Data_Str
{
	[PrimaryKey]
	public int Id { get; set; }

	public string Data { get; set; }
}
