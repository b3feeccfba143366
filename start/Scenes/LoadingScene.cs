using UnityEngine;

// "loading": the first scene; LoadingScreenScript loads "level" and its slider shows the progress.
static class LoadingScene
{
	public static void Build()
	{
		GameObject root = Make.Obj("UI Root");
		LoadingScreenScript loading = Make.Add<LoadingScreenScript>("LoadingScreen", root);
		loading.loading = Make.Add<UISlider>("Slider_loading", root);
	}
}
