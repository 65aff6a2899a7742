// Stand-in for the Unity engine (UnityEngine): the objects, components and services that the scripts
// call, with no renderer, physics solver or sound. Engine.cs runs them, one frame at a time.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Globalization;
using System.Linq;

namespace UnityEngine
{
	public class Object
	{
		internal bool destroyed;
		string objectName;

		public virtual string name { get { return objectName; } set { objectName = value; } }

		public static void Destroy (Object obj) { Engine.Destroy (obj); }

		public static void DontDestroyOnLoad (Object target)
		{
			var o = target as GameObject ?? ((Component)target).gameObject;
			o.kept = true;
		}

		// A destroyed object compares equal to null, as in the engine.
		public static bool operator == (Object a, Object b)
		{
			bool aNull = a is null || a.destroyed, bNull = b is null || b.destroyed;
			return aNull || bNull ? aNull && bNull : ReferenceEquals (a, b);
		}

		public static bool operator != (Object a, Object b) { return !(a == b); }
	}

	public sealed class GameObject : Object
	{
		public string tag = "Untagged";
		internal readonly List<Component> components = new List<Component> ();
		internal bool kept;

		public Transform transform { get; }
		public GameObject gameObject { get { return this; } }
		public bool activeSelf { get; private set; } = true;
		public bool activeInHierarchy { get { return activeSelf && (transform.parent is null || transform.parent.gameObject.activeInHierarchy); } }

		public GameObject (string name, params Type[] components)
		{
			this.name = name;
			// Only RectTransform is taken from the listed types; Unity adds every listed
			// component, while this stub adds none of the others.
			transform = components.Contains (typeof (RectTransform)) ? new RectTransform () : new Transform ();
			transform.gameObject = this;
			this.components.Add (transform);
			Engine.objects.Add (this);
		}

		public void SetActive (bool value)
		{
			activeSelf = value;
			if (value)
				Engine.Awaken ();
		}

		public T AddComponent<T> () where T : Component, new()
		{
			var component = new T { gameObject = this };
			components.Add (component);
			Engine.Awaken ();
			return component;
		}

		public T GetComponent<T> () { return components.OfType<T> ().FirstOrDefault (); }

		/// <summary>
		/// Matches the name exactly, whereas Unity also accepts a path such as parent/child, which
		/// finds nothing here.
		/// </summary>
		public static GameObject Find (string name) { return Engine.Active ().FirstOrDefault (o => o.name == name); }

		/// <summary>
		/// A tag that no active object carries gives null, whereas Unity throws when the tag is not
		/// defined in the project.
		/// </summary>
		public static GameObject FindGameObjectWithTag (string tag) { return Engine.Active ().FirstOrDefault (o => o.tag == tag); }

		public static GameObject[] FindGameObjectsWithTag (string tag) { return Engine.Active ().Where (o => o.tag == tag).ToArray (); }

		// Calls the method on every script of this object; a typed value is converted to its parameter's type.
		public void SendMessage (string methodName, object value)
		{
			var receivers = components.OfType<MonoBehaviour> ().Where (s => Engine.Method (s.GetType (), methodName) != null).ToList ();
			if (receivers.Count == 0)
				Debug.Log ("SendMessage " + methodName + " has no receiver!");
			foreach (var script in receivers) {
				var parameters = Engine.Method (script.GetType (), methodName).GetParameters ();
				var arg = parameters.Length == 0 ? null : Convert.ChangeType (value, parameters [0].ParameterType, CultureInfo.InvariantCulture);
				Engine.Send (script, methodName, arg);
			}
		}
	}

	public class Component : Object
	{
		public GameObject gameObject { get; internal set; }
		public Transform transform { get { return gameObject.transform; } }
		public override string name { get { return gameObject.name; } set { gameObject.name = value; } }
		public T GetComponent<T> () { return gameObject.GetComponent<T> (); }
	}

	public class Behaviour : Component
	{
		public bool enabled = true;
		internal bool awoken, started;
	}

	public class MonoBehaviour : Behaviour
	{
		public void StartCoroutine (IEnumerator routine) { Engine.StartCoroutine (this, routine); }

		public void StopCoroutine (IEnumerator routine)
		{
			foreach (var r in Engine.routines.Where (r => r.routine == routine))
				r.done = true;
		}

		public void Invoke (string methodName, float time) { Engine.invokes.Add (new Engine.Call { owner = this, method = methodName, at = Engine.time + time }); }

		public static void print (object message) { Debug.Log (message); }
	}

	public class Transform : Component
	{
		Transform parentTransform;
		internal readonly List<Transform> children = new List<Transform> ();
		public Vector3 localPosition;
		public Vector3 localScale = new Vector3 (1, 1, 1);
		public Quaternion rotation = Quaternion.identity;

		public Transform parent { get { return parentTransform; } }
		public int childCount { get { return children.Count; } }
		public Transform GetChild (int index) { return children [index]; }

		public Vector3 position {
			// Only offsets are added; the parent's rotation and scale, which Unity applies, are
			// ignored here.
			get { return parentTransform is null ? localPosition : parentTransform.position + localPosition; }
			set { localPosition = parentTransform is null ? value : value - parentTransform.position; }
		}

		// Keeps the world position, as the engine does.
		public void SetParent (Transform newParent)
		{
			var world = position;
			parentTransform?.children.Remove (this);
			parentTransform = newParent;
			newParent?.children.Add (this);
			position = world;
		}

