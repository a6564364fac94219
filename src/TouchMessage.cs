using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// A button: a click sends each of sendObjects its method by name, with its string argument if it
/// has one (CallMethod.Send).
/// </summary>
public class TouchMessage : MonoBehaviour
{
	[System.Serializable]
	public class SendObject : CallMethod
	{
		public SendObject() : base(null, null, null)
		{
		}
	}

	public List<SendObject> sendObjects = new List<SendObject>();

	void OnClick()
	{
		for (int i = 0; i < sendObjects.Count; i++)
		{
			sendObjects[i].Send();
		}
	}
}
