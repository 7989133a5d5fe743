// The stand-in engine's own part (no Unity type): the scene's objects, the lifecycle calls and the
// frame loop that a start program drives. A script's exception is printed and the frame goes on.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;

namespace UnityEngine
{
	public static class Engine
	{
		internal class Invocation { public string method; public double at; public float rate; }

		static readonly List<GameObject> objects = new List<GameObject>();
		static readonly List<Component> components = new List<Component>();
		static readonly List<KeyValuePair<Object, double>> toDestroy = new List<KeyValuePair<Object, double>>();
		static readonly Dictionary<(Type, string), MethodInfo> methods = new Dictionary<(Type, string), MethodInfo>();
		internal static bool loading;
		internal static double now;

		public static bool QuitRequested { get; internal set; }

		/// <summary>Prints one line of what the device shows or plays.</summary>
		public static void Out(string line)
		{
			Console.Out.WriteLine(line);
			Console.Out.Flush();
		}

		internal static void Register(GameObject go) { objects.Add(go); }
		internal static void RegisterComponent(Component c) { components.Add(c); }

		/// <summary>The scene's objects, active or not, in the order they were made.</summary>
		public static IEnumerable<GameObject> Objects { get { return SceneObjects(); } }

		internal static IEnumerable<GameObject> SceneObjects() { return objects.Where(g => !g.destroyed && !g.isAsset).ToArray(); }

		internal static List<Component> ActiveComponents(Type type)
		{
			return components.Where(c => type.IsInstanceOfType(c) && !c.destroyed && !c.gameObject.isAsset && c.gameObject.activeInHierarchy).ToList();
		}

		/// <summary>While the scene is built no script runs; EndLoad wakes the scene as the engine does when it has loaded one.</summary>
		public static void BeginLoad() { loading = true; }

		public static void EndLoad()
		{
			loading = false;
			foreach (GameObject go in SceneObjects().Where(g => g.transform.parent == null)) Awaken(go);
		}

		/// <summary>Makes an object and its children an asset (a prefab): never in the scene, never run.</summary>
		public static GameObject MakeAsset(GameObject go)
		{
			foreach (Transform t in go.GetComponentsInChildren<Transform>(true)) t.gameObject.isAsset = true;
			return go;
		}

		internal static MethodInfo FindMethod(Type type, string name)
		{
			if (methods.TryGetValue((type, name), out MethodInfo found)) return found;
			for (Type t = type; t != null && found == null; t = t.BaseType)
				found = t.GetMethods(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly)
					.FirstOrDefault(m => m.Name == name && m.GetParameters().Length <= 1 && !m.IsGenericMethod);
			return methods[(type, name)] = found;
		}

		internal static object Call(object target, MethodInfo m, object[] args = null)
		{
			try { return m.Invoke(target, args ?? (m.GetParameters().Length == 1 ? new object[] { null } : null)); }
			catch (TargetInvocationException e) { Report(e.InnerException); }
			catch (Exception e) { Report(e); }
			return null;
		}

		internal static void Report(Exception e)
		{
			string where = e.TargetSite == null ? "" : " (at " + e.TargetSite.DeclaringType?.Name + "." + e.TargetSite.Name + ")";
			Out("exception: " + e.GetType().Name + ": " + e.Message + where);
		}

		static object Message(Component c, string name)
		{
			MethodInfo m = FindMethod(c.GetType(), name);
			return m == null ? null : Call(c, m);
		}

		static IEnumerable<GameObject> Subtree(GameObject go) { return go.GetComponentsInChildren<Transform>(true).Select(t => t.gameObject); }

		internal static void Awaken(GameObject root)
		{
			foreach (GameObject go in Subtree(root).ToArray())
				if (go.activeInHierarchy && !go.destroyed)
					foreach (Component c in go.components.ToArray()) Awaken(c);
		}

		internal static void Awaken(Component c)
		{
			var b = c as Behaviour;
			if (b == null || b.destroyed || !b.gameObject.activeInHierarchy) return;
			if (!b.awoken)
			{
				b.awoken = true;
				Message(b, "Awake");
			}
			if (b.enabled && !b.onEnableCalled && b.gameObject.activeInHierarchy) Enable(b);
		}

		internal static void Enable(Behaviour b)
		{
			if (!b.awoken) { Awaken(b); return; }
			b.onEnableCalled = true;
			Message(b, "OnEnable");
		}

		internal static void Disable(Behaviour b)
		{
			if (!b.onEnableCalled) return;
			b.onEnableCalled = false;
			Message(b, "OnDisable");
		}

		/// <summary>Applies a change of activity or parent, then runs OnEnable/OnDisable where it turned an object on or off.</summary>
		internal static void ChangeActivity(GameObject go, Action change)
		{
			GameObject[] tree = Subtree(go).ToArray();
			bool[] before = tree.Select(g => g.activeInHierarchy).ToArray();
			change();
			if (loading || go.isAsset) return;
			for (int i = 0; i < tree.Length; i++)
			{
				bool after = tree[i].activeInHierarchy;
				if (after == before[i]) continue;
				foreach (Component c in tree[i].components.ToArray())
				{
					if (after) Awaken(c);
					else if (c is Behaviour b)
					{
						Disable(b);
						if (b is MonoBehaviour mb) mb.StopAllCoroutines();
					}
				}
			}
		}

		internal static void ScheduleDestroy(Object obj, float t) { toDestroy.Add(new KeyValuePair<Object, double>(obj, now + t)); }

