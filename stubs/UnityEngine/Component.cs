// Stand-in for UnityEngine.Component and Behaviour: a part of a GameObject, and one that can be enabled.
using System;

namespace UnityEngine
{
	public class Component : Object
	{
		[NonSerialized] internal GameObject _gameObject;

		public GameObject gameObject { get { return _gameObject; } internal set { _gameObject = value; } }
		public Transform transform { get { return _gameObject.transform; } }

		public T GetComponent<T>() { return _gameObject.GetComponent<T>(); }
		public T GetComponentInChildren<T>(bool includeInactive = false) { return _gameObject.GetComponentInChildren<T>(includeInactive); }
		public T[] GetComponentsInChildren<T>(bool includeInactive = false) { return _gameObject.GetComponentsInChildren<T>(includeInactive); }
		/// <summary>
		/// Any string is just compared here; Unity logs an error for a tag that is not defined.
		/// </summary>
		public bool CompareTag(string t) { return _gameObject.tag == t; }
	}

	public class Behaviour : Component
	{
		bool _enabled = true;
		[NonSerialized] internal bool awoken, started, onEnableCalled;

		public bool enabled
		{
			get { return _enabled; }
			set
			{
				if (_enabled == value) return;
				_enabled = value;
				if (gameObject != null && gameObject.activeInHierarchy && !Engine.loading && !gameObject.isAsset)
				{
					if (value) Engine.Enable(this); else Engine.Disable(this);
				}
			}
		}

		public bool isActiveAndEnabled { get { return _enabled && gameObject.activeInHierarchy; } }
	}
}
