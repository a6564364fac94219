/*
 * Row type for mst_cat, keyed by id, which ORMAccessMst fills from its queries by column name.
 * When no row matches, GetMstCat returns a new instance with every number 0 and every string null,
 * and the stage queries filter on stage_no.
 */
using SimpleSQL;

public class Mst_Cat
{
	[PrimaryKey]
	public int id { get; set; }

	public string name { get; set; }

	public string name_en { get; set; }

	public int image_id { get; set; }

	public int pattern_id { get; set; }

	public int need_stroke { get; set; }

	public int need_eat { get; set; }

	public int skill_id { get; set; }

	public int skill_score_id { get; set; }

	public int skill_value { get; set; }

	public int stage_no { get; set; }

	public int condition_patterns1 { get; set; }

	public int condition_patterns1_value { get; set; }

	public int condition_patterns2 { get; set; }

	public int condition_patterns2_value { get; set; }

	public int condition_patterns3 { get; set; }

	public int condition_patterns3_value { get; set; }

	public string description { get; set; }

	public string description_en { get; set; }
}
