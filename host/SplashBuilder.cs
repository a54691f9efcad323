using UnityEngine;

namespace Host
{
	/// <summary>"Splash": the object holding SplashScene, with its intro Animator object inactive.</summary>
	public static class SplashBuilder
	{
		public static void Build()
		{
			GameObject root = new GameObject("Splash");
			GameObject intro = Scenes.Child(root, "Intro");
			Animator animator = intro.AddComponent<Animator>();
			intro.SetActive(false);
			SplashScene splash = root.AddComponent<SplashScene>();
			splash.intro = animator;
			SoundBuilder.Build();
		}
	}
}
