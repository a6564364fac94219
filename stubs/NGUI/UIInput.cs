// Stand-in for NGUI's UIInput: the typed value and the default text, shown on its label as NGUI does.
using UnityEngine;

public class UIInput : MonoBehaviour
{
	public UILabel label;

	string valueText = "";
	string defaultTextValue = "";

	/// <summary>The typed text; the label shows it, or the default text while it is empty.</summary>
	public string value
	{
		get { return valueText; }
		set { valueText = value ?? ""; UpdateLabel(); }
	}

	/// <summary>NGUI's older name for value.</summary>
	public string text
	{
		get { return value; }
		set { this.value = value; }
	}

	public string defaultText
	{
		get { return defaultTextValue; }
		set { defaultTextValue = value ?? ""; UpdateLabel(); }
	}

	void UpdateLabel()
	{
		if (label != null)
		{
			label.text = valueText == "" ? defaultTextValue : valueText;
		}
	}
}
