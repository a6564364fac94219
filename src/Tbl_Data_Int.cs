using SimpleSQL;

/// <summary>
/// One saved number by id. Tbl_User_Collection rows have the same shape.
/// </summary>
public class Tbl_Data_Int
{
	[PrimaryKey]
	public int Id { get; set; }

	public int Data { get; set; }
}
