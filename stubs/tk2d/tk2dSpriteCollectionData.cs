// Stand-in for 2D Toolkit's tk2dSpriteCollectionData: the type only (named by tk2dRuntime.ISpriteCollectionForceBuild); it holds no art.
using UnityEngine;

public class tk2dSpriteCollectionData : MonoBehaviour
{
}
