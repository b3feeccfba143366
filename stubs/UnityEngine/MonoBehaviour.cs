// Stand-in for Unity's MonoBehaviour, coroutines and yield instructions: run by Engine's frame loop.
using System.Collections;
using System.Collections.Generic;

namespace UnityEngine
{
	public class YieldInstruction { }

	// Waits in scaled game time.
	public sealed class WaitForSeconds : YieldInstruction
	{
		internal float seconds;
		public WaitForSeconds(float seconds) { this.seconds = seconds; }
	}

	public class AsyncOperation : YieldInstruction
	{
		public bool isDone { get; internal set; }
		public float progress { get; internal set; }
	}

	public sealed class Coroutine : YieldInstruction
	{
		internal MonoBehaviour owner;
		internal IEnumerator routine;
		internal string methodName;
		internal bool done;
		internal object waitOn;       // a Coroutine or an AsyncOperation
		internal double resumeAt;     // game time, for WaitForSeconds
		internal int steppedFrame = -1;
		internal Coroutine waiter;    // the coroutine that waits for this one
	}

	public class MonoBehaviour : Behaviour
	{
		internal bool awoken, started, onEnabledCalled;
		internal readonly List<Coroutine> coroutines = new List<Coroutine>();

		// Runs to the first yield at once.
		public Coroutine StartCoroutine(IEnumerator routine) => Engine.StartRoutine(this, routine, null);
		public Coroutine StartCoroutine(string methodName) => StartCoroutine(methodName, null);
		public Coroutine StartCoroutine(string methodName, object value)
		{
			if (!Engine.Has(this, methodName, value != null))
			{
				Debug.Log("Coroutine '" + methodName + "' couldn't be started!");
				return null;
			}
			return Engine.Invoke(this, methodName, value) is IEnumerator e ? Engine.StartRoutine(this, e, methodName) : null;
		}

		// Stops those started by that name.
		public void StopCoroutine(string methodName)
		{
			foreach (Coroutine c in coroutines.ToArray()) if (c.methodName == methodName) Engine.StopRoutine(c);
		}
		public void StopAllCoroutines() { foreach (Coroutine c in coroutines.ToArray()) Engine.StopRoutine(c); }

		public static void print(object message) => Debug.Log(message);

		public void Invoke(string methodName, float time) =>
			Engine.timers.Add(new Engine.Timer { owner = this, name = methodName, due = Time.now + time });
		public void CancelInvoke(string methodName) => Engine.timers.RemoveAll(t => t.owner == this && t.name == methodName);
	}
}
