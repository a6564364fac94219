using UnityEngine;

/// <summary>
/// A hamster's icon in the selection window, its CatManager (iconFlag) on the same object. A click
/// puts the hamster in the cage or takes it out; held, it opens the hamster's status (CatManager).
/// </summary>
public class CatIcon : MonoBehaviour
{
	public CatManager catManager;
	/// <summary>
	/// ケージにいる印。
	/// </summary>
	public UISprite checkSprite;
	/// <summary>
	/// 持ってない印。
	/// </summary>
	public UISprite lockSprite;
	/// <summary>
	/// 愛情度MAXの印。
	/// </summary>
	public UISprite loveSprite;

	void OnClick()
	{
		CageManager cageManager = catManager.cageManager;
		Tbl_User_Item datum = SaveData.instance.oRMAccess.GetDataItemOne(ORMAccess.CategoryType.Cat, catManager.catNo, catManager.identityNo);
		if (datum == null)
		{
			// Not owned: how to get it.
			Mst_Cat masterCat = SaveData.instance.SearchCat(catManager.catNo);
			cageManager.DispCatOpenDescription(MainManager.Japanese() ? masterCat.description : masterCat.description_en, false);
		}
		else if (datum.use_flag == (int)ORMAccess.UseFlagType.Waiting)
		{
			cageManager.CatOpenCommunication(catManager.catNo, catManager.identityNo, datum.state04);
		}
		else
		{
			cageManager.ChangeCatAtlas(catManager.catNo, catManager.identityNo, catManager.scale);
		}
	}
}
