using UnityEngine;

/// <summary>
/// A window that is shown by activating its GameObject, with a text label and a title in Japanese
/// and English.
/// </summary>
public class MessageWindow : MonoBehaviour
{
	/// <summary>
	/// 本文ラベル。
	/// </summary>
	public UILabel textMesh;
	/// <summary>
	/// タイトルラベル。
	/// </summary>
	public UILabel titleLabel;
	public string titleJp;
	public string titleEn;

	/// <summary>
	/// Whether the window is open; setting it shows or hides the window.
	/// </summary>
	public bool openFlag
	{
		get
		{
			return gameObject.activeSelf;
		}
		set
		{
			gameObject.SetActive(value);
		}
	}

	public string text
	{
		get
		{
			return textMesh.text;
		}
		set
		{
			textMesh.text = value;
		}
	}

	/// <summary>
	/// Whenever the window is shown (Open or openFlag), its title, where one is given, in the device's language.
	/// </summary>
	void OnEnable()
	{
		if (titleLabel != null && (titleJp != null || titleEn != null))
		{
			titleLabel.text = MainManager.Japanese() ? titleJp : titleEn;
		}
	}

	public void Open()
	{
		openFlag = true;
	}

	public void Close()
	{
		openFlag = false;
	}

	/// <summary>
	/// Whether the window is seen: open, and every parent active too.
	/// </summary>
	public bool GetWindowActiveInHierarchy()
	{
		return gameObject.activeInHierarchy;
	}
}
