// Stand-in for Unity's Animator (no controller assets: bool parameters and one named current state per
// layer) and ParticleSystem (a playing flag: a played effect stops by itself once its duration has
// passed, unless the scene marks it looping, as the engine's one-shot effects do).
using System.Collections.Generic;

namespace UnityEngine
{
	public class Animator : Behaviour
	{
		struct State { public string name; public float enteredAt; public bool timed; }

		readonly Dictionary<string, bool> bools = new Dictionary<string, bool>();
		readonly Dictionary<int, State> layers = new Dictionary<int, State>();
		readonly Dictionary<int, float> weights = new Dictionary<int, float>();

		// "idle" at first; a state entered by Play / CrossFade that no true bool holds goes back to idle after 1 s.
		State Layer(int layer)
		{
			if (!layers.TryGetValue(layer, out State s)) s = new State { name = "idle" };
			if (s.timed && !GetBool(s.name) && Time.time - s.enteredAt >= 1f - 1e-4f)
				s = new State { name = Held(layer), enteredAt = s.enteredAt + 1f };
			return layers[layer] = s;
		}
		void Enter(string state, int layer, bool timed) =>
			layers[layer] = new State { name = state, enteredAt = Time.time, timed = timed };

		public void Play(string stateName) => Enter(stateName, 0, true);
		public void Play(string stateName, int layer, float normalizedTime) => Enter(stateName, layer < 0 ? 0 : layer, true);
		public void CrossFade(string stateName, float transitionDuration) => Enter(stateName, 0, true);
		public void CrossFade(string stateName, float transitionDuration, int layer) => Enter(stateName, layer < 0 ? 0 : layer, true);

		// The layer of each bool's state, as a controller asset would set it (the scene fills it); 0 when absent.
		public readonly Dictionary<string, int> boolLayers = new Dictionary<string, int>();
		int LayerOf(string name) => boolLayers.TryGetValue(name, out int l) ? l : 0;
		// The state a layer goes back to: the last true bool of that layer, else idle.
		string Held(int layer)
		{
			string held = "idle";
			foreach (KeyValuePair<string, bool> b in bools)
				if (b.Value && LayerOf(b.Key) == layer) held = b.Key;
			return held;
		}

		// True enters the state of that name on its layer; false leaves it for a state still held, else idle.
		public void SetBool(string name, bool value)
		{
			int layer = LayerOf(name);
			bools.Remove(name);
			if (value) { bools[name] = true; Enter(name, layer, false); }
			else { bools[name] = false; if (Layer(layer).name == name) Enter(Held(layer), layer, false); }
		}
		public bool GetBool(string name) => bools.TryGetValue(name, out bool b) && b;

		public void SetLayerWeight(int layer, float weight) => weights[layer] = weight;

		public AnimatorStateInfo GetCurrentAnimatorStateInfo(int layer) => new AnimatorStateInfo(Layer(layer).name);
		public AnimatorClipInfo[] GetCurrentAnimatorClipInfo(int layer) =>
			new[] { new AnimatorClipInfo { clip = new AnimationClip { name = Layer(layer).name } } };
	}

	public struct AnimatorStateInfo
	{
		readonly string stateName;
		internal AnimatorStateInfo(string name) { stateName = name; }
		public bool IsName(string name) => stateName == name;
	}

	public struct AnimatorClipInfo
	{
		public AnimationClip clip { get; internal set; }
	}

	public class AnimationClip : Object { }

	public class ParticleSystem : Component
	{
		// Seconds of game time one play lasts; the scene may set it, or mark the effect looping.
		public float duration = 5f;
		public bool loop;
		bool playing;
		float playedAt;
		public bool isPlaying => playing && (loop || Time.time - playedAt < duration);
		public void Play() { playing = true; playedAt = Time.time; }
		public void Stop() => playing = false;
	}
}
