/*
 * Plays this object's sound and rotates and shakes it with iTween when any collider enters its
 * trigger while the boat's Rigidbody is moving at speed 8 or more.
 */
using UnityEngine;

public class BigTree : MonoBehaviour
{
    public AudioSource audio;
    public GameObject boatGameObject;
    private bool canShake;
    public bool moveTreeButterfly;

    private void Start()
    {
        audio = GetComponent<AudioSource>();
    }

    private void OnTriggerEnter(Collider col)
    {
        // Checks the boat's speed, not the entering collider's: at 7.9 nothing happens, and at 8
        // or more it triggers.
        if (boatGameObject.GetComponent<Rigidbody>().velocity.magnitude >= 8f)
        {
            canShake = true;
            // Nothing in this class sets this or canShake back to false.
            moveTreeButterfly = true;
            audio.Play();
            ShakeTree();
        }
    }

    private void ShakeTree()
    {
        if (canShake)
        {
            // Rotates to local angles of 1.5 on x and z, not by that amount.
            iTween.RotateTo(gameObject, iTween.Hash(
                "x", 1.5f,
                "z", 1.5f,
                "time", 1.5f,
                "easetype", iTween.EaseType.easeOutElastic,
                "islocal", true));
            iTween.ShakePosition(gameObject, iTween.Hash("x", 0.1F, "z", 0.1F, "time", 0.5f));
        }
    }
}
