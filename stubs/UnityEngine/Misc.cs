// Stand-in for Unity's audio, rendering and GUI types: plain data holders (nothing is heard or drawn).
using System.Collections.Generic;

namespace UnityEngine
{
	public class AudioClip : Object { }

	public class AudioSource : Behaviour
	{
		public AudioClip clip;
		public float volume = 1f;
		public bool isPlaying { get; private set; }
		public void Play() => isPlaying = true;
		public void Stop() => isPlaying = false;

		// Recorded: every clip played at a point (clip, position, volume).
		public static readonly List<(AudioClip clip, Vector3 position, float volume)> ClipsPlayed = new List<(AudioClip, Vector3, float)>();
		public static void PlayClipAtPoint(AudioClip clip, Vector3 position) => PlayClipAtPoint(clip, position, 1f);
		public static void PlayClipAtPoint(AudioClip clip, Vector3 position, float volume) => ClipsPlayed.Add((clip, position, volume));
	}

	public class AudioListener : Behaviour
	{
		public static float volume = 1f;
	}

	public class Texture : Object { }
	public class Texture2D : Texture
	{
		public Texture2D(int width, int height) { }
	}

	public class Material : Object
	{
		public Color color = Color.white;
	}

	public class Renderer : Component
	{
		public bool enabled = true;
		public Material material;
	}
	public class SkinnedMeshRenderer : Renderer { }

	public class LineRenderer : Renderer
	{
		readonly Dictionary<int, Vector3> points = new Dictionary<int, Vector3>();
		public void SetPosition(int index, Vector3 position) => points[index] = position;
		public Vector3 GetPosition(int index) => points.TryGetValue(index, out Vector3 p) ? p : Vector3.zero;
	}

	public class GUIText : Behaviour
	{
		public string text = "";
	}

	public static class GUI
	{
		public static Color color = Color.white;
		public static int depth;
		public static void DrawTexture(Rect position, Texture image) { }
	}

	public class AnimationCurve { }
}
