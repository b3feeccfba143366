// Stand-in for Unity's audio, rendering, GUI and asset types: plain data holders (nothing is heard or drawn).
using System;
using System.Collections.Generic;

namespace UnityEngine
{
	public class AudioClip : Object
	{
		public float length = 1f;
	}

	public class AudioSource : Behaviour
	{
		public AudioClip clip;
		public float volume = 1f, pitch = 1f, time;
		public bool loop, mute, playOnAwake = true;
		public bool isPlaying { get; private set; }
		public void Play() => isPlaying = true;
		public void Play(ulong delay) => isPlaying = true;
		public void PlayDelayed(float delay) => isPlaying = true;
		public void Stop() => isPlaying = false;
		public void Pause() => isPlaying = false;
		public void UnPause() => isPlaying = true;
		public void PlayOneShot(AudioClip clip) { }
		public void PlayOneShot(AudioClip clip, float volumeScale) { }
		// Recorded: every clip played at a point (clip, position, volume).
		public static readonly List<(AudioClip clip, Vector3 position, float volume)> ClipsPlayed = new List<(AudioClip, Vector3, float)>();
		public static void PlayClipAtPoint(AudioClip clip, Vector3 position) => PlayClipAtPoint(clip, position, 1f);
		public static void PlayClipAtPoint(AudioClip clip, Vector3 position, float volume) => ClipsPlayed.Add((clip, position, volume));
	}

	public class AudioListener : Behaviour
	{
		public static float volume = 1f;
		public static bool pause;
	}

	public class Texture : Object
	{
		public int width = 1, height = 1;
	}
	public class Texture2D : Texture
	{
		public Texture2D() { }
		public Texture2D(int width, int height) { this.width = width; this.height = height; }
	}
	public class Shader : Object
	{
		public static Shader Find(string name) => new Shader { name = name };
	}

	public class Material : Object
	{
		public Color color = Color.white;
		public Texture mainTexture;
		public Vector2 mainTextureOffset, mainTextureScale = Vector2.one;
		public Shader shader;
		public Material() { }
		public Material(Material source) { name = source.name; color = source.color; mainTexture = source.mainTexture; shader = source.shader; }
		public Material(Shader shader) { this.shader = shader; }
		readonly Dictionary<string, object> props = new Dictionary<string, object>();
		public void SetColor(string n, Color c) { if (n == "_Color") color = c; else props[n] = c; }
		public Color GetColor(string n) => n == "_Color" ? color : props.TryGetValue(n, out object v) ? (Color)v : default;
		public void SetFloat(string n, float v) => props[n] = v;
		public float GetFloat(string n) => props.TryGetValue(n, out object v) ? (float)v : 0f;
		public void SetTexture(string n, Texture t) { if (n == "_MainTex") mainTexture = t; else props[n] = t; }
		public Texture GetTexture(string n) => n == "_MainTex" ? mainTexture : props.TryGetValue(n, out object v) ? (Texture)v : null;
		public bool HasProperty(string n) => true;
	}

	public class Renderer : Component
	{
		public bool enabled = true;
		Material[] mats = { new Material() };
		public Material material { get => mats.Length > 0 ? mats[0] : null; set { if (mats.Length == 0) mats = new Material[1]; mats[0] = value; } }
		public Material sharedMaterial { get => material; set => material = value; }
		public Material[] materials { get => mats; set => mats = value ?? new Material[0]; }
		public Material[] sharedMaterials { get => mats; set => mats = value ?? new Material[0]; }
		public bool isVisible => enabled && gameObject.activeInHierarchy;
		public int sortingOrder;
		public string sortingLayerName = "Default";
	}
	public class MeshRenderer : Renderer { }
	public class SkinnedMeshRenderer : Renderer { }
	public class SpriteRenderer : Renderer
	{
		public Sprite sprite;
		public Color color = Color.white;
	}
	public class Sprite : Object { }
	public class Mesh : Object { }
	public class MeshFilter : Component { public Mesh mesh, sharedMesh; }

