using SimpleSQL;

/// <summary>
/// One owned hamster or furniture. category takes ORMAccess.CategoryType values and use_flag takes
/// ORMAccess.UseFlagType values (0 upward is the cage it is in).
/// </summary>
public class Tbl_User_Item
{
	[PrimaryKey]
	public int id { get; set; }

	public int category { get; set; }

	public int item_id { get; set; }

	/// <summary>
	/// The states follow ORMAccess.StateType: state01 stroke count, state02 eat count, state03 identityNo
	/// (the n-th of the same item_id), state04 scale in percent, state05 the rest time of a couple for a
	/// hamster or a State05Type for furniture, state06 the skill rest time, state07 1 once the skill is
	/// unlocked. state08 to state10 are free.
	/// </summary>
	public int state01 { get; set; }

	public int state02 { get; set; }

	public int state03 { get; set; }

	public int state04 { get; set; }

	public int state05 { get; set; }

	public int state06 { get; set; }

	public int state07 { get; set; }

	public int state08 { get; set; }

	public int state09 { get; set; }

	public int state10 { get; set; }

	public int use_flag { get; set; }

	public string name { get; set; }

	/// <summary>
	/// Position of furniture in the cage, and f its flip (rotation) flag.
	/// </summary>
	public int x { get; set; }

	public int y { get; set; }

	public int f { get; set; }
}
