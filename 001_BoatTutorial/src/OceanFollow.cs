using UnityEngine;

public class OceanFollow : MonoBehaviour {
    public GameObject boat;
    	
	/// <summary>
	/// Only x and z follow the boat, so the water stays at its own height.
	/// </summary>
	void Update () {
        // follow the player with the water
        transform.position = new Vector3(boat.transform.position.x, transform.position.y, boat.transform.position.z);
	}
}
