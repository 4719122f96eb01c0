// Stand-in for UnityEngine.Resources and AssetBundle: a prefab load gives a blank placeholder named after the path; art (textures, lightmaps) is not shipped, so its load finds nothing.
using System;
using System.Collections.Generic;
using System.IO;

namespace UnityEngine
{
	public static class Resources
	{
		static readonly Dictionary<(string, Type), Object> s_loaded = new Dictionary<(string, Type), Object>();

		public static Object Load(string path) => Load(path, typeof(GameObject));
		public static Object Load(string path, Type systemTypeInstance)
		{
			if (!s_loaded.TryGetValue((path, systemTypeInstance), out Object o) || o == null)
				s_loaded[(path, systemTypeInstance)] = o = Blanks.Loaded(path, systemTypeInstance);
			return o;
		}
		public static AsyncOperation UnloadUnusedAssets() => new AsyncOperation { m_done = true };
	}

	public class AssetBundle : Object
	{
		public static AssetBundle CreateFromFile(string path) => File.Exists(path) ? new AssetBundle { name = Path.GetFileNameWithoutExtension(path) } : null;
		public Object mainAsset => Resources.Load(name);
		public void Unload(bool unloadAllLoadedObjects) { }
	}
}
