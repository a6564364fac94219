using SimpleSQL;

/// <summary>
/// The single device id row (id 1).
/// </summary>
public class tbl_device_id
{
	[PrimaryKey]
	public int id { get; set; }

	public string device_id { get; set; }
}
