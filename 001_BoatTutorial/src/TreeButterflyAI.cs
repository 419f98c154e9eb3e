using UnityEngine;

public class TreeButterflyAI : ButterflyAI
{
	public GameObject bigTree;
	
	public Transform treeButterflyWaypoint;
	
	Transform nextWaypoint;
	
	Animator treeButterflyAnimator;
	
	bool hasMoved;
	
	/// <summary>
	/// With moveSpeed 0 and the resting animation, it stays put until BigTree sets
	/// moveTreeButterfly.
	/// </summary>
	private void Start ()
	{
		base.Start ();
		
		moveSpeed = 0;
		
		isBrave = true;
		
		// get animator
		treeButterflyAnimator = GetComponentInChildren<Animator>();
		
		// boolean should be set to true so animation plays sitting animation
		treeButterflyAnimator.SetBool("isResting", true);
		

	}
	
	public override void DoAction()
	{
		
		// Until both the flag is set and the move has finished, this does nothing at all.
		if (bigTree.GetComponent<BigTree>().moveTreeButterfly && !hasMoved)
		{	
			// when moving to the waypoint, move a bit faster
			moveSpeed = (speedNormal * 2.5f);
			
			// move him to the waypoint
			flyToLocation = treeButterflyWaypoint.position;
			 
			atLocation = false;
			
			// stop animation restin
			treeButterflyAnimator.SetBool("isResting", false);
			GoToWaypoint();
		}
		
		// once it has reached the waypoint, the tree butterfly flies normally like the other butterflies
		else if (hasMoved)
		{
			// Drops back from the 2.5× travel speed once, after arrival.
			if (moveSpeed > speedNormal)
				moveSpeed = speedNormal;
			
			// do regular things
			base.DoAction();
		}
		
		
	}
	
	
	public void GoToWaypoint ()
	{
		if (Vector3.Distance(transform.position, flyToLocation) > 0 && !atLocation)
		{
			transform.LookAt(flyToLocation);
            transform.position = Vector3.MoveTowards(transform.position, flyToLocation, moveSpeed);  
        }
		
		else 
		{
			atLocation = true;
			hasMoved = true;
			
			// Spawn is reset to the waypoint so the base wandering centres there from now on.
			spawnLocation = transform.position; // New Spawn Location
			startLocation = transform.position; // New Start Location
			flyToLocation = NewLocation(transform.position); // New Location
			
			// we dont want the tree butterfly to teleport again
			bigTree.GetComponent<BigTree>().moveTreeButterfly = false;
			
		}
	}
}
