// Stands in for UnityEngine.Resources: text files from Resources/ beside the binaries, registered prefabs, else a blank placeholder.
using System;
using System.IO;
using System.Linq;

namespace UnityEngine
{
	public static class Resources
	{
		public static T Load<T>(string path) where T : Object => Load(path) as T;
		public static Object Load(string path)
		{
			var file = FindFile(Path.Combine(AppContext.BaseDirectory, "Resources"), path.Split('/'), 0);
			if (file != null) return new TextAsset(File.ReadAllText(file)) { name = Path.GetFileNameWithoutExtension(file) };
			if (Engine.prefabs.TryGetValue(path, out var o)) return o;
			// A path with no file or prefab gives a cached empty GameObject here, whereas Unity
			// returns null.
			bool mode = Engine.AssetMode;
			Engine.AssetMode = true;
			var g = new GameObject(path.Split('/').Last());
			Engine.AssetMode = mode;
			return Engine.prefabs[path] = g;
		}
		static string FindFile(string dir, string[] parts, int i)
		{
			if (!Directory.Exists(dir)) return null;
			if (i == parts.Length - 1)
			{
				var files = Directory.GetFiles(dir).Where(f => string.Equals(Path.GetFileNameWithoutExtension(f), parts[i], StringComparison.OrdinalIgnoreCase)).OrderBy(f => Path.GetExtension(f) == ".txt" ? 0 : 1);
				return files.FirstOrDefault();
			}
			foreach (var d in Directory.GetDirectories(dir))
				if (string.Equals(Path.GetFileName(d), parts[i], StringComparison.OrdinalIgnoreCase) && FindFile(d, parts, i + 1) is string f) return f;
			return null;
		}
		/// <summary>
		/// Finishes at once and frees nothing.
		/// </summary>
		public static AsyncOperation UnloadUnusedAssets() => new AsyncOperation { isDone = true, progress = 1f };
	}
}
