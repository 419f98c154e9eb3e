/*
 * One-shot: a Boat-tagged collider entering sets startHiding and deactivates this trigger, leaving
 * the flag set.
 */
using UnityEngine;

public class ChimeButterflyHideTrigger : MonoBehaviour {
    [HideInInspector]
    public bool startHiding;

    void OnTriggerEnter(Collider col)
    {
        if (col.tag == ("Boat"))
        {
            startHiding = true;
            gameObject.SetActive(false);
        }
    }
}
