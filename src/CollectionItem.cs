using UnityEngine;

/// <summary>
/// One sweet of the collection; its sprite is ImageName + kind + "_" + variant.
/// </summary>
public class CollectionItem : MonoBehaviour
{
	public const string ImageName = "collection_";
}
