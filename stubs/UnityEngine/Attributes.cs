// Stand-in for UnityEngine's inspector attributes: Header, Space, SerializeField, AddComponentMenu.
using System;

namespace UnityEngine
{
	public class HeaderAttribute : Attribute
	{
		public readonly string header;
		public HeaderAttribute(string header) { this.header = header; }
	}

	public class SpaceAttribute : Attribute
	{
		public readonly float height;
		public SpaceAttribute(float height) { this.height = height; }
	}

	/// <summary>A private field the engine keeps and copies like a public one.</summary>
	public sealed class SerializeField : Attribute { }

	public sealed class AddComponentMenu : Attribute
	{
		public readonly string componentMenu;
		public AddComponentMenu(string menuName) { componentMenu = menuName; }
	}
}
