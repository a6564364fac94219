/*
 * On Awake the first instance is kept across scene loads and any later one is destroyed; Start,
 * Update and quit do nothing.
 */
using System;
using UnityEngine;

public class DBManagerBasicMst : MonoBehaviour
{
	private void Awake()
	{
		if (!DBManagerBasicMst.objCreated)
		{
			UnityEngine.Object.DontDestroyOnLoad(base.gameObject);
			DBManagerBasicMst.objCreated = true;
		}
		else
		{
			UnityEngine.Object.Destroy(base.gameObject);
		}
	}

	private void Start()
	{
	}

	private void Update()
	{
	}

	private void OnApplicationQuit()
	{
	}

	private static bool objCreated;
}
