using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// A button: a click sends each of sendObjects its method by name, with its string argument if it
/// has one.
/// </summary>
public class TouchMessage : MonoBehaviour
{
	[System.Serializable]
	public class SendObject
	{
		public GameObject sendObject;
		public string methodName;
		public string stringParam;
	}

	public List<SendObject> sendObjects = new List<SendObject>();

	void OnClick()
	{
		for (int i = 0; i < sendObjects.Count; i++)
		{
			if (string.IsNullOrEmpty(sendObjects[i].stringParam))
			{
				sendObjects[i].sendObject.SendMessage(sendObjects[i].methodName);
			}
			else
			{
				sendObjects[i].sendObject.SendMessage(sendObjects[i].methodName, sendObjects[i].stringParam);
			}
		}
	}
}
