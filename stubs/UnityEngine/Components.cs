// Stand-ins for Unity's renderer, material, animation, light, camera, audio and asset types. Nothing is
// drawn or heard: each keeps the state the game's scripts set so the host can print it.
using System.Collections.Generic;
using System.Linq;

namespace UnityEngine
{
	public enum WrapMode { Default = 0, Once = 1, Loop = 2, PingPong = 4, ClampForever = 8 }

	public class Texture : Object { }
	public class TextAsset : Object { public string text; }

	public class Material : Object
	{
		public Color color = Color.white;
		internal SortedDictionary<string, float> floats = new SortedDictionary<string, float>();
		public Material() { }
		public Material(Material source) { name = source.name; color = source.color; floats = new SortedDictionary<string, float>(source.floats); }
		public void SetFloat(string property, float value) { floats[property] = value; }
	}

	public class Renderer : Component
	{
		public Material material;
		public Bounds bounds;
		internal override void OnCloned() { if (material != null) material = new Material(material); }
	}

	public class AnimationEvent
	{
		public float time;
		public string functionName, stringParameter;
	}

	public class AnimationClip : Object
	{
		public float length = 1;
		internal List<AnimationEvent> events = new List<AnimationEvent>();
		public void AddEvent(AnimationEvent evt) { events.Add(evt); }
	}

	public class AnimationState
	{
		public string name;
		public AnimationClip clip;
		public float speed = 1;
		public WrapMode wrapMode;
		public float length { get { return clip.length; } }
	}

	public class Animation : Behaviour
	{
		public WrapMode wrapMode;
		internal Dictionary<string, AnimationState> states = new Dictionary<string, AnimationState>();
		internal string playing;

		public AnimationState this[string name] { get { return states.TryGetValue(name, out AnimationState s) ? s : null; } }
		public void AddClip(AnimationClip clip, string newName) { states[newName] = new AnimationState { name = newName, clip = clip, wrapMode = wrapMode }; }
		public bool Play(string animation) { if (!states.ContainsKey(animation)) return false; playing = animation; return true; }
		/// <summary>
		/// CrossFade switches at once here and ignores fadeLength, while Unity blends over the fade
		/// time.
		/// </summary>
		public void CrossFade(string animation) { Play(animation); }
		public void CrossFade(string animation, float fadeLength) { Play(animation); }
		/// <summary>
		/// This stays true until another clip is played, while in Unity it turns false once a clip
		/// that does not loop ends.
		/// </summary>
		public bool IsPlaying(string name) { return playing == name; }
		internal override void OnCloned()
		{
			states = states.ToDictionary(p => p.Key, p => new AnimationState { name = p.Value.name, clip = p.Value.clip, speed = p.Value.speed, wrapMode = p.Value.wrapMode });
		}
	}

	public class Light : Behaviour { public float intensity = 1; }
	public class Camera : Behaviour { public float fieldOfView = 60; }

	public class AudioClip : Object { public float length; }

	public class AudioSource : Behaviour
	{
		/// <summary>
		/// This only logs the clip's name, while Unity creates a temporary source that plays the
		/// clip at the position.
		/// </summary>
		public static void PlayClipAtPoint(AudioClip clip, Vector3 position, float volume) { Debug.Log("[sound] " + clip.name); }
	}

	// Editor gizmos draw nothing here.
	public static class Gizmos
	{
		public static Color color;
		public static Matrix4x4 matrix;
		public static void DrawIcon(Vector3 center, string name) { }
		public static void DrawSphere(Vector3 center, float radius) { }
		public static void DrawCube(Vector3 center, Vector3 size) { }
		public static void DrawLine(Vector3 from, Vector3 to) { }
	}
}
