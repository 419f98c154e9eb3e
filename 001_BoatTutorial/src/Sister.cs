/*
 * Moves the sister forward toward sisterStareLoc, later has her follow sisterButterfly, and
 * finally attaches her to it. The follow starts once the butterfly's flyToLocation equals
 * towerWaypoint's position. When she reaches it, her yaw is mirrored and she becomes its child.
 * The hasMoved flag then ends all further movement.
 */
using UnityEngine;

public class Sister : MonoBehaviour
{
    public GameObject sisterButterfly;
    public Transform towerWaypoint;

    [HideInInspector] public bool hasMoved;

    private bool sisterMovedForward;
    private Vector3 moveToLocation;
    public Transform sisterStareLoc;
    public float moveSpeed = 7.0f;

    private void Start()
    {
        moveToLocation = sisterButterfly.transform.position;
    }

    private void Update()
    {
        if (!sisterMovedForward)
        {
            // Schedules MoveForward 55 seconds later; each MoveForward call moves her by at most
            // one frame's Time.deltaTime toward the stare location.
            Invoke("MoveForward", 55);
        }

        if (transform.position == sisterStareLoc.position && !sisterMovedForward)
        {
            sisterMovedForward = true;
        }

        if (sisterButterfly.GetComponent<SisterFly>().flyToLocation == towerWaypoint.position)
        {
            if (hasMoved == false)
            {
                // Compares against the butterfly position stored on the previous frame, then
                // retargets its current position and steps at moveSpeed units per second.
                if (Vector3.Distance(transform.position, moveToLocation) > 0)
                {
                    moveToLocation = sisterButterfly.transform.position;
                    transform.position = Vector3.MoveTowards(transform.position, moveToLocation, moveSpeed * Time.deltaTime);
                }
                else
                {
                    transform.position = sisterButterfly.transform.position;
                    // Mirrors the yaw, e.g. 30° becomes −30°, before parenting to the butterfly.
                    transform.rotation = Quaternion.Euler(transform.rotation.eulerAngles.x, -transform.rotation.eulerAngles.y, transform.rotation.eulerAngles.z);
                    transform.SetParent(sisterButterfly.transform);
                    hasMoved = true;
                }
            }
        }
    }

    private void MoveForward()
    {
        if (hasMoved == false)
        {
            transform.position = Vector3.MoveTowards(transform.position, sisterStareLoc.position, Time.deltaTime);
        }
    }
}
