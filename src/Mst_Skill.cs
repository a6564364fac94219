/*
 * Row of mst_skill keyed by id; GetMstSkill reads one and GetMstSkillAll reads all in id order.
 */
using SimpleSQL;

public class Mst_Skill
{
	[PrimaryKey]
	public int id { get; set; }

	public int type { get; set; }

	public int change { get; set; }

	public int block { get; set; }

	public int power { get; set; }

	public int time { get; set; }

	public string description { get; set; }

	public string description_en { get; set; }
}
