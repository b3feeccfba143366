// Stand-in for Unity's audio, rendering and GUI types: plain data holders (nothing is heard or drawn).
using System.Collections.Generic;

namespace UnityEngine
{
	/// <summary>
	/// Play only sets isPlaying, which stays true until Stop; PlayClipAtPoint and DrawTexture do
	/// nothing here, whereas Unity plays the clip and draws the texture.
	/// </summary>
	public class AudioClip : Object { }

	public class AudioSource : Behaviour
	{
		public AudioClip clip;
		public float volume = 1f;
		public bool isPlaying { get; private set; }
		public void Play() => isPlaying = true;
		public void Stop() => isPlaying = false;

		public static void PlayClipAtPoint(AudioClip clip, Vector3 position) { }
		public static void PlayClipAtPoint(AudioClip clip, Vector3 position, float volume) { }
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

	public class Material : Object { }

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
	}

	public class GUIText : Behaviour { }

	public static class GUI
	{
		public static Color color = Color.white;
		public static int depth;
		public static void DrawTexture(Rect position, Texture image) { }
	}

	public class AnimationCurve { }
}
