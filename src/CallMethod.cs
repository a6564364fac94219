using UnityEngine;

/// <summary>
/// A method to call later by name on a GameObject (SendMessage), with an optional string argument.
/// </summary>
[System.Serializable]
public class CallMethod
{
	public GameObject sendObject;
	public string methodName;
	public string stringParam;

	public CallMethod(GameObject sendObject, string methodName, string stringParam)
	{
		this.sendObject = sendObject;
		this.methodName = methodName;
		this.stringParam = stringParam;
	}

	public void Send()
	{
		if (string.IsNullOrEmpty(stringParam))
		{
			sendObject.SendMessage(methodName);
		}
		else
		{
			sendObject.SendMessage(methodName, stringParam);
		}
	}
}
