using UnityEngine;

/// <summary>
/// Sister fly flies away after big balloon has moved!
/// </summary>
public class SisterFly : ButterflyAI
{
	public Transform[] waypoints;
	private int waypointCounter;
	private bool hasMoved;
	public GameObject sister;
	private AudioSource audio;
	public float slowDownRate;
	private bool slowDown;
	private bool playAudio = true;
	
	private void Awake ()
	{
		audio = GetComponent<AudioSource>();
		audio.ignoreListenerVolume = true;
	}
	
	private void Start ()
	{
		// Update multiplies this by 500 and by frame time: 0.04 × 500 = 20 units per second, about
		// 0.33 per frame at 60 fps.
		speedNormal = 0.04f; // set this speed high - overrided in Update function
		waypointCounter = 0;
		sister.SetActive(true);
	}
	
	
	private void Update ()
	{
		if (!hasMoved)
		{
			// Once slowing starts, the speed is no longer reset each frame, so the deceleration
			// below accumulates.
			if (!slowDown)
			{
				moveSpeed = (speedNormal * 500f) * Time.deltaTime; 
			}
			// waypoints needs at least six entries, since indices 4 and 5 are read every frame.
			flyToLocation = waypoints[waypointCounter].position;
			atLocation = false;
			
			GoToWaypoint();
		}
		
		
		// determines when it should slow down
		if (flyToLocation == waypoints[4].transform.position && Vector3.Distance(transform.position, flyToLocation) <= 120f && moveSpeed > 0.1f)
		{
			
			if (!slowDown)
			{
				slowDown = true;
			}
				
			// Slowing only applies while heading to waypoint 4, within 120 units of it, and above
			// 0.1 speed.
			moveSpeed -= slowDownRate * Time.deltaTime;
		}
			
		// they both will 'hover around' the balloon once they reach it
		if (flyToLocation == waypoints[5].transform.position)
		{
			// Holds position at waypoint 5 until Sister reports it has moved, then resumes the
			// route.
			if (!sister.GetComponent<Sister>().hasMoved)
			{
				hasMoved = true;
			}
			
			else
			{
				hasMoved = false;
				if (slowDown)
					slowDown = false;
			}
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
			waypointCounter++;
			
			// Past the last waypoint the object is deactivated, so Update stops running.
			if (waypointCounter >= waypoints.Length)
			{
				// game over
				gameObject.SetActive(false);
				hasMoved = true;
			}
			
			if (waypointCounter <= waypoints.Length - 1)
				flyToLocation = waypoints[waypointCounter].position;
		}
	}
}
