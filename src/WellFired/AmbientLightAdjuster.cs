/*
 * Copies the chosen color into the scene's ambient light every frame, in the editor as well as in
 * play mode.
 */
using UnityEngine;

namespace WellFired
{
	[ExecuteInEditMode]
	public class AmbientLightAdjuster : MonoBehaviour
	{
		public Color ambientLightColor = Color.red;

		private void Update()
		{
			RenderSettings.ambientLight = this.ambientLightColor;
		}
	}
}
