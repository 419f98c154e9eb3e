/*
 * Butterfly variant whose DoAction runs two scripted trips before falling back to the base wander:
 * after ChimeButterflyHideTrigger sets startHiding it flies once to hideWaypoint, and while
 * WindChimeLogic.hitAll holds it flies to chimeButterflyWaypoint. Start makes it brave, so the
 * base Fear is skipped.
 */
using UnityEngine;

public class ChimeButterflyAI : ButterflyAI {
    public Transform chimeButterflyWaypoint;
    private Transform nextWaypoint;
    public GameObject windChimeLogic;
    private Animator chimeButterflyAnimator;

    bool hasMoved = false;
    bool movedBack = false;
    public Transform hideWaypoint;
    public GameObject hideTrigger;

    void Start () {
        base.Start();
        isBrave = true;
        chimeButterflyAnimator = GetComponentInChildren<Animator>();
    }
	
	public override void DoAction() {
        if (hideTrigger.GetComponent<ChimeButterflyHideTrigger>().startHiding && !hasMoved)
        {
            atLocation = false;
            GoToWaypoint(hideWaypoint);
        }
        else if (windChimeLogic.GetComponent<WindChimeLogic>().hitAll)
        {
            atLocation = false;
            GoToWaypoint(chimeButterflyWaypoint);
        }
        else
        {
            base.DoAction();
        }
    }

    public void GoToWaypoint(Transform waypoint)
    {
        if (Vector3.Distance(transform.position, waypoint.position) > 0f && !atLocation)
        {
            if (moveSpeed != speedFear)
            {
                moveSpeed = speedFear;
            }

            transform.LookAt(waypoint.position);
            transform.position = Vector3.MoveTowards(transform.position, waypoint.position, moveSpeed);
        }
        else
        {
            // On arrival the waypoint becomes the new spawn and start point, wander speed is
            // halved and a nearby target is picked.
            atLocation = true;

            // A hitAll arrival after an earlier move clears hitAll and deactivates the chime
            // logic; with no earlier move, the next call, already at the waypoint, does it.
            if (windChimeLogic.GetComponent<WindChimeLogic>().hitAll && hasMoved)
            {
                movedBack = true;
            }

            hasMoved = true;

            moveSpeed = speedNormal / 2;
            
            spawnLocation = transform.position;
            startLocation = transform.position;
            flyToLocation = NewLocation(transform.position);

            if (movedBack)
            {
                windChimeLogic.GetComponent<WindChimeLogic>().hitAll = false;
                windChimeLogic.SetActive(false);
            }
        }
    }
}
