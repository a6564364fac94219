using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// The guide pages of the cage, shown the first time. A click turns the page; after the last one
/// the guide closes, is marked as seen, and CageManager.EndPaper is sent.
/// </summary>
public class HelpManager : MonoBehaviour
{
	/// <summary>
	/// 操作ガイドを見たかを保存するキー値。
	/// </summary>
	const string HelpFlagKey = "CatHelpFlagKey";

	public MessageWindow helpWindow;
	/// <summary>
	/// ページ。
	/// </summary>
	public List<GameObject> pageList = new List<GameObject>();
	public CageManager cageManager;

	int pageIndex;

	/// <summary>
	/// 操作ガイドを見たか。
	/// </summary>
	public bool HelpFlag
	{
		get
		{
			return PlayerPrefs.GetInt(HelpFlagKey, 0) == 1;
		}
		set
		{
			PlayerPrefs.SetInt(HelpFlagKey, value ? 1 : 0);
		}
	}

	public void OpenHelp()
	{
		pageIndex = 0;
		ChangePage();
		helpWindow.Open();
	}

	/// <summary>
	/// 次のページ。(最後なら閉じる。)
	/// </summary>
	void NextPage()
	{
		pageIndex++;
		if (pageIndex >= pageList.Count)
		{
			ClosePaper();
			return;
		}
		ChangePage();
	}

	void ClosePaper()
	{
		helpWindow.Close();
		HelpFlag = true;
		cageManager.gameObject.SendMessage("EndPaper");
	}

	void ChangePage()
	{
		for (int i = 0; i < pageList.Count; i++)
		{
			pageList[i].SetActive(i == pageIndex);
		}
	}
}
