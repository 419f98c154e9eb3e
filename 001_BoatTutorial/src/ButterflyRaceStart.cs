/*
 * One-shot trigger: when a Boat-tagged collider enters, it sets raceStarted, picks
 * SightTrigger.flyBackwards and the starting WaypointAI waypointCounter (129 if the boat's world z
 * velocity is positive, 10 otherwise), then deactivates itself.
 */
using UnityEngine;

public class ButterflyRaceStart : MonoBehaviour {

    [HideInInspector]
    public bool raceStarted;
    public GameObject sightTrigger;
    public GameObject waypointButterfly;


	void OnTriggerEnter (Collider col)
    {
        if (col.tag == ("Boat"))
        {
            raceStarted = true;

            if (col.attachedRigidbody.velocity.z > 0)
            {
                sightTrigger.GetComponent<SightTrigger>().flyBackwards = true;
                waypointButterfly.GetComponent<WaypointAI>().waypointCounter = 129;
            }
            else
            {
                sightTrigger.GetComponent<SightTrigger>().flyBackwards = false;
                waypointButterfly.GetComponent<WaypointAI>().waypointCounter = 10;
            }

            gameObject.SetActive(false);
        }
	}
}
