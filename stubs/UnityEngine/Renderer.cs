// Stands in for UnityEngine.Renderer and Material: hold their state, draw nothing.
namespace UnityEngine
{
	public class Material : Object
	{
		public Vector2 mainTextureOffset { get; set; }
	}

	public class Renderer : Component
	{
		public bool enabled { get; set; } = true;
		public Material sharedMaterial { get; set; } = new Material();
		public Material material { get => sharedMaterial; set => sharedMaterial = value; }
	}
}
