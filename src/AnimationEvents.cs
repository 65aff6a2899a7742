/*
 * Gives animation events a method that forwards to PessengerPickUp's shared instance.
 */
using UnityEngine;

public class AnimationEvents : MonoBehaviour {
	public void Fixer()
	{
		PessengerPickUp.instance.PessenegrInBus ();
	}
}