		internal static void DestroyNow(Object obj)
		{
			if (obj.destroyed) return;
			if (obj is GameObject go)
			{
				foreach (GameObject g in Subtree(go).Reverse().ToArray())
				{
					foreach (Component c in g.components.ToArray()) DestroyComponent(c);
					g.destroyed = true;
				}
				go.transform.AttachTo(null);
			}
			else if (obj is Component c && !(c is Transform))
			{
				DestroyComponent(c);
				c.gameObject.components.Remove(c);
			}
			else obj.destroyed = true;
		}

		static void DestroyComponent(Component c)
		{
			if (c is Behaviour b)
			{
				Disable(b);
				if (b is MonoBehaviour mb) { mb.StopAllCoroutines(); mb.CancelInvoke(); }
				if (b.awoken) Message(b, "OnDestroy");
			}
			c.destroyed = true;
		}

		static IEnumerable<Behaviour> Running()
		{
			return components.OfType<Behaviour>().Where(b => !b.destroyed && b.awoken && b.enabled && !b.gameObject.isAsset && b.gameObject.activeInHierarchy).ToArray();
		}

		static void Each(string message)
		{
			foreach (Behaviour b in Running()) if (b.started && !b.destroyed && b.enabled && b.gameObject.activeInHierarchy) Message(b, message);
		}

		/// <summary>Runs a coroutine to its next yield and records what it waits for.</summary>
		internal static void Advance(Coroutine co)
		{
			while (!co.done)
			{
				IEnumerator top = co.stack.Peek();
				bool moved;
				try { moved = top.MoveNext(); }
				catch (Exception e) { Report(e); moved = false; co.stack.Clear(); }
				if (!moved)
				{
					if (co.stack.Count > 0) co.stack.Pop();
					if (co.stack.Count == 0) { co.done = true; co.owner.coroutines.Remove(co); }
					continue;
				}
				object current = top.Current;
				co.waitingFor = current;
				co.resumeAt = Time.frameCount;
				if (current is IEnumerator nested) { co.stack.Push(nested); continue; }
				if (current is WaitForSeconds w) co.resumeAt = now + w.seconds;
				if (current is Coroutine other && other.done) continue;
				co.lastFrame = Time.frameCount;
				return;
			}
		}

		static void ResumeCoroutines(bool endOfFrame)
		{
			foreach (MonoBehaviour mb in components.OfType<MonoBehaviour>().Where(m => m.coroutines.Count > 0).ToArray())
				foreach (Coroutine co in mb.coroutines.ToArray())
				{
					if (co.done || mb.destroyed || (co.waitingFor is WaitForEndOfFrame) != endOfFrame) continue;
					if (co.waitingFor is WaitForSeconds ? now + 1e-6 < co.resumeAt : co.lastFrame == Time.frameCount && !endOfFrame) continue;
					if (co.waitingFor is Coroutine other && !other.done) continue;
					Advance(co);
				}
		}

		static void RunInvocations()
		{
			foreach (MonoBehaviour mb in components.OfType<MonoBehaviour>().Where(m => m.invocations.Count > 0 && !m.destroyed).ToArray())
				foreach (Invocation inv in mb.invocations.ToArray())
				{
					if (now + 1e-6 < inv.at || !mb.invocations.Contains(inv)) continue;
					if (inv.rate < 0f) mb.invocations.Remove(inv); else inv.at += inv.rate;
					MethodInfo m = FindMethod(mb.GetType(), inv.method);
					if (m == null) Debug.LogError("no method '" + inv.method + "' on " + mb.GetType().Name + " to invoke");
					else Call(mb, m);
				}
		}

		/// <summary>One frame: Start where due, Update, invokes, coroutines, LateUpdate, OnGUI, end of frame, destroys.</summary>
		public static void Step()
		{
			Time.frameCount++;
			// Every frame lasts exactly 1/60 second of unscaled time here, and
			// realtimeSinceStartup moves by that same step, whereas Unity measures the real time
			// each frame took.
			Time.unscaledDeltaTime = 1f / 60f;
			Time.deltaTime = Time.unscaledDeltaTime * Time.timeScale;
			now += Time.deltaTime;
			Time.realtimeSinceStartup += Time.unscaledDeltaTime;
			foreach (Behaviour b in Running().Where(b => !b.started))
			{
				if (b.destroyed || !b.enabled || !b.gameObject.activeInHierarchy) continue;
				b.started = true;
				if (Message(b, "Start") is IEnumerator routine && b is MonoBehaviour mb) mb.StartCoroutine(routine);
			}
			Each("Update");
			RunInvocations();
			ResumeCoroutines(false);
			Each("LateUpdate");
			GUI.BeginFrame();
			// OnGUI runs once per frame here; Unity calls it several times a frame, once for each
			// GUI event such as layout and repaint.
			Each("OnGUI");
			GUI.EndFrame();
			ResumeCoroutines(true);
			foreach (var d in toDestroy.Where(d => d.Value <= now + 1e-6).ToArray())
			{
				toDestroy.Remove(d);
				if (d.Key) DestroyNow(d.Key);
			}
			objects.RemoveAll(g => g.destroyed);
			components.RemoveAll(c => c.destroyed);
			Input.EndFrame();
		}

		/// <summary>The player quits: OnApplicationQuit on every running script.</summary>
		public static void Quit() { Each("OnApplicationQuit"); }

		internal static void RequestQuit()
		{
			QuitRequested = true;
			Out("quit");
		}
	}
}
