// Stand-in for the Unity engine, which is not rebuilt here: only what the scripts in src/ call and what
// a level needs to be laid out and run. Engine.Frame is its frame loop.
using System;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;
using N = System.Numerics;

namespace UnityEngine
{
	public class Object
	{
		public string name;

		/// <summary>
		/// Only a GameObject is removed, after t seconds of scaled time; a component passed here is
		/// left alone, unlike Unity, which destroys it.
		/// </summary>
		public static void Destroy (Object obj, float t)
		{
			Engine.Later (t, () => Engine.Level.Remove (obj as GameObject));
		}
	}

	public class GameObject : Object
	{
		public string tag;
		public Transform transform;
		public bool activeSelf { get; private set; } = true;
		internal List<Component> components = new List<Component> ();

		public GameObject (string name)
		{
			this.name = name;
			transform = AddComponent<Transform> ();
			Engine.Level.Add (this);
		}

		/// <summary>
		/// Only the flag changes, and an inactive object's behaviours still get Update here, unlike
		/// Unity, which stops them.
		/// </summary>
		public void SetActive (bool value)
		{
			activeSelf = value;
		}

		public T AddComponent<T> () where T : Component, new ()
		{
			var component = new T { gameObject = this };
			components.Add (component);
			return component;
		}

		public T GetComponent<T> () where T : Component
		{
			return components.OfType<T> ().FirstOrDefault ();
		}

		public void SendMessage (string methodName, object value, SendMessageOptions options)
		{
			foreach (var behaviour in components.OfType<MonoBehaviour> ().ToList ()) {
				var method = behaviour.GetType ().GetMethod (methodName, Engine.Flags);
				if (method != null && method.GetParameters ().Length == 1)
					method.Invoke (behaviour, new[] { Convert.ChangeType (value, method.GetParameters () [0].ParameterType) });
			}
		}

		/// <summary>
		/// This also finds inactive objects and gives null for an undefined tag, unlike Unity,
		/// which skips inactive objects and throws on an unknown tag.
		/// </summary>
		public static GameObject FindGameObjectWithTag (string tag)
		{
			return Engine.Level.Find (o => o.tag == tag);
		}
	}

	public class Component : Object
	{
		public GameObject gameObject;
		public Transform transform { get { return gameObject.transform; } }

		public T GetComponent<T> () where T : Component
		{
			return gameObject.GetComponent<T> ();
		}

		public void SendMessage (string methodName, object value, SendMessageOptions options)
		{
			gameObject.SendMessage (methodName, value, options);
		}
	}

	public class MonoBehaviour : Component
	{
		internal bool started;

		public void Invoke (string methodName, float time)
		{
			Engine.Later (time, () => Call (methodName));
		}

		internal void Call (string methodName)
		{
			GetType ().GetMethod (methodName, Engine.Flags)?.Invoke (this, null);
		}
	}

	public class Transform : Component
	{
		public Vector3 position;
		public Vector3 forward = new Vector3 (0, 0, 1);

		public void LookAt (Transform target)
		{
			if (target != null)
				forward = N.Vector3.Normalize (target.position - position);
		}

		public void RotateAround (Vector3 point, Vector3 axis, float angle)
		{
			var turn = N.Quaternion.CreateFromAxisAngle (N.Vector3.Normalize (axis), angle * MathF.PI / 180);
			position = (N.Vector3)point + N.Vector3.Transform (position - point, turn);
			forward = N.Vector3.Transform (forward, turn);
		}
	}

	public struct Vector3
	{
		public float x, y, z;

		public Vector3 (float x, float y, float z)
		{
			this.x = x;
			this.y = y;
			this.z = z;
		}

		public static Vector3 up { get { return new Vector3 (0, 1, 0); } }

		public static implicit operator N.Vector3 (Vector3 v) { return new N.Vector3 (v.x, v.y, v.z); }
		public static implicit operator Vector3 (N.Vector3 v) { return new Vector3 (v.X, v.Y, v.Z); }
		public static Vector3 operator + (Vector3 a, Vector3 b) { return (N.Vector3)a + (N.Vector3)b; }
		public static Vector3 operator - (Vector3 a, Vector3 b) { return (N.Vector3)a - (N.Vector3)b; }
		public static Vector3 operator * (Vector3 a, float d) { return (N.Vector3)a * d; }

