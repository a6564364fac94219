/// <summary>
/// The stage chosen on the world map, kept for the puzzle scene.
/// </summary>
public class StageData
{
	public static int stageNumber = 1;
}
