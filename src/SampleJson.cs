/*
 * Sends a user status update through JsonManager once at startup, then polls the returned
 * operation every frame. It starts the operation while it reports Ready, drops it on Failure, and
 * on Success logs the fields read into UpdateUserStatus before dropping it.
 */
using UnityEngine;
using ObveZa.MonoBehaviour.WWW.Json;
using System;

public class SampleJson : MonoBehaviour
{
	[Serializable]
	public class UpdateUserStatus
	{
		public int user_id;
		public string deviceId;
		public bool status;
		public bool eof;
	}

	public JsonOperation operation;

    void Start()
    {
		operation = JsonManager.Create (
			"http://203.0.113.10:8080/jewels7web/rest/user/updateUserStatus",
			() => { Debug.Log ("通信が成功"); },
			() => { Debug.Log ("通信が失敗"); },
			new[]
			{
				"device_id",    "123456789",
				"country_code", "JP",
				"user_name",    "キャラメル・ハニー・パンケーキ"
			});
    }

    void Update()
    {
		if (operation == null) {
			return;
		}

		Debug.Log ("mode : " + operation.mode);
		if (operation.mode == JsonOperation.Mode.Ready) {
			operation.Start ();
		}

		if (operation.mode == JsonOperation.Mode.Failure) {
			// Clearing the field makes the null check at the top skip all later frames.
			operation = null;
			return;
		}

		if (operation.mode == JsonOperation.Mode.Success) {
			// On Success with a null result the operation is kept, so the result is read again
			// next frame.
			if( operation.GetJson<UpdateUserStatus>() != null )
			{
				Debug.Log (operation.GetJson<UpdateUserStatus>().user_id );
				Debug.Log (operation.GetJson<UpdateUserStatus>().deviceId );
				Debug.Log (operation.GetJson<UpdateUserStatus>().status );
				Debug.Log (operation.GetJson<UpdateUserStatus>().eof );
				operation = null;
				return;
			}
		}
    }
}