		public static float Distance (Vector3 a, Vector3 b)
		{
			return N.Vector3.Distance (a, b);
		}

		public static Vector3 MoveTowards (Vector3 current, Vector3 target, float maxDistanceDelta)
		{
			N.Vector3 to = target - current;
			var distance = to.Length ();
			if (distance <= maxDistanceDelta)
				return target;
			return (N.Vector3)current + to / distance * maxDistanceDelta;
		}

		public override string ToString ()
		{
			return string.Format ("({0:F2}, {1:F2}, {2:F2})", x, y, z);
		}
	}

	// A placeholder clip: it only has a length.
	public class AnimationClip : Object
	{
		public float length;
	}

	public class AnimationState
	{
		public float length, speed = 1;
	}

	public enum WrapMode { Default, Clamp }

	public class Animation : Component
	{
		public WrapMode wrapMode;
		Dictionary<string, AnimationState> states = new Dictionary<string, AnimationState> ();
		string playing;

		public AnimationState this [string name] { get { return states.GetValueOrDefault (name); } }

		public void AddClip (AnimationClip clip, string newName)
		{
			states [newName] = new AnimationState { length = clip.length };
		}

		public void Play (string animation)
		{
			playing = animation;
		}

		public void CrossFade (string animation)
		{
			playing = animation;
		}

		/// <summary>
		/// Stays true until another clip is played, unlike Unity, where a clamped clip stops at its
		/// end.
		/// </summary>
		public bool IsPlaying (string name)
		{
			return playing == name;
		}
	}

	public class Animator : Component
	{
		Dictionary<string, bool> bools = new Dictionary<string, bool> ();

		public void SetBool (string name, bool value)
		{
			bools [name] = value;
		}

		public bool GetBool (string name)
		{
			return bools.GetValueOrDefault (name);
		}
	}

	public class AudioClip : Object
	{
	}

	public class AudioSource : Component
	{
		public AudioClip clip;
		public bool isPlaying { get; private set; }

		/// <summary>
		/// No sound is made, and isPlaying stays true until Stop, unlike Unity, where it turns
		/// false when the clip ends.
		/// </summary>
		public void Play ()
		{
			isPlaying = true;
		}

		public void Stop ()
		{
			isPlaying = false;
		}
	}

	// Kept in memory only.
	public static class PlayerPrefs
	{
		static Dictionary<string, int> ints = new Dictionary<string, int> ();

		public static int GetInt (string key)
		{
			return ints.GetValueOrDefault (key);
		}

		public static void SetInt (string key, int value)
		{
			ints [key] = value;
		}
	}

	public static class Time
	{
		public static float time, deltaTime, timeScale = 1;
	}

	public static class Debug
	{
		public static void Log (object message)
		{
			Console.WriteLine (message);
		}
	}

	public enum SendMessageOptions { DontRequireReceiver }

	public static class Application
	{
		public static string loadedLevelName { get; private set; }

		public static void LoadLevel (string name)
		{
			Engine.Level.Clear ();
			Engine.pending.Clear ();
			loadedLevelName = name;
		}
	}

	// The frame loop, which the engine runs and the example and the tests drive here.
	public static class Engine
	{
		public static List<GameObject> Level = new List<GameObject> ();
		internal static List<(float time, Action call)> pending = new List<(float time, Action call)> ();
		internal const BindingFlags Flags = BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.Instance;

		internal static void Later (float seconds, Action call)
		{
			pending.Add ((Time.time + seconds, call));
		}

		public static void Frame (float seconds)
		{
			Time.deltaTime = seconds * Time.timeScale;
			Time.time += Time.deltaTime;
			var fresh = Behaviours ().Where (b => !b.started).ToList ();
			// Awake runs only here, on the first frame after the component is added, unlike Unity,
			// which calls it as the component is created.
			foreach (var behaviour in fresh)
				behaviour.Call ("Awake");
			foreach (var behaviour in fresh) {
				behaviour.started = true;
				behaviour.Call ("Start");
			}
			foreach (var behaviour in Behaviours ())
				behaviour.Call ("Update");
			foreach (var due in pending.Where (l => l.time <= Time.time).ToList ()) {
				pending.Remove (due);
				due.call ();
			}
		}

		static List<MonoBehaviour> Behaviours ()
		{
			return Level.SelectMany (o => o.components.OfType<MonoBehaviour> ()).ToList ();
		}
	}
}
