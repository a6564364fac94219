/*
 * Keeps one instance alive across scene loads: the first Awake sets this class's own static flag,
 * and later copies destroy their game objects.
 */
using System;
using UnityEngine;

public class DBManagerBasicDeviceId : MonoBehaviour
{
	private void Awake()
	{
		if (!DBManagerBasicDeviceId.objCreated)
		{
			UnityEngine.Object.DontDestroyOnLoad(base.gameObject);
			DBManagerBasicDeviceId.objCreated = true;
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
