// Stand-in for NGUI's UIScrollView: a scroll view is a component turned on and off (enabled); no dragging is modelled.
using UnityEngine;

public class UIScrollView : MonoBehaviour
{
}
