using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// The window to choose the hamsters in the cage: an icon for each owned hamster, and a locked icon
/// for each kind not owned yet. It also holds the buttons of the cage's "hamster" message window.
/// </summary>
public class CatSelectWindow : MonoBehaviour
{
	/// <summary>
	/// 横に並べるアイコン数。
	/// </summary>
	const int IconColumn = 4;
	/// <summary>
	/// アイコンの間隔。
	/// </summary>
	const float IconWidth = 110f;
	const float IconHeight = 130f;

	/// <summary>
	/// Set before loading the cage to open this window there.
	/// </summary>
	public static bool CatSelectOpenFlag;

	public CageManager cageManager;
	/// <summary>
	/// 猫選択ウインドウ。
	/// </summary>
	public MessageWindow catSelectWindow;
	/// <summary>
	/// アイコンのベース。
	/// </summary>
	public CatIcon catIconBase;
	public List<CatIcon> catIconList = new List<CatIcon>();
	/// <summary>
	/// 説明ラベル。
	/// </summary>
	public UILabel desLabel;
	/// <summary>
	/// 猫の枠を増やす購入ボタン。
	/// </summary>
	public BuyDiamondButton button;
	public GameObject catBuyButtonObject;
	public GameObject selectButtonObject;
	public UILabel selectButtonLabel;
	public GameObject catOverBackButton;

	void Start()
	{
		CreateCatIcon();
		if (CatSelectOpenFlag)
		{
			CatSelectOpenFlag = false;
			Open();
		}
	}

	public void Open()
	{
		UpdateCatIcon();
		SetDesLabel();
		catSelectWindow.Open();
	}

	/// <summary>
	/// アイコン作成。
	/// </summary>
	void CreateCatIcon()
	{
		List<Tbl_User_Item> cats = SaveData.instance.tbl_user_catList;
		List<Mst_Cat> masterCats = SaveData.instance.oRMAccessMst.GetMstCatAll();
		catIconBase.gameObject.SetActive(true);
		for (int i = 0; i < masterCats.Count; i++)
		{
			bool owned = false;
			for (int j = 0; j < cats.Count; j++)
			{
				if (cats[j].item_id == masterCats[i].id && cats[j].use_flag != (int)ORMAccess.UseFlagType.Sell)
				{
					AddCatIcon(cats[j].item_id, cats[j].state03, cats[j].state04 > 0 ? cats[j].state04 / 100f : 1f);
					owned = true;
				}
			}
			if (!owned)
			{
				AddCatIcon(masterCats[i].id, 0, 1f);
			}
		}
		catIconBase.gameObject.SetActive(false);
	}

	void AddCatIcon(int catNo, int identityNo, float scale)
	{
		CatIcon icon = Instantiate(catIconBase);
		icon.transform.parent = catIconBase.transform.parent;
		icon.transform.localScale = catIconBase.transform.localScale;
		icon.transform.localPosition = catIconBase.transform.localPosition
			+ new Vector3(catIconList.Count % IconColumn * IconWidth, -(catIconList.Count / IconColumn) * IconHeight, 0f);
		icon.name = "CatIcon" + catNo + "_" + identityNo;
		icon.catManager.scale = scale;
		icon.catManager.ChangeAtlas(catNo, identityNo);
		catIconList.Add(icon);
	}

	/// <summary>
	/// Marks each icon: in the cage, not owned (or waiting for the server), love at max.
	/// </summary>
	void UpdateCatIcon()
	{
		for (int i = 0; i < catIconList.Count; i++)
		{
			CatManager cat = catIconList[i].catManager;
			Tbl_User_Item datum = SaveData.instance.oRMAccess.GetDataItemOne(ORMAccess.CategoryType.Cat, cat.catNo, cat.identityNo);
			bool locked = datum == null || datum.use_flag == (int)ORMAccess.UseFlagType.Waiting;
			catIconList[i].lockSprite.gameObject.SetActive(locked);
			catIconList[i].checkSprite.gameObject.SetActive(!locked && CheckInCage(cat.catNo, cat.identityNo));
			bool love = false;
			if (!locked)
			{
				Mst_Cat masterCat = SaveData.instance.SearchCat(cat.catNo);
				love = CatManager.CheckLoveMax(datum.state01, datum.state02, cat.catNo, cat.identityNo, masterCat.need_stroke, masterCat.need_eat);
			}
			catIconList[i].loveSprite.gameObject.SetActive(love);
		}
	}

	bool CheckInCage(int catNo, int identityNo)
	{
		for (int i = 0; i < cageManager.catList.Count; i++)
		{
			if (cageManager.catList[i].gameObject.activeSelf && cageManager.catList[i].catNo == catNo && cageManager.catList[i].identityNo == identityNo)
			{
				return true;
			}
		}
		return false;
	}

	public CatIcon GetCatIcon(int catNo, int identityNo)
	{
		for (int i = 0; i < catIconList.Count; i++)
		{
			if (catIconList[i] != null && catIconList[i].catManager.catNo == catNo && catIconList[i].catManager.identityNo == identityNo)
			{
				return catIconList[i];
			}
		}
		return null;
	}

	/// <summary>
	/// 説明ラベル。(ケージのハムスター数 / 枠。)
	/// </summary>
	public void SetDesLabel()
	{
		desLabel.text = (MainManager.Japanese() ? "ハムスター " : "Hamsters ") + CageManager.catNum + "/" + SaveData.instance.data.catCapacityCurrent;
	}

	/// <summary>
	/// The server has the hamster's data (CageManager.CatOpenCommunication): it is the user's now.
	/// </summary>
	public void SetUseFlag(int catNo, int identityNo, int scale)
	{
		SaveData.instance.UpdateItemUseFlag(ORMAccess.CategoryType.Cat, catNo, identityNo, ORMAccess.UseFlagType.Get);
		catOverBackButton.SetActive(true);
		cageManager.catOverWindow.Close();
		UpdateCatIcon();
	}
}
