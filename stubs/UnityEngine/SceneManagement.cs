// Stand-in for Unity's SceneManager: loads through the same path as Application.LoadLevel.
namespace UnityEngine.SceneManagement
{
	public struct Scene
	{
		public string name { get; internal set; }
		public int buildIndex { get; internal set; }
	}

	public static class SceneManager
	{
		public static void LoadScene(string sceneName) => Application.LoadLevel(sceneName);
		public static AsyncOperation LoadSceneAsync(string sceneName) => Application.LoadLevelAsync(sceneName);
		public static Scene GetActiveScene() => new Scene { name = Application.loadedLevelName, buildIndex = Application.loadedLevel };
	}
}