		public void LookAt (Transform target) { rotation = Quaternion.LookRotation (target.position - position); }
	}

	public class RectTransform : Transform
	{
	}

	public struct Vector3
	{
		public float x, y, z;

		public Vector3 (float x, float y, float z) { this.x = x; this.y = y; this.z = z; }

		public static Vector3 up { get { return new Vector3 (0, 1, 0); } }
		public static Vector3 down { get { return new Vector3 (0, -1, 0); } }
		public static Vector3 right { get { return new Vector3 (1, 0, 0); } }
		public static Vector3 zero { get { return new Vector3 (0, 0, 0); } }

		public static Vector3 operator + (Vector3 a, Vector3 b) { return new Vector3 (a.x + b.x, a.y + b.y, a.z + b.z); }
		public static Vector3 operator - (Vector3 a, Vector3 b) { return new Vector3 (a.x - b.x, a.y - b.y, a.z - b.z); }
		public static Vector3 operator * (Vector3 a, float d) { return new Vector3 (a.x * d, a.y * d, a.z * d); }

		public static float Distance (Vector3 a, Vector3 b)
		{
			var d = a - b;
			return (float)Math.Sqrt (d.x * d.x + d.y * d.y + d.z * d.z);
		}

		public override string ToString () { return string.Format (CultureInfo.InvariantCulture, "({0:F2}, {1:F2}, {2:F2})", x, y, z); }
	}

	public struct Quaternion
	{
		public float x, y, z, w;

		public static Quaternion identity { get { return new Quaternion { w = 1 }; } }

		// Turns the forward axis (z) towards the direction, keeping up as near to y as it can.
		public static Quaternion LookRotation (Vector3 forward)
		{
			double yaw = Math.Atan2 (forward.x, forward.z) / 2, pitch = -Math.Atan2 (forward.y, Math.Sqrt (forward.x * forward.x + forward.z * forward.z)) / 2;
			return new Quaternion {
				x = (float)(Math.Cos (yaw) * Math.Sin (pitch)), y = (float)(Math.Sin (yaw) * Math.Cos (pitch)),
				z = (float)(-Math.Sin (yaw) * Math.Sin (pitch)), w = (float)(Math.Cos (yaw) * Math.Cos (pitch))
			};
		}
	}

	public struct Color
	{
		public float r, g, b, a;

		public Color (float r, float g, float b, float a) { this.r = r; this.g = g; this.b = b; this.a = a; }
	}

	public static class Mathf
	{
		public static int FloorToInt (float f) { return (int)Math.Floor (f); }
		public static int Min (int a, int b) { return Math.Min (a, b); }
		public static float Max (float a, float b) { return Math.Max (a, b); }
	}

	public static class Time
	{
		public static float timeScale = 1f;
		public static float deltaTime { get; internal set; }
	}

	public class WaitForSeconds
	{
		internal readonly float seconds;

		public WaitForSeconds (float seconds) { this.seconds = seconds; }
	}

	public static class PlayerPrefs
	{
		static Dictionary<string, int> ints = new Dictionary<string, int> ();

		/// <summary>
		/// Values live in memory for one run, whereas Unity saves them between runs.
		/// </summary>
		public static int GetInt (string key) { return ints.TryGetValue (key, out var value) ? value : 0; }
		public static void SetInt (string key, int value) { ints [key] = value; }
	}

	public static class Application
	{
		public static int loadedLevel { get { return Engine.activeScene; } }
		public static void LoadLevel (int index) { SceneManagement.SceneManager.LoadScene (index); }
		/// <summary>
		/// Prints the address instead of opening it, as Unity does.
		/// </summary>
		public static void OpenURL (string url) { Debug.Log ("Application.OpenURL " + url); }

		public static void Quit ()
		{
			Debug.Log ("Application.Quit");
			Engine.quit = true;
		}
	}

	public static class Debug
	{
		public static void Log (object message) { Console.WriteLine (message); }
	}

	public class AudioClip : Object
	{
	}

	public class AudioSource : Behaviour
	{
		/// <summary>
		/// Plays nothing, whereas Unity plays the clip.
		/// </summary>
		public void PlayOneShot (AudioClip clip) { }
	}

	public static class AudioListener
	{
		public static bool pause;
	}

	// Keeps its parameters; no clip plays, so no state is ever reached by name.
	public class Animator : Behaviour
	{
		readonly Dictionary<string, bool> bools = new Dictionary<string, bool> ();

		public void SetBool (string name, bool value) { bools [name] = value; }
		public bool GetBool (string name) { return bools.TryGetValue (name, out var value) && value; }
		public AnimatorStateInfo GetCurrentAnimatorStateInfo (int layerIndex) { return new AnimatorStateInfo (); }
	}

	public struct AnimatorStateInfo
	{
		public bool IsName (string name) { return false; }
	}

	public class Collider : Component
	{
		public bool isTrigger;
	}

	// Axis-aligned around its object's position.
	public class BoxCollider : Collider
	{
		public Vector3 size = new Vector3 (1, 1, 1);
	}

	public class Collision
	{
		public GameObject gameObject { get; internal set; }
	}

	[AttributeUsage (AttributeTargets.Field)]
	public class SerializeField : Attribute
	{
	}
}
