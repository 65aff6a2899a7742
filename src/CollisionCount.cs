/*
 * Counts and prints trigger entries by objects tagged Pessenger1.
 */
using UnityEngine;

public class CollisionCount : MonoBehaviour {

	int count;

	void OnTriggerEnter(Collider col)
	{
		if (col.gameObject.tag == "Pessenger1") {
			print ("Collide");
			count++;
			print (count);
		} 
	}
}
