// Stand-in for Unity's Animator (no controller assets: parameters and one named current state per layer)
// and ParticleSystem (playing flag only).
using System.Collections.Generic;

namespace UnityEngine
{
	public class Animator : Behaviour
	{
		struct State { public string name; public float enteredAt; public bool timed; }

		readonly Dictionary<string, object> parameters = new Dictionary<string, object>();
		readonly Dictionary<int, State> layers = new Dictionary<int, State>();
		readonly Dictionary<int, float> weights = new Dictionary<int, float>();
		public float speed = 1f;
		public bool applyRootMotion;
		public RuntimeAnimatorController runtimeAnimatorController;

		State Layer(int layer)
		{
			if (layer < 0) layer = 0;
			if (!layers.TryGetValue(layer, out State s)) s = new State { name = "idle" };
			// A state entered by Play / CrossFade that no true bool holds goes back to idle after 1 s.
			if (s.timed && !GetBool(s.name) && Time.time - s.enteredAt >= 1f - 1e-4f)
				s = new State { name = "idle", enteredAt = s.enteredAt + 1f };
			layers[layer] = s;
			return s;
		}
		void Enter(string state, int layer, bool timed) =>
			layers[layer < 0 ? 0 : layer] = new State { name = state, enteredAt = Time.time, timed = timed };

		public void Play(string stateName) => Enter(stateName, 0, true);
		public void Play(string stateName, int layer) => Enter(stateName, layer, true);
		public void Play(string stateName, int layer, float normalizedTime) => Enter(stateName, layer, true);
		public void CrossFade(string stateName, float transitionDuration) => Enter(stateName, 0, true);
		public void CrossFade(string stateName, float transitionDuration, int layer) => Enter(stateName, layer, true);
		public void CrossFade(string stateName, float transitionDuration, int layer, float normalizedTime) => Enter(stateName, layer, true);

		public void SetBool(string name, bool value)
		{
			parameters[name] = value;
			if (value) Enter(name, 0, false);
			else if (Layer(0).name == name) Enter("idle", 0, false);
		}
		public bool GetBool(string name) => parameters.TryGetValue(name, out object v) && v is bool b && b;
		public void SetFloat(string name, float value) => parameters[name] = value;
		public void SetFloat(string name, float value, float dampTime, float deltaTime) => parameters[name] = value;
		public float GetFloat(string name) => parameters.TryGetValue(name, out object v) && v is float f ? f : 0f;
		public void SetInteger(string name, int value) => parameters[name] = value;
		public int GetInteger(string name) => parameters.TryGetValue(name, out object v) && v is int i ? i : 0;
		public void SetTrigger(string name) => parameters[name] = "trigger";
		public void ResetTrigger(string name) => parameters.Remove(name);

		public static int StringToHash(string name) => name == null ? 0 : name.GetHashCode();
		public void SetLayerWeight(int layer, float weight) => weights[layer] = weight;
		public float GetLayerWeight(int layer) => weights.TryGetValue(layer, out float w) ? w : (layer == 0 ? 1f : 0f);

		public AnimatorStateInfo GetCurrentAnimatorStateInfo(int layer)
		{
			State s = Layer(layer);
			return new AnimatorStateInfo(s.name, Time.time - s.enteredAt);
		}
		public AnimatorClipInfo[] GetCurrentAnimatorClipInfo(int layer) =>
			new[] { new AnimatorClipInfo { clip = new AnimationClip { name = Layer(layer).name } } };
	}

	public struct AnimatorStateInfo
	{
		readonly string stateName;
		readonly float elapsed;
		internal AnimatorStateInfo(string name, float elapsed) { stateName = name; this.elapsed = elapsed; }
		public bool IsName(string name) => stateName == name || (stateName != null && name.EndsWith("." + stateName));
		public int shortNameHash => Animator.StringToHash(stateName);
		public float normalizedTime => elapsed;
		public float length => 1f;
	}

	public struct AnimatorClipInfo
	{
		public AnimationClip clip { get; internal set; }
		public float weight => 1f;
	}

	public class AnimationClip : Object
	{
		public float length = 1f;
	}

	public class RuntimeAnimatorController : Object { }

	public class ParticleSystem : Component
	{
		public bool isPlaying { get; private set; }
		public bool isStopped => !isPlaying;
		public bool loop = true;
		public bool playOnAwake = true;
		public bool enableEmission = true;
		public float duration = 1f, startDelay, startLifetime = 1f, startSpeed = 1f, startSize = 1f, emissionRate = 10f;
		public Color startColor = Color.white;
		public int particleCount => 0;
		public void Play() => Play(true);
		public void Play(bool withChildren)
		{
			isPlaying = true;
			if (withChildren) foreach (ParticleSystem p in GetComponentsInChildren<ParticleSystem>()) p.isPlaying = true;
		}
		public void Stop() => Stop(true);
		public void Stop(bool withChildren)
		{
			isPlaying = false;
			if (withChildren) foreach (ParticleSystem p in GetComponentsInChildren<ParticleSystem>()) p.isPlaying = false;
		}
		public void Pause() => isPlaying = false;
		public void Clear() { }
		public void Emit(int count) { }
	}
}
