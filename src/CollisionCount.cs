using UnityEngine;

public class CollisionCount : MonoBehaviour {

	int i;

	void OnTriggerEnter(Collider col)
	{
		if (col.gameObject.tag == "Pessenger1") {
			print ("Collide");
			i++;
			print (i);
		} 
	}
}
