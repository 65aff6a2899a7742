/*
 * Empty behaviour that adds no logic to the object it is attached to.
 */
using UnityEngine;

public class CameraRotationScript : MonoBehaviour {
}
