/*
 * Animates one butterfly through a DoAction repeat at 1/30 s started in Start: timid ones run Fear
 * first, and when not fleeing the butterfly wanders with Move, is pulled back toward spawnLocation
 * by OutsideRadius, then faces flyToLocation. A roll from 1 to 14 in randNum picks each wander
 * choice and where a return may stop, and is redrawn after most decisions. atLocation, backToSpawn
 * and feared hand control between the three methods. Start finds the objects named Boat and Girly;
 * tag "Butterfly" uses fearRangeNormal, other tags fearRangeLord, and "Waypoint Butterfly" resumes
 * at speedChase after a pause.
 */
using UnityEngine;

public class ButterflyAI : MonoBehaviour
{

    [HideInInspector]
    public float speedNormal;
    [HideInInspector]
    public float speedFear;
    [HideInInspector]
    public float moveSpeed;
	[HideInInspector]
	public static float speedChase = 0.417f;
    [HideInInspector]
    public Vector3 spawnLocation;
	[HideInInspector]
	public Vector3 startLocation;
	[HideInInspector]
	public Vector3 flyToLocation;
	[HideInInspector]
	public bool backToSpawn;
	[HideInInspector]
    public bool atLocation;
    [HideInInspector]
    public int randNum;
    [HideInInspector]
    public bool feared;
    [HideInInspector]
    public float fearRange;
    [HideInInspector]
    public static float stopTime = 0.75f;
    /// <summary>
    /// Pause countdown; it loses fixedDeltaTime per DoAction call, so with a 0.02 fixed step a 0.75
    /// pause spans about 38 calls, roughly 1.25 s at 30 calls per second.
    /// </summary>
    [HideInInspector]
    public float stopTimer = stopTime;
    [HideInInspector]
    public int fearRangeNormal = 7;
    [HideInInspector]
    public int fearRangeLord = 11;
    [HideInInspector]
    public bool isActive = true;

    private Rigidbody boatRigidBody;
	[HideInInspector]
    public Transform girlyTransform;
    [HideInInspector]
    public bool isBrave;
	private Animator butterflyChildAnimator;

	/// <summary>
	/// Each new wander target lies within ±0.75 in x and z and ±0.25 in y of the current spot, e.g.
	/// from (10, 1, 5) x falls in 9.25..10.75.
	/// </summary>
	private float moveDistanceXZ = 0.75f;
	private float moveDistanceY = 0.25f;
	private float butterflyRadius = 2;
    private int randMax = 15;

	public virtual void Start()
    {
        // Speeds are MoveTowards steps per call, so 0.03 at 30 calls per second moves about 0.9
        // units per second.
        speedNormal = UnityEngine.Random.Range(0.025f, 0.04f);

        speedFear = UnityEngine.Random.Range(0.150f, 0.225f);

        moveSpeed = speedNormal;

        spawnLocation = transform.position;
		startLocation = transform.position;
		flyToLocation = NewLocation(transform.position);

        boatRigidBody = GameObject.Find("Boat").GetComponent<Rigidbody>();
		girlyTransform = GameObject.Find ("Girly").GetComponent<Transform>();
		butterflyChildAnimator = GetComponentInChildren<Animator>();

        randNum = Random.Range(1, randMax);

        if (tag == ("Butterfly"))
        {
            // Rolls 5–14 make 10 of 14 plain butterflies brave; brave ones skip Fear entirely.
            if (randNum >= 5)
            {
                isBrave = true;
            }

            fearRange = fearRangeNormal;
        }
        else
        {
            fearRange = fearRangeLord;
        }

        if (tag == ("Maze Butterfly"))
        {
            isBrave = true;
        }

		if (randNum <= 8)
		{
			butterflyChildAnimator.SetBool ("AltFlap", true);
		}
		butterflyChildAnimator.speed = UnityEngine.Random.Range(0.5f, 1.3f);

		InvokeRepeating("DoAction", 0f, 1f / 30f);
	}

	public virtual void DoAction()
    {
        if (!isBrave)
        {
            Fear();
        }

        if (!feared)
        {
            Move();
            OutsideRadius();
        }
        transform.LookAt(flyToLocation);
    }

	public virtual Vector3 NewLocation(Vector3 location)
    {
		Vector3 newLocation 
			= new Vector3(
			location.x + UnityEngine.Random.Range(-moveDistanceXZ, moveDistanceXZ)
			, location.y + UnityEngine.Random.Range(-moveDistanceY, moveDistanceY)
			, location.z + UnityEngine.Random.Range(-moveDistanceXZ, moveDistanceXZ));

		return newLocation;
	}
	
