using UnityEngine;

/// <summary>
/// A hamster's status: its picture and name, strokes and meals, and the love gauge. The name can be
/// changed (NameInputWindow).
/// </summary>
public class CatStatusWindow : MonoBehaviour
{
	public MessageWindow window;
	public UISprite catSprite;
	public UILabel nameLabel;
	/// <summary>
	/// 撫でた回数。
	/// </summary>
	public UILabel strokeLabel;
	/// <summary>
	/// 食べた回数。
	/// </summary>
	public UILabel eatLabel;
	/// <summary>
	/// 愛情度ゲージ。
	/// </summary>
	public UISprite loveGauge;
	public NameInputWindow nameInputWindow;

	int catNo;
	int identityNo;
	string catName;

	public void Open(int catNo, int identityNo, float scale, CatIcon icon)
	{
		this.catNo = catNo;
		this.identityNo = identityNo;
		Tbl_User_Item datum = SaveData.instance.oRMAccess.GetDataItemOne(ORMAccess.CategoryType.Cat, catNo, identityNo);
		Mst_Cat masterCat = SaveData.instance.SearchCat(catNo);

		// Without a name of its own, the hamster goes by its kind's name.
		catName = datum.name;
		nameLabel.text = string.IsNullOrEmpty(catName) ? (MainManager.Japanese() ? masterCat.name : masterCat.name_en) : catName;
		strokeLabel.text = datum.state01.ToString();
		eatLabel.text = datum.state02.ToString();
		loveGauge.fillAmount = CatManager.CheckLoveFillAmount(datum.state01, datum.state02, catNo, identityNo, masterCat.need_stroke, masterCat.need_eat);

		catSprite.atlas = icon.catManager.catSprite.atlas;
		catSprite.spriteName = icon.catManager.catSprite.spriteName;
		catSprite.transform.localScale = Vector3.one * scale;
		window.Open();
	}

	/// <summary>
	/// 名前変更ボタン。
	/// </summary>
	void OpenNameInput()
	{
		window.Close();
		nameInputWindow.OpenCatName(catName, catNo, identityNo);
	}
}
