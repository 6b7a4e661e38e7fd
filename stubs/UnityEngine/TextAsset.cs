// Stands in for UnityEngine.TextAsset: a text file loaded by Resources.Load.
namespace UnityEngine
{
	public class TextAsset : Object
	{
		public string text { get; }
		public TextAsset(string text) { this.text = text; }
	}
}
