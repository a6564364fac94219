using UnityEngine;

/// <summary>
/// A piece of furniture in the cage. It shows the item of its category that is in the cage (the
/// saved one, or the friend's while visiting), hidden when there is none (-1), and keeps where it
/// is put.
/// </summary>
public class FurnitureManager : MonoBehaviour
{
	/// <summary>
	/// カテゴリー。
	/// </summary>
	public ORMAccess.CategoryType category;
	/// <summary>
	/// アイテム番号。(-1 は無し。) A decoration's place is for the decoration of this number.
	/// </summary>
	public int itemNo = -1;
	public UISprite itemSprite;
	public BoxCollider boxCollider;
	public StationaryMove stationaryMove;

	void Start()
	{
		Init();
	}

	/// <summary>
	/// 保存されたアイテムで初期化。
	/// </summary>
	public void Init()
	{
		int no = -1;
		if (VisitManager.VisitMode)
		{
			VisitManager.Item item = VisitManager.GetItemInfo(category);
			if (item != null)
			{
				no = item.id;
			}
		}
		else
		{
			Tbl_User_Item data;
			if (category == ORMAccess.CategoryType.Decoration)
			{
				data = SaveData.instance.oRMAccess.GetDataItemOne(category, itemNo, 0);
			}
			else
			{
				data = SaveData.instance.oRMAccess.GetDataItemOne(category, ORMAccess.UseFlagType.Cage1);
			}
			if (data != null && data.use_flag == (int)ORMAccess.UseFlagType.Cage1)
			{
				no = data.item_id;
				// LastUse: x and y hold where it was last put.
				if (data.state05 == (int)ORMAccess.State05Type.LastUse)
				{
					transform.localPosition = new Vector3(data.x, data.y, transform.localPosition.z);
				}
			}
		}
		if (category == ORMAccess.CategoryType.Decoration && no != itemNo)
		{
			no = -1;
		}
		ChangeSprite(no);
	}

	/// <summary>
	/// アイテム切り替え。-1 でしまう。
	/// </summary>
	public void ChangeSprite(int itemNo)
	{
		this.itemNo = itemNo;
		gameObject.SetActive(itemNo != -1);
		itemSprite.gameObject.SetActive(itemNo != -1);
		itemSprite.spriteName = category.ToString().ToLower() + "_" + itemNo;
		UpdatePositionDatabase();
	}

	/// <summary>
	/// 位置を保存。(来客モードでは保存しない。)
	/// </summary>
	public void UpdatePositionDatabase()
	{
		if (VisitManager.VisitMode || itemNo == -1)
		{
			return;
		}
		SaveData.instance.oRMAccess.UpdatePosition(category, itemNo, 0, transform.localPosition, ORMAccess.State05Type.LastUse);
	}

	/// <summary>
	/// 傾ける。rotate が false なら戻す。
	/// </summary>
	public void SetRotate(bool rotate, float angle)
	{
		itemSprite.transform.localEulerAngles = new Vector3(0f, 0f, rotate ? angle : 0f);
	}
}
