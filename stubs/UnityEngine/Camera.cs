// Stands in for UnityEngine.Camera: a plain perspective projection onto the Screen, nothing rendered.
using System.Linq;

namespace UnityEngine
{
	public sealed class Camera : Behaviour
	{
		public float fieldOfView { get; set; } = 60f;
		public float[] layerCullDistances { get; set; } = new float[32];

		public static Camera mainCamera
		{
			get
			{
				var cams = Engine.all.Where(g => !g.destroyed && g.activeInHierarchy).SelectMany(g => g.comps.OfType<Camera>()).Where(c => c.enabled).ToArray();
				// An untagged enabled camera is used as a fallback here, where Unity's Camera.main
				// gives null without a MainCamera tag.
				return cams.FirstOrDefault(c => c.go.tag == "MainCamera") ?? cams.FirstOrDefault();
			}
		}
		public static Camera main => mainCamera;

		public Vector3 WorldToScreenPoint(Vector3 position)
		{
			var p = Quaternion.Inverse(transform.rotation) * (position - transform.position);
			float f = Screen.height * 0.5f / Mathf.Tan(fieldOfView * 0.5f * Mathf.Deg2Rad);
			return new Vector3(Screen.width * 0.5f + p.x * f / p.z, Screen.height * 0.5f + p.y * f / p.z, p.z);
		}
	}
}
