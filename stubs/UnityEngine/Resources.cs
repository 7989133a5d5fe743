// Stand-in for UnityEngine.Resources: assets registered by the start program by path, the data
// files of the game's Resources folder (next to the program) as TextAssets, and a search of every
// object held.
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;

namespace UnityEngine
{
	public static class Resources
	{
		static readonly Dictionary<string, Object> assets = new Dictionary<string, Object>();

		public static void Register(string path, Object asset)
		{
			if (asset is GameObject go) Engine.MakeAsset(go);
			assets[path] = asset;
		}

		public static Object Load(string path)
		{
			if (assets.TryGetValue(path, out Object found)) return found;
			string dir = Path.Combine(AppContext.BaseDirectory, "Resources");
			foreach (string ext in new[] { ".txt", ".json", ".csv", ".bytes", "" })
			{
				string file = Path.Combine(dir, path + ext);
				if (File.Exists(file)) return assets[path] = new TextAsset(File.ReadAllText(file)) { name = Path.GetFileNameWithoutExtension(file) };
			}
			return null;
		}

		public static Object Load(string path, Type type)
		{
			Object o = Load(path);
			if (o is GameObject go && typeof(Component).IsAssignableFrom(type)) return go.GetComponent(type);
			return type.IsInstanceOfType(o) ? o : null;
		}

		public static T Load<T>(string path) where T : Object { return (T)Load(path, typeof(T)); }

		/// <summary>Every object of the type the engine holds, inactive ones and registered assets included.</summary>
		public static T[] FindObjectsOfTypeAll<T>() where T : Object
		{
			return Engine.SceneObjects().Cast<Object>().Concat(assets.Values).OfType<T>().ToArray();
		}
	}
}
