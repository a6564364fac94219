using System;
using System.Collections.Generic;
using System.Linq;
using UnityEngine;

public static partial class Host
{
	/// <summary>The scene "Cage": the cage manager with its parts, windows and the hamster template, with the
	/// inspector values the missing scene file held.</summary>
	static void BuildCage()
	{
		var cage = Compose<CageManager>(null, "Cage", false);
		Shared[typeof(CageManager)] = cage;
		cage.gameObject.SetActive(true);
	}
}
