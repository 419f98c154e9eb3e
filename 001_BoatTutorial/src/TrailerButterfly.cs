/*
 * Wanders a butterfly along x in small steps; about 30 times a second DoAction moves it toward its
 * target, corrects the bounds, then faces the target. Each new target lies 1.25 units further
 * along x, with up to ±0.25 random jitter on y and z. Direction flips once the butterfly travels
 * xRadius past its spawn point, and leaving the yzRadius box pulls the target back to the spawn's
 * y and z. Start also randomizes speed, flap variant and animation speed.
 */
using UnityEngine;

public class TrailerButterfly : MonoBehaviour
{
	[HideInInspector] public float moveSpeed;
	[HideInInspector] public Vector3 spawnLocation;
	[HideInInspector] public Vector3 startLocation;
	[HideInInspector] public Vector3 flyToLocation;
	[HideInInspector] public bool backToSpawn;
	[HideInInspector] public bool atLocation;
	/// <summary>
	/// Direction flag: false puts new targets toward +x, true toward −x.
	/// </summary>
	bool headingBack;
	[HideInInspector] public int randNum;
	
	
	// If they are outside the circle, do something
	public int xRadius = 50;
	public int yzRadius = 5;
	
	float moveDistanceX = 1.25f;
	float moveDistanceYZ = 0.25f;
	
	int randMax = 15;
	
	Animator butterflyChildAnimator;
	
	[HideInInspector] public bool isActive = true;
	
	public virtual void Start ()
	{
		spawnLocation = transform.position;
		startLocation = transform.position;
		flyToLocation = NewLocation(transform.position); // New Location
		moveSpeed = Random.Range(0.05f, 0.125f);
		butterflyChildAnimator = GetComponentInChildren<Animator>();
		
		// Integer Random.Range excludes the max, so randNum is 1–14, and 8 of those 14 values pick
		// the alternate flap.
		randNum = Random.Range(1, randMax);
		if (randNum <= 8)
		{
			butterflyChildAnimator.SetBool("AltFlap", true);
		}
		butterflyChildAnimator.speed = Random.Range(0.5f, 1.3f);
		
		// An interval of 0.0333 seconds gives about 30 calls per second; moveSpeed is distance per
		// call, not per second.
		InvokeRepeating("DoAction", 0, 0.033333333f);
	}
	
	public virtual void DoAction ()
	{
		Move();
		OutsideRadius();
		transform.LookAt(flyToLocation); // Always look at the fly to location
	}
	
	public virtual Vector3 NewLocation(Vector3 location)
	{
		Vector3 newLocation;
		
		if (!headingBack)
		{
			newLocation = new Vector3(
			location.x + moveDistanceX, 
			location.y + Random.Range(-moveDistanceYZ, moveDistanceYZ),
			location.z + Random.Range(-moveDistanceYZ, moveDistanceYZ)
			);
		}
		
		else 
		{
			newLocation = new Vector3(
			location.x - moveDistanceX, 
			location.y + Random.Range(-moveDistanceYZ, moveDistanceYZ),
			location.z + Random.Range(-moveDistanceYZ, moveDistanceYZ)
			);
		}
		
		return newLocation;
	}
	
    public virtual void Move ()
	{
		if (Vector3.Distance(transform.position, flyToLocation) > 0 && !atLocation)
		{
           transform.position = Vector3.MoveTowards(transform.position, flyToLocation, moveSpeed);
        }
		
		else if (!atLocation)
		{
			atLocation = true;
		}

		
		// Reaching the target picks the next one in the same call, so the butterfly never idles
		// for a tick.
		if (atLocation)
		{
			startLocation = transform.position; // New Start Location
			flyToLocation = NewLocation(transform.position); // New Location
			atLocation = false;
			randNum = Random.Range(1, randMax);
		}		
	}
	
	public virtual void OutsideRadius ()
	{
		// Y/Z Axes
		if (transform.position.y > spawnLocation.y + yzRadius || transform.position.y < spawnLocation.y - yzRadius || transform.position.z > spawnLocation.z + yzRadius || transform.position.z < spawnLocation.z - yzRadius)
		{
			if (!headingBack)
			{
				startLocation = transform.position; // Back to Start Location
				flyToLocation = new Vector3(transform.position.x + moveDistanceX, spawnLocation.y, spawnLocation.z);
			}
			
			else
			{
				startLocation = transform.position; // Back to Start Location
				flyToLocation = new Vector3(transform.position.x - moveDistanceX, spawnLocation.y, spawnLocation.z);
			}			
			
			atLocation = false;
			randNum = Random.Range(1, randMax);
		}
			
		// X-Axis
		if (transform.position.x >= spawnLocation.x + xRadius && !headingBack || transform.position.x <= spawnLocation.x - xRadius && headingBack)
		{
			if (!headingBack)
			{
				startLocation = transform.position; // Back to Start Location
				flyToLocation = new Vector3(transform.position.x - moveDistanceX, spawnLocation.y, spawnLocation.z);
			}
			
			else
			{
				startLocation = transform.position; // Back to Start Location
				flyToLocation = new Vector3(transform.position.x + moveDistanceX, spawnLocation.y, spawnLocation.z);
			}
			
			// Example with spawn x 0 and xRadius 50: heading out, reaching x 50 sets the target to
			// 48.75 and flips direction, so steps go −x until x falls to −50.
			headingBack = !headingBack;
			
			atLocation = false;
			randNum = Random.Range(1, randMax);
		}
	}
}
