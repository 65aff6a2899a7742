/*
 * Finishes a level once the Player stays in this trigger at speed 1 or less. It hides the
 * controls, starts the bus camera rotation and, two seconds later, reports completion.
 */
using UnityEngine;

public class LevelCompleteCollider : MonoBehaviour {

	public bool levelCompCheck;

	void Start()
	{
		levelCompCheck = true; 
	}

	//collider for level complete,
	void OnTriggerStay(Collider Col)
	{
		if (Col.gameObject.tag == "Player" && RCC_CarControllerV3.instance.speed <= 1) {
			print ("collide");
			GameManger.instance.ControlBtns.SetActive (false);
			GameObject.FindGameObjectWithTag ("MainCameraBus").transform.GetChild (0).gameObject.SetActive (true);
			GameObject.FindGameObjectWithTag ("MainCameraBus").transform.GetChild (0).gameObject.GetComponent<Animator> ().SetBool ("Rotation", true);

			//complete level
			Invoke ("LevelComp", 2f); 
		} 


	}

	void LevelComp()
	{
		// OnTriggerStay schedules a new call on every physics step, so this flag makes sure
		// completion is reported only once.
		if (levelCompCheck) {
			GameManger.instance.LevelComplete ();
			levelCompCheck = false; 
		}
	}

}
