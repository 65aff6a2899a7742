/*
 * Runs a refuel sequence when the player bus halts inside this trigger: it hides the driving
 * controls, then shows the gas station camera, the fuel animation and the fuel image. It also
 * raises the static GasStationChecker flag and hands the controls back ten seconds later.
 */
using UnityEngine;

public class GasStationCollisionScripy : MonoBehaviour {

	public bool Checker;
	public static bool GasStationChecker;

	void Start()
	{
		Checker = true; 
	}

	void OnTriggerStay(Collider col)
	{
		// Refuelling starts only while the player bus is almost stopped, under 0.5 speed, and only
		// once, since Checker is cleared afterwards.
		if (col.gameObject.tag == "Player" && RCC_CarControllerV3.instance.speed < 0.5 && Checker) {
			GameManger.instance.ControlBtns.SetActive (false);
			// Each lookup takes the first object with the tag and switches on its first child.
			GameObject.FindGameObjectWithTag ("GasStationCamera").transform.GetChild (0).gameObject.SetActive (true);
			GameObject.FindGameObjectWithTag ("FuelMan").GetComponent<Animator> ().SetBool ("Fuel", true);
			GameObject.FindGameObjectWithTag ("FuelImage").transform.GetChild (0).gameObject.SetActive (true);
			GasStationChecker = true;
			// Schedules the controls to return after 10 seconds.
			Invoke ("ControlsActive", 10);
			Checker = false; 
		}
	}

	void ControlsActive()
	{
		// Undoes the trigger's changes except GasStationChecker, and keeps Checker false so
		// refuelling cannot start again.
		GameObject.FindGameObjectWithTag ("GasStationCamera").transform.GetChild (0).gameObject.SetActive (false);
		GameObject.FindGameObjectWithTag ("FuelMan").GetComponent<Animator> ().SetBool ("Fuel", false);
		GameManger.instance.ControlBtns.SetActive (true);
		Checker = false; 
		GameObject.FindGameObjectWithTag ("FuelImage").transform.GetChild (0).gameObject.SetActive (false);
	}

}
