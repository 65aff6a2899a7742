using UnityEngine;

public class LookAt : MonoBehaviour {

	//make game object lookAt 
	void Update ()
	{
		// The target is searched by tag every frame and must exist while this is active.
		transform.LookAt  (GameObject.FindGameObjectWithTag ("FuelMan").transform);
	}

}
