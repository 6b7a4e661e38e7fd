// Stands in for UnityEngine.Collider and BoxCollider: world bounds from the transform, for trigger overlap only.
namespace UnityEngine
{
	public class Collider : Component
	{
		public bool enabled { get; set; } = true;
		public bool isTrigger { get; set; }
		internal virtual (Vector3 min, Vector3 max) WorldBounds() => Box(transform.position, transform.lossyScale);
		internal static (Vector3, Vector3) Box(Vector3 c, Vector3 s)
		{
			var h = new Vector3(Mathf.Abs(s.x), Mathf.Abs(s.y), Mathf.Abs(s.z)) * 0.5f;
			return (c - h, c + h);
		}
	}

	public class BoxCollider : Collider
	{
		public Vector3 center { get; set; }
		public Vector3 size { get; set; } = Vector3.one;
		internal override (Vector3 min, Vector3 max) WorldBounds() => Box(transform.TransformPoint(center), Vector3.Scale(size, transform.lossyScale));
	}
}
