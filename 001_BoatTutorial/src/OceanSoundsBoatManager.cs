/*
 * Plays the ocean ambience from the start and lowers its volume as the boat nears either island
 * while inside its trigger; an Under Ocean trigger asks the boat to check whether it has flipped.
 */
using UnityEngine;

public class OceanSoundsBoatManager : MonoBehaviour
{
    public AudioSource audioP;
    public Transform treeIsland;
    public Transform ruinIsland;

    // Use this for initialization
    private void Start()
    {
        audioP = GameObject.Find("OceanSounds").GetComponent<AudioSource>();
        audioP.Play();
    }

    private void OnTriggerStay(Collider trigger)
    {
        if (trigger.gameObject.tag == "RuinIsland")
        {
            float distance = Vector3.Distance(ruinIsland.position, transform.position);
            // Works out to 0.1 − 1 / distance, e.g. 0.05 at 20 units.
            audioP.volume = 0.1f - 0.05f / distance * 20;
        }

        if (trigger.gameObject.tag == "DeadTreeIsland")
        {
            float distance = Vector3.Distance(treeIsland.position, transform.position);
            // Works out to 0.1 − 7.5 / distance, e.g. 0.05 at 150 units.
            audioP.volume = 0.1f - 0.05f / distance * 150;
        }

        if (trigger.gameObject.tag == "Under Ocean")
        {
            B_BoatMovement.Instance.CheckIfFlipped();
        }
    }
}
