/*
 * Has empty Start and Update handlers, so it changes nothing at runtime.
 */
using UnityEngine;

public class ChimeMovement : MonoBehaviour {

	void Start () {
   
	}

	void Update () {

	}
}
