// Stand-in for the Unity engine's Transform.InverseTransformPoint (world point to local space; no rotation, as the position stand-in).
namespace UnityEngine
{
	public partial class Transform
	{
		public Vector3 InverseTransformPoint(Vector3 position)
		{
			Vector3 s = lossyScale, d = position - this.position;
			return new Vector3(s.x == 0 ? 0 : d.x / s.x, s.y == 0 ? 0 : d.y / s.y, s.z == 0 ? 0 : d.z / s.z);
		}
	}
}
