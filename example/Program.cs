using System;
using System.Globalization;
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;

// The start: builds the three scenes, loads the splash and runs the typed commands, one a line, until
// the input ends or the game quits.
public static class Program
{
	const float frameTime = 0.02f;

	public static void Main ()
	{
		Scenes.Register ();
		Engine.LoadScene (0);
		string line;
		while (!Engine.quit && (line = Console.ReadLine ()) != null)
			Run (line);
	}

	// wait SECONDS | OBJECT METHOD [ARG] | move OBJECT X Y Z | show; OBJECT is an active object's name, else its tag.
	public static void Run (string line)
	{
		var words = line.Split (' ', StringSplitOptions.RemoveEmptyEntries);
		if (words.Length == 0)
			return;
		if (words [0] == "wait") {
			for (int frames = (int)Math.Round (Number (words [1]) / frameTime); frames > 0 && !Engine.quit; frames--)
				Engine.Frame (frameTime);
			return;
		}
		if (words [0] == "show") {
			Show ();
			return;
		}
		var name = words [0] == "move" ? words [1] : words [0];
		var target = GameObject.Find (name) ?? GameObject.FindGameObjectWithTag (name);
		if (target == null)
			Console.WriteLine ("no active object " + name);
		else if (words [0] == "move")
			target.transform.position = new Vector3 (Number (words [2]), Number (words [3]), Number (words [4]));
		else
			target.SendMessage (words [1], words.Length > 2 ? words [2] : null);
	}

	static float Number (string word)
	{
		return float.Parse (word, CultureInfo.InvariantCulture);
	}

	static void Show ()
	{
		Console.WriteLine ("scene " + SceneManager.GetActiveScene ().buildIndex);
		foreach (var o in Engine.Active ()) {
			var line = Path (o.transform) + " [" + o.tag + "] " + o.transform.position;
			if (o.GetComponent<Text> () != null)
				line += " text \"" + o.GetComponent<Text> ().text + "\"";
			if (o.GetComponent<Image> () != null)
				line += " fill " + o.GetComponent<Image> ().fillAmount.ToString (CultureInfo.InvariantCulture);
			if (o.GetComponent<Button> () != null)
				line += " interactable " + o.GetComponent<Button> ().interactable;
			Console.WriteLine (line);
		}
	}

	static string Path (Transform t)
	{
		return t.parent == null ? t.name : Path (t.parent) + "/" + t.name;
	}
}
