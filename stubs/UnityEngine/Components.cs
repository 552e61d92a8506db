// Stands in for the Unity engine: built-in components (camera, renderers, light, audio, animation, physics) holding plain values.
using System.Collections.Generic;

namespace UnityEngine
{
	public class Camera : Behaviour
	{
		public float depth;
		public int cullingMask = -1;
		public RenderTexture targetTexture;
		public Ray ScreenPointToRay(Vector3 position) { return new Ray(); }
		/// <summary>
		/// Returns the point unchanged, while Unity converts between viewport and world space using
		/// the camera.
		/// </summary>
		public Vector3 ViewportToWorldPoint(Vector3 position) { return position; }
		public Vector3 WorldToViewportPoint(Vector3 position) { return position; }
	}

	public class Renderer : Component
	{
		[SerializeField] Material mat;
		public Material material { get { return mat ?? (mat = new Material()); } set { mat = value; } }
		/// <summary>
		/// Same object as material here, while in Unity material is a per-renderer copy of the
		/// shared one.
		/// </summary>
		public Material sharedMaterial { get { return material; } set { material = value; } }
	}

	public class MeshRenderer : Renderer { }

	public class SkinnedMeshRenderer : Renderer
	{
		public Transform[] bones = new Transform[0];
		public Transform rootBone;
		public Mesh sharedMesh;
	}

	public class Light : Behaviour
	{
		public int cullingMask = -1;
	}

	public static class RenderSettings
	{
		public static Color ambientLight = Color.gray;
	}

	public class AudioListener : Behaviour { }

	public class AudioSource : Behaviour
	{
		float startedAt;
		bool playing;
		public AudioClip clip;
		public bool loop;
		public float volume = 1f;
		public bool isPlaying { get { return playing && (loop || (clip != null && Time.realtimeSinceStartup < startedAt + clip.length)); } }
		public void Play() { playing = true; startedAt = Time.realtimeSinceStartup; }
		public void Stop() { playing = false; }
	}

	public sealed class AnimationState
	{
		internal float startedAt;
		internal bool playing;
		public AnimationClip clip;
		public string name;
		public float speed = 1f;
		public WrapMode wrapMode;
		public float length { get { return clip == null ? 0f : clip.length; } }
		public float time { get { return playing ? (Time.realtimeSinceStartup - startedAt) * speed : 0f; } }
		internal bool running { get { return playing && (wrapMode == WrapMode.Loop || wrapMode == WrapMode.ClampForever || time < length); } }
	}

	public class Animation : Behaviour
	{
		readonly Dictionary<string, AnimationState> states = new Dictionary<string, AnimationState>();
		public AnimationClip clip;

		/// <summary>
		/// An unknown name gets a new empty state here, while Unity returns null.
		/// </summary>
		public AnimationState this[string name]
		{
			get
			{
				AnimationState s;
				if (!states.TryGetValue(name, out s))
					states[name] = s = new AnimationState { name = name, clip = new AnimationClip { name = name } };
				return s;
			}
		}

		public void AddClip(AnimationClip clip, string newName)
		{
			states[newName] = new AnimationState { name = newName, clip = clip, wrapMode = clip.wrapMode };
		}

		public bool Play(string animation)
		{
			foreach (AnimationState s in states.Values) s.playing = false;
			AnimationState st = this[animation];
			st.playing = true;
			st.startedAt = Time.realtimeSinceStartup;
			return true;
		}
		/// <summary>
		/// Switches at once without fading.
		/// </summary>
		public void CrossFade(string animation, float fadeLength) { Play(animation); }
		public bool IsPlaying(string name) { AnimationState s; return states.TryGetValue(name, out s) && s.running; }
		public void Stop() { foreach (AnimationState s in states.Values) s.playing = false; }
	}

	public class Collider : Component
	{
		public bool enabled = true;
	}

	public class BoxCollider : Collider { }

	public class Rigidbody : Component
	{
		public void AddRelativeForce(float x, float y, float z) { }
	}

	public static class Physics
	{
		/// <summary>
		/// Always reports no hit.
		/// </summary>
		public static bool Raycast(Ray ray, out RaycastHit hitInfo) { hitInfo = new RaycastHit(); return false; }
	}
}
