using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// The decorations' places: the place at index n is for decoration n + 1.
/// </summary>
public class DecorationManager : MonoBehaviour
{
	public List<FurnitureManager> decorationList = new List<FurnitureManager>();
}
