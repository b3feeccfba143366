// Stand-in for Unity's MonoBehaviour, coroutines and yield instructions: run by Engine's frame loop.
using System;
using System.Collections;
using System.Collections.Generic;

namespace UnityEngine
{
	public class YieldInstruction { }
	public class CustomYieldInstruction : IEnumerator
	{
		public virtual bool keepWaiting => false;
		public object Current => null;
		public bool MoveNext() => keepWaiting;
		public void Reset() { }
	}
	public sealed class WaitForSeconds : YieldInstruction
	{
		internal float seconds;
		public WaitForSeconds(float seconds) { this.seconds = seconds; }
	}
	public sealed class WaitForSecondsRealtime : CustomYieldInstruction
	{
		float until;
		public WaitForSecondsRealtime(float time) { until = Time.realtimeSinceStartup + time; }
		public override bool keepWaiting => Time.realtimeSinceStartup < until;
	}
	public sealed class WaitForEndOfFrame : YieldInstruction { }
	public sealed class WaitForFixedUpdate : YieldInstruction { }

	public class AsyncOperation : YieldInstruction
	{
		public bool isDone { get; internal set; }
		public float progress { get; internal set; }
		public bool allowSceneActivation = true;
		public int priority;
	}

	public sealed class Coroutine : YieldInstruction
	{
		internal MonoBehaviour owner;
		internal IEnumerator routine;
		internal string methodName;
		internal bool done;
		internal object waitOn;       // Coroutine / AsyncOperation / IEnumerator (custom yield)
		internal double resumeAt;      // Time.time for WaitForSeconds
		internal int steppedFrame = -1;
		internal Coroutine waiter;    // parent waiting for this one
	}

	public class MonoBehaviour : Behaviour
	{
		internal bool awoken, started, onEnabledCalled;
		internal readonly List<Coroutine> coroutines = new List<Coroutine>();
		public bool useGUILayout = true;

		public Coroutine StartCoroutine(IEnumerator routine) => Engine.StartRoutine(this, routine, null);
		public Coroutine StartCoroutine(string methodName) => StartCoroutine(methodName, null);
		public Coroutine StartCoroutine(string methodName, object value)
		{
			object r = Engine.Invoke(this, methodName, value);
			return r is IEnumerator e ? Engine.StartRoutine(this, e, methodName) : null;
		}
		public Coroutine StartCoroutine_Auto(IEnumerator routine) => StartCoroutine(routine);

		public void StopCoroutine(string methodName)
		{
			foreach (Coroutine c in coroutines.ToArray()) if (c.methodName == methodName) Engine.StopRoutine(c);
		}
		public void StopCoroutine(IEnumerator routine)
		{
			foreach (Coroutine c in coroutines.ToArray()) if (c.routine == routine) Engine.StopRoutine(c);
		}
		public void StopCoroutine(Coroutine routine) { if (routine != null && routine.owner == this) Engine.StopRoutine(routine); }
		public void StopAllCoroutines() { foreach (Coroutine c in coroutines.ToArray()) Engine.StopRoutine(c); }

		public void Invoke(string methodName, float time) => Engine.timers.Add(new Engine.Timer { owner = this, name = methodName, due = Time.now + time, rate = -1 });
		public void InvokeRepeating(string methodName, float time, float repeatRate) => Engine.timers.Add(new Engine.Timer { owner = this, name = methodName, due = Time.now + time, rate = repeatRate });
		public void CancelInvoke() => Engine.timers.RemoveAll(t => t.owner == this);
		public void CancelInvoke(string methodName) => Engine.timers.RemoveAll(t => t.owner == this && t.name == methodName);
		public bool IsInvoking() => Engine.timers.Exists(t => t.owner == this);
		public bool IsInvoking(string methodName) => Engine.timers.Exists(t => t.owner == this && t.name == methodName);

		public static void print(object message) => Debug.Log(message);
	}
}
