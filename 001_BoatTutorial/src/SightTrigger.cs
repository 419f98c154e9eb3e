/*
 * Flips flyBackwards each time a Boat-tagged collider enters; ButterflyRaceStart sets its starting
 * value from the boat's direction.
 */
using UnityEngine;

public class SightTrigger : MonoBehaviour
{
    [HideInInspector]
    public bool flyBackwards;

    void OnTriggerEnter(Collider col)
    {
        if (col.tag == ("Boat"))
        {
            if (flyBackwards)
            {
                flyBackwards = false;
            }
            else
            {
                flyBackwards = true;
            }
        }
    }
}