	public virtual void Move()
    {
		// MoveTowards stops exactly on the target, so the distance reaches 0 and arrival is
		// detected.
		if (Vector3.Distance(transform.position, flyToLocation) > 0f && !atLocation) 
        {
			transform.position = Vector3.MoveTowards(transform.position, flyToLocation, moveSpeed);
		}
        else if (!atLocation)
        {
			atLocation = true;
		}

		if(atLocation)
        {
            // On arrival the roll decides: 1 pauses for stopTimer then picks a new target, 2–3 fly
            // back to the previous leg's start, 4–14 pick a fresh nearby target, giving 1/14, 2/14
            // and 11/14 odds. A pause keeps its roll until the timer runs out.
            if (randNum <= 1)
            {
                if (moveSpeed != 0)
                {
                    moveSpeed = 0;
                }

                if (stopTimer <= 0)
                {
                    stopTimer = stopTime;

                    if (tag == ("Waypoint Butterfly"))
                    {
                        moveSpeed = speedChase;
                    }
                    else
                    {
                        moveSpeed = speedNormal;
                    }

					startLocation = transform.position;
					flyToLocation = NewLocation(transform.position);
					atLocation = false;
					randNum = UnityEngine.Random.Range(1, randMax);
                }
                else
                {
                    stopTimer -= Time.fixedDeltaTime;
                }
            }
			else if(randNum >= 2 && randNum <= 3)
            {
				flyToLocation = startLocation;
				atLocation = false;
				randNum = UnityEngine.Random.Range(1, randMax);
			}
			else if (randNum >= 4)
            {
				startLocation = transform.position;
				flyToLocation = NewLocation(transform.position);
				atLocation = false;
				randNum = UnityEngine.Random.Range(1, randMax);
			}
        }
	}

	public virtual void OutsideRadius()
    {
		if (Vector3.Distance(spawnLocation, transform.position) >= butterflyRadius && !backToSpawn) 
        {
			startLocation = transform.position;
			flyToLocation = spawnLocation;
			backToSpawn = true;
			atLocation = false;
            randNum = UnityEngine.Random.Range(1, randMax);
        }

		if (backToSpawn)
        {
            // During a return the butterfly may settle early, and the closer the band it has
            // reached, the more rolls accept it: at 0.9 units with roll 8 the 0.33 and 0.67 bands
            // fail, then the 1.0 band with roll ≤8 matches. Setting atLocation hands it back to
            // Move's roll.
            if (Vector3.Distance(spawnLocation, transform.position) <= butterflyRadius * 1/6 && randNum <= 6)
            {
                backToSpawn = false;

                atLocation = true;
                randNum = UnityEngine.Random.Range(1, randMax);
            }
            else if (Vector3.Distance(spawnLocation, transform.position) <= butterflyRadius * 2/6 && randNum <= 7)
            {
                backToSpawn = false;

                atLocation = true;
                randNum = UnityEngine.Random.Range(1, randMax);
            }
            else if (Vector3.Distance(spawnLocation, transform.position) <= butterflyRadius * 3/6 && randNum <= 8)
            {
                backToSpawn = false;

                atLocation = true;
                randNum = UnityEngine.Random.Range(1, randMax);
            }
            else if (Vector3.Distance(spawnLocation, transform.position) <= butterflyRadius * 4/6 && randNum <= 9)
            {
                backToSpawn = false;

                atLocation = true;
                randNum = UnityEngine.Random.Range(1, randMax);
            }
            else if (Vector3.Distance(spawnLocation, transform.position) <= butterflyRadius * 5/6 && randNum <= 10)
            {
                backToSpawn = false;

                atLocation = true;
                randNum = UnityEngine.Random.Range(1, randMax);
            }
            else if (Vector3.Distance(spawnLocation, transform.position) <= butterflyRadius * 6/6 && randNum >= 11)
            {
                backToSpawn = false;

                atLocation = true;
                randNum = UnityEngine.Random.Range(1, randMax);
            }
        }
	}

	public virtual void Fear()
    {
		// Within fearRange of the Girly transform, the first call starts a flee at speedFear and
		// widens fearRange by 10–35%, so the butterfly must get farther away before the flee ends.
		if (Vector3.Distance(transform.position, girlyTransform.position) < fearRange) 
        {
			if (!feared)
            {
				feared = true;
				atLocation = false;
				backToSpawn = false;
				stopTimer = stopTime;
				moveSpeed = speedFear;
                fearRange *= UnityEngine.Random.Range(1.1f, 1.35f);
				randNum = UnityEngine.Random.Range(1, randMax);
                // The flee target scales a nearby point per axis by the sign of the boat's
                // velocity plus an integer from -5 to 4, and Mathf.Sign(0) is 1; e.g. point x 10,
                // boat moving toward -x, integer 3 gives factor 2 and x 20.
                flyToLocation = Vector3.Scale
                    (NewLocation(transform.position), new Vector3
                        (Mathf.Sign(boatRigidBody.velocity.x) + UnityEngine.Random.Range(-5, 5), 1,
                        Mathf.Sign(boatRigidBody.velocity.z) + UnityEngine.Random.Range(-5, 5)));
                
			}

			if (Vector3.Distance(transform.position, flyToLocation) > 0f && !atLocation)
            {
				transform.position = Vector3.MoveTowards(transform.position, flyToLocation, moveSpeed);
			} else
            {
				atLocation = true;
			}

			// Arriving ends the flee, restoring normal speed and the tag's fear range with
			// spawnLocation as target.
			if(atLocation)
            {
                flyToLocation = spawnLocation;
                moveSpeed = speedNormal;
                feared = false;
                fearRange = tag == ("Butterfly") ? fearRangeNormal : fearRangeLord;
            }
        }
        else if (feared)
        {
            flyToLocation = spawnLocation;
            moveSpeed = speedNormal;
            feared = false;
            fearRange = tag == ("Butterfly") ? fearRangeNormal : fearRangeLord;
        }
    }
}
