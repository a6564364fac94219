// Stand-in for NGUI's UIAtlas: an atlas is its name (the object's name); it holds no art.
using UnityEngine;

public class UIAtlas : MonoBehaviour
{
}
