// Stand-in for the car-controller asset (RCC_CarControllerV3, RCC_MobileButtons): no car is driven; the
// bus stands still (speed 0 unless set) and the chosen mobile controller is kept.
using UnityEngine;

public class RCC_CarControllerV3 : MonoBehaviour
{
	public static RCC_CarControllerV3 instance;
	public float speed;

	void Awake ()
	{
		instance = this;
	}
}

public class RCC_MobileButtons : MonoBehaviour
{
	public static RCC_MobileButtons instance;
	public int controller;

	void Awake ()
	{
		instance = this;
	}

	public void ChangeController (int index)
	{
		controller = index;
	}
}
