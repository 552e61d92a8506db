// The splash scene's layout: the main loader's system popup starts hidden until the loader raises it.
using UnityEngine;

public static partial class Program
{
	static void LayoutSplash()
	{
		Engine.LayoutScene(ConstScene.SPLASH, () =>
		{
			MainLoader[] loaders = Object.FindObjectsOfType<MainLoader>();
			loaders[loaders.Length - 1].systemPopup.SetActive(false);
		});
	}
}