	public class LineRenderer : Renderer
	{
		public int positionCount = 2;
		public float startWidth = 1, endWidth = 1;
		public Color startColor = Color.white, endColor = Color.white;
		public bool useWorldSpace = true;
		readonly Dictionary<int, Vector3> points = new Dictionary<int, Vector3>();
		public void SetPosition(int index, Vector3 p) => points[index] = p;
		public Vector3 GetPosition(int index) => points.TryGetValue(index, out Vector3 p) ? p : Vector3.zero;
		public void SetVertexCount(int count) => positionCount = count;
		public void SetWidth(float start, float end) { startWidth = start; endWidth = end; }
		public void SetColors(Color start, Color end) { startColor = start; endColor = end; }
	}

	public class TrailRenderer : Renderer { public float time = 5; }

	public class Light : Behaviour
	{
		public Color color = Color.white;
		public float intensity = 1f, range = 10f;
	}

	public enum TextAnchor { UpperLeft, UpperCenter, UpperRight, MiddleLeft, MiddleCenter, MiddleRight, LowerLeft, LowerCenter, LowerRight }

	public class GUIText : Behaviour
	{
		public string text = "";
		public Color color = Color.white;
		public Material material = new Material();
		public int fontSize;
		public Vector2 pixelOffset;
		public TextAnchor anchor;
	}

	public class GUITexture : Behaviour
	{
		public Texture texture;
		public Color color = Color.white;
		public Rect pixelInset;
	}

	public enum ScaleMode { StretchToFill, ScaleAndCrop, ScaleToFit }

	public static class GUI
	{
		public static Color color = Color.white;
		public static Color backgroundColor = Color.white;
		public static int depth;
		public static bool enabled = true;
		public static void DrawTexture(Rect position, Texture image) { }
		public static void DrawTexture(Rect position, Texture image, ScaleMode mode) { }
		public static void DrawTexture(Rect position, Texture image, ScaleMode mode, bool alphaBlend) { }
		public static void Label(Rect position, string text) { }
		public static bool Button(Rect position, string text) => false;
	}

	public struct Keyframe
	{
		public float time, value, inTangent, outTangent;
		public Keyframe(float time, float value) { this.time = time; this.value = value; inTangent = outTangent = 0; }
		public Keyframe(float time, float value, float inTangent, float outTangent) { this.time = time; this.value = value; this.inTangent = inTangent; this.outTangent = outTangent; }
	}

	// Piecewise linear between keys (the first key before, the last after).
	public class AnimationCurve
	{
		public Keyframe[] keys;
		public AnimationCurve(params Keyframe[] keys) { this.keys = keys ?? new Keyframe[0]; }
		public int length => keys.Length;
		public float Evaluate(float t)
		{
			if (keys.Length == 0) return 0;
			if (t <= keys[0].time) return keys[0].value;
			for (int i = 1; i < keys.Length; i++)
				if (t <= keys[i].time)
				{
					Keyframe a = keys[i - 1], b = keys[i];
					return b.time > a.time ? Mathf.Lerp(a.value, b.value, (t - a.time) / (b.time - a.time)) : b.value;
				}
			return keys[keys.Length - 1].value;
		}
		public static AnimationCurve Linear(float t0, float v0, float t1, float v1) => new AnimationCurve(new Keyframe(t0, v0), new Keyframe(t1, v1));
		public static AnimationCurve EaseInOut(float t0, float v0, float t1, float v1) => Linear(t0, v0, t1, v1);
	}

	public static class Resources
	{
		public static Object Load(string path) => null;
		public static T Load<T>(string path) where T : Object => null;
		public static void UnloadUnusedAssets() { }
	}

	public static class Handheld
	{
		public static int VibrateCount { get; private set; }
		public static void Vibrate() => VibrateCount++;
		internal static void ResetState() => VibrateCount = 0;
	}
}
