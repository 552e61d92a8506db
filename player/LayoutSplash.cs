// The splash scene's layout: the main loader's system popup starts hidden until the loader raises it.
using UnityEngine;

public static partial class Program
{
	static void LayoutSplash()
	{
		Engine.LayoutScene(ConstScene.SPLASH, () =>
		{
			// the scene's own loader, made after one kept from an earlier splash (which its Awake replaces)
			MainLoader[] loaders = Object.FindObjectsOfType<MainLoader>();
			loaders[loaders.Length - 1].systemPopup.SetActive(false);
		});
	}
}
