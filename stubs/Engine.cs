// Stand-in for the Unity engine's player loop: loads the scenes that the start registers and runs
// their frames (Awake, Start, contacts, Update, coroutines, Invoke, scene loads), as the engine would.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;

namespace UnityEngine
{
	public static class Engine
	{
		internal class Routine
		{
			public MonoBehaviour owner;
			public IEnumerator routine;
			public double wake;
			public int frame;
			public bool done;
		}

		internal class Call
		{
			public MonoBehaviour owner;
			public string method;
			public double at;
		}

		// The scene builders, in build order.
		public static List<Action> scenes = new List<Action> ();
		public static List<GameObject> objects = new List<GameObject> ();
		public static bool quit;
		internal static List<Routine> routines = new List<Routine> ();
		internal static List<Call> invokes = new List<Call> ();
		internal static double time;
		internal static int activeScene, pendingScene = -1;
		static int frame;
		static bool loading;
		static HashSet<(Collider, Collider)> contacts = new HashSet<(Collider, Collider)> ();
		static Dictionary<(Type, string), MethodInfo> methods = new Dictionary<(Type, string), MethodInfo> ();

		public static IEnumerable<GameObject> Active () { return objects.Where (o => o.activeInHierarchy).ToList (); }

		// Destroys every object not kept by DontDestroyOnLoad and builds the scene at that index.
		public static void LoadScene (int index)
		{
			foreach (var o in objects.Where (o => o.transform.parent is null && !o.kept).ToList ())
				Destroy (o);
			activeScene = index;
			loading = true;
			scenes [index] ();
			loading = false;
			Awaken ();
		}

		public static void Frame (float seconds)
		{
			frame++;
			Time.deltaTime = seconds * Time.timeScale;
			time += Time.deltaTime;
			foreach (var b in Behaviours ())
				Begin (b);
			Contacts ();
			foreach (var b in Behaviours ().Where (b => b.enabled))
				Send (b, "Update");
			foreach (var r in routines.ToList ().Where (r => r.frame < frame && r.wake <= time))
				Step (r);
			routines.RemoveAll (r => r.done);
			foreach (var call in invokes.Where (c => c.at <= time).ToList ()) {
				invokes.Remove (call);
				Send (call.owner, call.method);
			}
			if (pendingScene >= 0) {
				var index = pendingScene;
				pendingScene = -1;
				LoadScene (index);
			}
		}

		static List<Behaviour> Behaviours () { return Active ().SelectMany (o => o.components.OfType<Behaviour> ()).ToList (); }

		// Awake, once, for each script whose object is active; a scene's builder sets the fields first.
		internal static void Awaken ()
		{
			if (loading)
				return;
			foreach (var b in Behaviours ().Where (b => !b.awoken)) {
				b.awoken = true;
				Send (b, "Awake");
			}
		}

		static void Begin (Behaviour b)
		{
			if (b.awoken && !b.started && b.enabled) {
				b.started = true;
				Send (b, "Start");
			}
		}

		internal static MethodInfo Method (Type type, string name)
		{
			if (!methods.TryGetValue ((type, name), out var method)) {
				for (var t = type; method == null && t != null; t = t.BaseType)
					method = t.GetMethods (BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly).FirstOrDefault (m => m.Name == name);
				methods [(type, name)] = method;
			}
			return method;
		}

		// Calls a script's method by name, private ones too, after its Start; what it throws is logged.
		internal static void Send (Behaviour b, string name, object arg = null)
		{
			if (b.destroyed || !b.gameObject.activeInHierarchy && name != "Awake")
				return;
			if (name != "Awake" && name != "Start")
				Begin (b);
			var method = Method (b.GetType (), name);
			try {
				method?.Invoke (b, method.GetParameters ().Length == 0 ? null : new[] { arg });
			} catch (TargetInvocationException e) {
				Debug.Log (e.InnerException);
			}
		}

		internal static void StartCoroutine (MonoBehaviour owner, IEnumerator routine)
		{
			var r = new Routine { owner = owner, routine = routine };
			routines.Add (r);
			Step (r);
		}

		// Runs a coroutine to its next yield: a WaitForSeconds resumes it after that much game time, any
		// other yield on the next frame.
		static void Step (Routine r)
		{
			r.frame = frame;
			try {
				if (r.done || r.owner.destroyed || !r.routine.MoveNext ())
					r.done = true;
				else
					r.wake = time + (r.routine.Current is WaitForSeconds wait ? wait.seconds : 0);
			} catch (Exception e) {
				r.done = true;
				Debug.Log (e);
			}
		}

		// Trigger messages go to both objects while they overlap; two solid colliders meet once.
		static void Contacts ()
		{
			var colliders = Active ().SelectMany (o => o.components.OfType<BoxCollider> ()).ToList ();
			var now = new HashSet<(Collider, Collider)> ();
			for (int i = 0; i < colliders.Count; i++)
				for (int j = i + 1; j < colliders.Count; j++) {
					BoxCollider a = colliders [i], b = colliders [j];
					if (a.gameObject == b.gameObject || !Overlap (a, b))
						continue;
					now.Add ((a, b));
					bool first = !contacts.Contains ((a, b));
					if (a.isTrigger || b.isTrigger) {
						if (first)
							Both (a, b, "OnTriggerEnter", a, b);
						Both (a, b, "OnTriggerStay", a, b);
					} else if (first)
						Both (a, b, "OnCollisionEnter", new Collision { gameObject = a.gameObject }, new Collision { gameObject = b.gameObject });
				}
			contacts = now;
		}

		static bool Overlap (BoxCollider a, BoxCollider b)
		{
			Vector3 d = a.transform.position - b.transform.position, s = (a.size + b.size) * 0.5f;
			return Math.Abs (d.x) < s.x && Math.Abs (d.y) < s.y && Math.Abs (d.z) < s.z;
		}

		static void Both (Collider a, Collider b, string message, object aArg, object bArg)
		{
			foreach (var script in a.gameObject.components.OfType<MonoBehaviour> ().ToList ())
				Send (script, message, bArg);
			foreach (var script in b.gameObject.components.OfType<MonoBehaviour> ().ToList ())
				Send (script, message, aArg);
		}

		internal static void Destroy (Object obj)
		{
			if (obj is GameObject o) {
				foreach (var child in o.transform.children.ToList ())
					Destroy (child.gameObject);
				o.transform.parent?.children.Remove (o.transform);
				foreach (var component in o.components)
					component.destroyed = true;
				objects.Remove (o);
			} else if (obj is Component c)
				c.gameObject.components.Remove (c);
			obj.destroyed = true;
		}
	}
}
