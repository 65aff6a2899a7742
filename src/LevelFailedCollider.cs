using UnityEngine;

public class LevelFailedCollider : MonoBehaviour {

	public bool levelFailedCheck; 

	void Start()
	{
		levelFailedCheck = true; 	
	}

	//collider level failed when player goes back from the parking space
	void OnTriggerEnter(Collider col)
	{
		if (col.gameObject.tag == "Player") {
			Invoke ("LevelFailed", 1f);
		}
	}

	void LevelFailed()
	{
		if (levelFailedCheck) {
			GameManger.instance.LevelFailed ();
			levelFailedCheck = false;
			// Time is frozen after the failed panel shows, so the Restart and Home buttons restore
			// timeScale.
			Time.timeScale = 0;
		}
	}

}
