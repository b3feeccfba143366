// Stand-in for Unity's SceneManagement namespace (the game only imports it): one empty type so that the namespace exists.
namespace UnityEngine.SceneManagement
{
	public static class SceneManager { }
}
