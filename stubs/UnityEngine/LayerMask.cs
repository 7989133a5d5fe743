// Stand-in for UnityEngine's LayerMask: the names of the engine's built-in layers.
using System;

namespace UnityEngine
{
	public struct LayerMask
	{
		static readonly string[] names = { "Default", "TransparentFX", "Ignore Raycast", "", "Water", "UI" };

		/// <summary>The layer's number, or -1 for a name no layer has.</summary>
		public static int NameToLayer(string layerName)
		{
			return string.IsNullOrEmpty(layerName) ? -1 : Array.IndexOf(names, layerName);
		}
	}
}
