/*
 * Fails the level on any physical collision with a Player-tagged object.
 */
using UnityEngine;

public class LevelFailedWhileParkingScript : MonoBehaviour {

	void OnCollisionEnter(Collision col)
	{
		if (col.gameObject.tag == "Player" ) {
			GameManger.instance.LevelFailed ();
		}
	}
		
}
