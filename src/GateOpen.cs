/*
 * Raises an inspector-wired event when a Player-tagged collider enters this trigger. The action
 * method, which can be that event's listener, turns on the MainGate animator only while one of
 * seven listed level children is active.
 */
using UnityEngine;
using UnityEngine.Events;

public class GateOpen : MonoBehaviour {

	public UnityEvent OnPerformAction;

	void OnTriggerEnter(Collider col)
	{
		if (col.gameObject.tag == "Player") {
			OnPerformAction.Invoke ();
		}
	}

	public void action()
	{
		// Child indices are zero-based, so child 3 is level 4, matching GameManger.Start
		// activating child currentLevel - 1.
		if (GameManger.instance.Levels.transform.GetChild (3).gameObject.activeInHierarchy
		   || GameManger.instance.Levels.transform.GetChild (7).gameObject.activeInHierarchy
		   || GameManger.instance.Levels.transform.GetChild (2).gameObject.activeInHierarchy
		   || GameManger.instance.Levels.transform.GetChild (9).gameObject.activeInHierarchy
		   || GameManger.instance.Levels.transform.GetChild (8).gameObject.activeInHierarchy
		   || GameManger.instance.Levels.transform.GetChild (5).gameObject.activeInHierarchy
		   || GameManger.instance.Levels.transform.GetChild (6).gameObject.activeInHierarchy) {
			GameObject.FindGameObjectWithTag ("MainGate").GetComponent<Animator> ().enabled = true;
		} 
	}

}
