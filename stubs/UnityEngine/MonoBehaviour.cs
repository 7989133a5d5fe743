// Stand-in for UnityEngine.MonoBehaviour: coroutines, Invoke and InvokeRepeating, run by Engine's frames.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Reflection;

namespace UnityEngine
{
	public class YieldInstruction { }

	public sealed class WaitForSeconds : YieldInstruction
	{
		internal readonly float seconds;
		public WaitForSeconds(float seconds) { this.seconds = seconds; }
	}

	public sealed class WaitForEndOfFrame : YieldInstruction { }

	public sealed class Coroutine : YieldInstruction
	{
		internal readonly Stack<IEnumerator> stack = new Stack<IEnumerator>();
		internal readonly MonoBehaviour owner;
		internal readonly string methodName;
		internal object waitingFor;
		internal double resumeAt;
		internal int lastFrame = -1;
		internal bool done;

		internal Coroutine(MonoBehaviour owner, IEnumerator routine, string methodName)
		{
			this.owner = owner;
			this.methodName = methodName;
			stack.Push(routine);
		}
	}

	public class MonoBehaviour : Behaviour
	{
		[NonSerialized] internal List<Coroutine> coroutines = new List<Coroutine>();
		[NonSerialized] internal List<Engine.Invocation> invocations = new List<Engine.Invocation>();

		public bool useGUILayout = true;

		public static void print(object message) { Debug.Log(message); }

		public Coroutine StartCoroutine(IEnumerator routine) { return StartCoroutine(routine, null); }

		Coroutine StartCoroutine(IEnumerator routine, string methodName)
		{
			if (!gameObject.activeInHierarchy)
			{
				Debug.LogError("Coroutine couldn't be started because the the game object '" + gameObject.name + "' is inactive!");
				return null;
			}
			var co = new Coroutine(this, routine, methodName);
			coroutines.Add(co);
			Engine.Advance(co);
			return co;
		}

		public Coroutine StartCoroutine(string methodName, object value = null)
		{
			MethodInfo m = Engine.FindMethod(GetType(), methodName);
			if (m == null) { Debug.LogError("Coroutine '" + methodName + "' couldn't be started!"); return null; }
			var routine = (IEnumerator)m.Invoke(this, m.GetParameters().Length == 0 ? null : new[] { value });
			return StartCoroutine(routine, methodName);
		}

		public void StopCoroutine(string methodName) { Stop(c => c.methodName == methodName); }
		public void StopCoroutine(IEnumerator routine) { Stop(c => c.stack.Contains(routine)); }
		public void StopCoroutine(Coroutine routine) { Stop(c => c == routine); }
		public void StopAllCoroutines() { Stop(c => true); }

		void Stop(Predicate<Coroutine> which)
		{
			foreach (Coroutine c in coroutines.ToArray()) if (which(c)) c.done = true;
			coroutines.RemoveAll(c => c.done);
		}

		public void Invoke(string methodName, float time) { InvokeRepeating(methodName, time, -1f); }

		public void InvokeRepeating(string methodName, float time, float repeatRate)
		{
			invocations.Add(new Engine.Invocation { method = methodName, at = Engine.now + time, rate = repeatRate });
		}

		public void CancelInvoke() { invocations.Clear(); }
		public void CancelInvoke(string methodName) { invocations.RemoveAll(i => i.method == methodName); }
		public bool IsInvoking(string methodName) { return invocations.Exists(i => i.method == methodName); }
		public bool IsInvoking() { return invocations.Count > 0; }
	}
}
