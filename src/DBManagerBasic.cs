/*
 * Keeps the first instance of this component alive across scene loads and destroys any later copy;
 * its other Unity callbacks are empty.
 */
using System;
using UnityEngine;

public class DBManagerBasic : MonoBehaviour
{
	private void Awake()
	{
		if (!DBManagerBasic.objCreated)
		{
			UnityEngine.Object.DontDestroyOnLoad(base.gameObject);
			DBManagerBasic.objCreated = true;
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
