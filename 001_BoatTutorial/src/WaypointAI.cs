/*
 * A waypoint butterfly that rests until the race start object reports started, then flies through
 * its waypoints at the chase speed and loops at either end. At each arrival, the sight trigger's
 * flyBackwards flag picks the direction. DoAction hands over to the base behaviour only when the
 * butterfly is neither resting nor feared. Fear sets feared and nothing here clears it, so the
 * race path keeps running from then on.
 */
using UnityEngine;

public class WaypointAI : ButterflyAI
{
	[HideInInspector] public int waypointCounter;
	public Transform[] waypoints;
	
	public GameObject sightTrigger;
	
	public GameObject butterflyRaceStart;
	
	[HideInInspector] public Animator waypointButterflyAnimator;
	
	public override void Start ()
	{
		base.Start ();
		// set all him to default
		moveSpeed = 0;
		// The counter starts at 10, so the first target is waypoints[10]; the array needs at least
		// 11 entries.
		waypointCounter = 10;
		
		// set the Waypoint Butterfly's animator
		waypointButterflyAnimator = GetComponentInChildren<Animator>();
		waypointButterflyAnimator.SetBool("isResting", true);
		
		// setting fear range to 0
		fearRange = fearRangeLord * 0;
	}
	
	public override void DoAction()
	{ 
		
		if (!waypointButterflyAnimator.GetBool("isResting") && !feared)
		{	
			base.DoAction ();
			
		}
		
		else
			
		{
			Fear ();
		}
		
		
	}
	
	
	
	public override void Fear ()
	{
		// move to first waypoint
		if (butterflyRaceStart.GetComponent<ButterflyRaceStart>().raceStarted && !feared)
		{
			atLocation = false;
			backToSpawn = false;
			stopTimer = ButterflyAI.stopTime;
			moveSpeed = ButterflyAI.speedChase;
			

			
			waypointButterflyAnimator.SetBool("isResting", false);
			
			flyToLocation = waypoints[waypointCounter].position;
			transform.LookAt(flyToLocation);
			feared = true;
			
			
		}

		
		if (feared)
		{
			if (Vector3.Distance(transform.position, flyToLocation) > 0)
			{				
			    transform.position = Vector3.MoveTowards(transform.position, flyToLocation, moveSpeed);  
	        }
			
			else 
			{
				
				
				if (sightTrigger.GetComponent<SightTrigger>().flyBackwards)
				{
					// go backwards through the list of waypoints
            		waypointCounter--;
            	
  					// Wraps backward travel, so stepping back from index 0 goes to the last
  					// waypoint.
  					if (waypointCounter < 0)
  					{
           			    waypointCounter = waypoints.Length - 1;
					}
					
					flyToLocation = waypoints[waypointCounter].position;
				}
    			
	            else
    	        {		
        	        waypointCounter++;
        	    
            	    // Going past the last index restarts at waypoint 0.
            	    if (waypointCounter >= waypoints.Length)
					{
                	    waypointCounter = 0;
	                }
					
					flyToLocation = waypoints[waypointCounter].position;
                } 
				
				
				transform.LookAt(flyToLocation);
			}
				
		}
		
	}
}
