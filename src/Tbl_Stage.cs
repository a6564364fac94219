/// <summary>
/// Progress of one stage in one game mode. The columns are in the order ORMAccess.UpdateStage inserts them.
/// </summary>
public class Tbl_Stage
{
	public int Game_Mode { get; set; }

	public int Stage_Id { get; set; }

	public int Stage_Data { get; set; }
}
