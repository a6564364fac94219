/// <summary>
/// One score, in the order ORMAccess.UpdateDataScore inserts it: score, user name, country, local time.
/// </summary>
public class Tbl_Score
{
	public int Score { get; set; }

	public string Name { get; set; }

	public string Country { get; set; }

	public string Date { get; set; }
}
