// Stand-in for Unity's SceneManagement namespace (the game only imports it): LoadScene goes the Application.LoadLevel way.
namespace UnityEngine.SceneManagement
{
	public static class SceneManager
	{
		public static void LoadScene(string sceneName) => Application.LoadLevel(sceneName);
	}
}
