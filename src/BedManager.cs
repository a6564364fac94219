/// <summary>
/// The bed: while a hamster sleeps in it, it shows the sleeping picture.
/// </summary>
public class BedManager : FurnitureManager
{
	/// <summary>
	/// A hamster went to sleep in the bed.
	/// </summary>
	public void Reset()
	{
		itemSprite.spriteName = category.ToString().ToLower() + "_" + itemNo + "_sleep";
	}

	/// <summary>
	/// No hamster sleeps in the bed any more.
	/// </summary>
	public void End()
	{
		itemSprite.spriteName = category.ToString().ToLower() + "_" + itemNo;
	}
}
