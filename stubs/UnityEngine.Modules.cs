// Stand-in for the Unity engine's UI, scene, event and navigation modules (UnityEngine.UI,
// UnityEngine.SceneManagement, UnityEngine.Events, UnityEngine.AI): nothing is drawn and no NavMesh is
// baked; an agent walks straight to its destination.
using System;

namespace UnityEngine.UI
{
	public class Text : MonoBehaviour
	{
		public string text = "";
	}

	public class Image : MonoBehaviour
	{
		float fill = 1;
		public Color color = new Color (1, 1, 1, 1);

		public float fillAmount { get { return fill; } set { fill = Math.Clamp (value, 0, 1); } }
	}

	public class Button : MonoBehaviour
	{
		public bool interactable = true;
	}
}

namespace UnityEngine.SceneManagement
{
	public struct Scene
	{
		public int buildIndex { get; internal set; }
	}

	// The scene loads at the end of the frame.
	public static class SceneManager
	{
		public static void LoadScene (int sceneBuildIndex) { Engine.pendingScene = sceneBuildIndex; }
		public static Scene GetActiveScene () { return new Scene { buildIndex = Engine.activeScene }; }
	}
}

namespace UnityEngine.Events
{
	public delegate void UnityAction ();

	public class UnityEvent
	{
		UnityAction calls;

		public void AddListener (UnityAction call) { calls += call; }
		public void Invoke () { calls?.Invoke (); }
	}
}

namespace UnityEngine.AI
{
	// While enabled, walks its object straight to the destination at speed metres a second of game time.
	public class NavMeshAgent : Behaviour
	{
		public float speed = 3.5f;
		Vector3? destination;

		public bool SetDestination (Vector3 target)
		{
			destination = target;
			return true;
		}

		void Update ()
		{
			if (destination == null)
				return;
			var left = Vector3.Distance (transform.position, destination.Value);
			var step = speed * Time.deltaTime;
			transform.position = left <= step ? destination.Value : transform.position + (destination.Value - transform.position) * (step / left);
		}
	}

	public class NavMeshObstacle : Behaviour
	{
	}
}
