/*
 * Drives the girl's Animator from the catch buttons and boat speed, and picks the face texture on
 * faceMaterial from the current animator state. The net hitbox is switched on only during the net
 * states. A blink timer and blink counter run only in the idle states, and the counter leads to a
 * look-around and then a yawn. Update checks the states in a fixed order, so a later check
 * overwrites an earlier face choice in the same frame; for example, the crash face wins over the
 * idle face. While sister is active, the determined face replaces idle, and crashTexture serves as
 * her blink. Sounds go through the NetSounds and GirlySounds singletons, and the yawn through
 * BadEndingTrigger.
 */
using UnityEngine;

public class Catching : MonoBehaviour
{
    private Animator girlyAnimator;
    private Rigidbody boatRidgidbody;

    public GameObject netHitbox;
    public Material faceMaterial;

    public Texture idleTexture;
    public Texture idleBlinkTexture;
    public Texture smileTexture;
    public Texture crashTexture;
    public Texture yawnTexture;
    public Texture readingTexture;
    public Texture determinedTexture;

    /// <summary>
    /// Static fields are set before instance initialisers run, so the first blink is 10 seconds
    /// away.
    /// </summary>
    private float blinkTimer = blinkTime;
    private int blinkCounter;
    /// <summary>
    /// Number of idle blinks before a yawn is allowed.
    /// </summary>
    private int blinkMax = 9;
    private static float blinkTime = 10;
    private static float blinkHoldTime = 0.2f;
    private int randNum;
    /// <summary>
    /// Random.Range(1, 8) with ints gives 1 to 7, so a quick double blink (randNum 1) comes up
    /// about one time in seven.
    /// </summary>
    private int randMax = 8;

    /// <summary>
    /// Allows a single Idle 3 look-around per blink cycle; it is cleared on entering Idle 3 and set
    /// again when the face resets or the boat is moving.
    /// </summary>
    private bool canLookAround = true;

    public static Catching Instance;

    private void Awake()
    {
        Instance = this;
    }

    public GameObject boat;
    public GameObject particles;
    private static float stopTime = 5;
    /// <summary>
    /// Seconds before input may release the boat at the start, counted down in StopMovementAtStart.
    /// </summary>
    private float stopTimer = stopTime;

    public GameObject sister;

    public void Start()
    {
        girlyAnimator = GetComponent<Animator>();
        boatRidgidbody = GameObject.Find("Boat").GetComponent<Rigidbody>();
        // The net can only catch while a net animation is playing.
        netHitbox.SetActive(false);

        faceMaterial.SetTexture("_MainTex", idleTexture);
        randNum = Random.Range(1, randMax);
    }

    private void Update()
    {
        if(boat.GetComponent<B_BoatMovement>().stopAtStart == true)
        {
            // Runs until that method clears the boat's stopAtStart flag.
            StopMovementAtStart();
        }

        //Changes the animation bool depending on if the user is holding the trigger or not
        if (Input.GetButton("LeftCatch"))
        {
            girlyAnimator.SetBool("holdingLeftTrigger", true);
        }
        else if(girlyAnimator.GetBool("holdingLeftTrigger") == true)
        {
            girlyAnimator.SetBool("holdingLeftTrigger", false);
        }

        if (Input.GetButton("RightCatch"))
        {
            girlyAnimator.SetBool("holdingRightTrigger", true);
        }
        else if (girlyAnimator.GetBool("holdingRightTrigger") == true)
        {
            girlyAnimator.SetBool("holdingRightTrigger", false);
        }

        // GetButtonDown is true for one frame only, so holdingBothTriggers is a single-frame pulse
        // when the second trigger joins the first. The else branch clears it on the next frame.
        if (Input.GetButton("RightCatch") && Input.GetButtonDown("LeftCatch") || 
                                                Input.GetButton("LeftCatch") && Input.GetButtonDown("RightCatch"))
        {
            girlyAnimator.SetBool("holdingBothTriggers", true);
        }
        else if (girlyAnimator.GetBool("holdingBothTriggers") == true)
        {
            girlyAnimator.SetBool("holdingBothTriggers", false);
        }

        //Sets the net hitbox to on/off depending on the animation state
        if (girlyAnimator.GetCurrentAnimatorStateInfo(0).IsName("Net Left") || girlyAnimator.GetCurrentAnimatorStateInfo(0).IsName("Net Left Loop") ||
                girlyAnimator.GetCurrentAnimatorStateInfo(0).IsName("Net Right") || girlyAnimator.GetCurrentAnimatorStateInfo(0).IsName("Net Right Loop") ||
                girlyAnimator.GetCurrentAnimatorStateInfo(0).IsName("Net Up") || girlyAnimator.GetCurrentAnimatorStateInfo(0).IsName("Net Up Loop"))
        {
            // The face during a net swing is determined with the sister, otherwise a smile.
            netHitbox.SetActive(true);

            if (sister.activeSelf == true)
            {
                faceMaterial.SetTexture("_MainTex", determinedTexture);
            }
            else
            {
                faceMaterial.SetTexture("_MainTex", smileTexture);
            }
        }
        else if (netHitbox.activeSelf == true)
        {
            netHitbox.SetActive(false);
        }

        //Resets face back to its idle state once it has gone through the catching animations
        if (girlyAnimator.GetCurrentAnimatorStateInfo(0).IsName("Idle") || girlyAnimator.GetCurrentAnimatorStateInfo(0).IsName("Hold Hat") || 
                girlyAnimator.GetCurrentAnimatorStateInfo(0).IsName("Idle 3"))
        {
            //allows net sound to play while idle
            NetSounds.Instance.shouldNetSound = true;

            // While the sister is active the crash face is her blink, not an action face.
            if (faceMaterial.GetTexture("_MainTex") == smileTexture || (faceMaterial.GetTexture("_MainTex") == crashTexture && sister.activeSelf == false) ||
                faceMaterial.GetTexture("_MainTex") == yawnTexture || faceMaterial.GetTexture("_MainTex") == readingTexture)
            {
                if (sister.activeSelf == true)
                {
                    faceMaterial.SetTexture("_MainTex", determinedTexture);
                }
                else
                {
                    faceMaterial.SetTexture("_MainTex", idleTexture);
                }

                // Restarts the 10-second blink wait so she doesn't blink the moment an action
                // ends.
                blinkTimer = blinkTime;
                blinkCounter = 0;
                canLookAround = true;
            }

            // With the sister active, any face other than determined or her crash-face blink is
            // forced back to determined.
            if (sister.activeSelf == true && faceMaterial.GetTexture("_MainTex") != determinedTexture && faceMaterial.GetTexture("_MainTex") != crashTexture)
            {
                faceMaterial.SetTexture("_MainTex", determinedTexture);
            }

            //Resets texture if face is idle
            //And makes her blink once certain amount of time has passed
            if (blinkTimer <= 0 && (faceMaterial.GetTexture("_MainTex") == idleTexture || faceMaterial.GetTexture("_MainTex") == determinedTexture))
            {
                if (sister.activeSelf == true)
                {
                    faceMaterial.SetTexture("_MainTex", crashTexture);
                }
                else
                {
                    faceMaterial.SetTexture("_MainTex", idleBlinkTexture);
                }
                // The blink face is held for 0.2 seconds before the branch below reopens the eyes.
                blinkTimer = blinkHoldTime;
                // Blinks during Hold Hat don't count toward the look-around or the yawn.
                if (girlyAnimator.GetCurrentAnimatorStateInfo(0).IsName("Idle") ||
                    girlyAnimator.GetCurrentAnimatorStateInfo(0).IsName("Idle 3"))
                {
                    blinkCounter += 1;
                }

                randNum = Random.Range(1, randMax);
            }
            //After she blinks, resets the face
            else if (blinkTimer <= 0 && (faceMaterial.GetTexture("_MainTex") == idleBlinkTexture || faceMaterial.GetTexture("_MainTex") == crashTexture))
            {
                if (sister.activeSelf == true)
                {
                    faceMaterial.SetTexture("_MainTex", determinedTexture);
                }
                else
                {
                    faceMaterial.SetTexture("_MainTex", idleTexture);
                }

                //Occasionally makes her blink again right away
                if (randNum <= 1)
                {
                    blinkTimer = blinkHoldTime;
                }
                else
                {
                    // The float overload picks a wait between 8 and 10 seconds.
                    blinkTimer = Random.Range(blinkTime - 2, blinkTime);
                }
            }
            else
            {
                // The timer only runs down inside the idle states above, so blinks pause during
                // other animations.
                blinkTimer -= Time.deltaTime;
            }
        }

        // Above 3 units/s she balances, and the blink count restarts, so a yawn needs a stretch of
        // slow travel.
        if(boatRidgidbody.velocity.magnitude  > 3f)
        {
            girlyAnimator.SetBool("isBalancing", true);

            if(blinkCounter != 0)
            {
                blinkCounter = 0;
                canLookAround = true;
            }
        }
        else if (girlyAnimator.GetBool("isBalancing") == true)
        {
            girlyAnimator.SetBool("isBalancing", false);
        }

        if (girlyAnimator.GetCurrentAnimatorStateInfo(0).IsName("Crash (Hard)") || girlyAnimator.GetCurrentAnimatorStateInfo(0).IsName("Crash (Soft)"))
        {
            faceMaterial.SetTexture("_MainTex", crashTexture);
        }

        //Lets her yawn after she's blinked blinkMax times
        if(blinkCounter >= blinkMax)
        {
            girlyAnimator.SetBool("canYawn", true);
            blinkCounter = 0;
        }
        //Sets the yawning face
        if (girlyAnimator.GetCurrentAnimatorStateInfo(0).IsName("Yawning"))
        {
            faceMaterial.SetTexture("_MainTex", yawnTexture);

            //Brings her eyelids down a notch
            if (girlyAnimator.GetBool("canYawn") == true)
            {
                BadEndingTrigger.Instance.UpYawn();
                girlyAnimator.SetBool("canYawn", false);
                GirlySounds.Instance.PlaySound(Random.Range(5, 7), 0.6f);
            }
        }

        // blinkMax / 2 is integer division: 9 / 2 = 4, Ceil keeps 4, so the look-around is
        // requested at 5 blinks.
        if(blinkCounter == blinkMax - Mathf.Ceil(blinkMax / 2) && canLookAround == true)
        {
            girlyAnimator.SetBool("isIdle3", true);
        }
        if(girlyAnimator.GetCurrentAnimatorStateInfo(0).IsName("Idle 3"))
        {
            // Clears the request once Idle 3 is playing, so the animator does not loop back into
            // it.
            if(girlyAnimator.GetBool("isIdle3") == true)
            {
                girlyAnimator.SetBool("isIdle3", false);
            }
            canLookAround = false;
        }

        //Sets reading faces
        if (girlyAnimator.GetCurrentAnimatorStateInfo(0).IsName("Getting Book Out") || girlyAnimator.GetCurrentAnimatorStateInfo(0).IsName("Putting Book Away"))
        {
            //stops net sound from playing on animation
            NetSounds.Instance.shouldNetSound = false;

            if (sister.activeSelf == true)
            {
                faceMaterial.SetTexture("_MainTex", determinedTexture);
            }
            else
            {
                faceMaterial.SetTexture("_MainTex", idleTexture);
            }
        }
        if(girlyAnimator.GetCurrentAnimatorStateInfo(0).IsName("Reading Loop"))
        {
            //stops net sound from playing on animation
            NetSounds.Instance.shouldNetSound = false;

			if (sister.activeSelf == true)
			{
				faceMaterial.SetTexture("_MainTex", determinedTexture);
			}
			else
			{
				faceMaterial.SetTexture("_MainTex", readingTexture);
			}
        }

        //Sets catching face
        if (girlyAnimator.GetCurrentAnimatorStateInfo(0).IsName("Catch Lord Fly (Part 1)"))
        {
            faceMaterial.SetTexture("_MainTex", idleTexture);
        }
        // caughtLordFly is cleared after the sound, so one of sounds 20–22 plays once per catch.
        if (girlyAnimator.GetCurrentAnimatorStateInfo(0).IsName("Catch Lord Fly (Part 2)"))
        {
            faceMaterial.SetTexture("_MainTex", smileTexture);

            if (girlyAnimator.GetBool("caughtLordFly") == true)
            {
                GirlySounds.Instance.PlaySound(Random.Range(20, 23), 1f);
                girlyAnimator.SetBool("caughtLordFly", false);
            }
        }

        Sounds();
    }

    //Enters hard crashing
    public void HardCrashAnimationEnter()
    {
        // Starts the hard crash animation; CrashAnimationExit clears both crash flags.
        girlyAnimator.SetBool("isCrashingHard", true);
    }

    //Enters soft crashing
    public void SoftCrashAnimationEnter()
    {
        girlyAnimator.SetBool("isCrashingSoft", true);
    }

    public void CrashAnimationExit()
    {
        if (girlyAnimator.GetBool("isCrashingSoft") == true)
        {
            girlyAnimator.SetBool("isCrashingSoft", false);
        }

        if (girlyAnimator.GetBool("isCrashingHard") == true)
        {
            girlyAnimator.SetBool("isCrashingHard", false);
        }
    }

    private void Sounds()
    {
        if(Input.GetButtonDown("RightCatch") || Input.GetButtonDown("LeftCatch"))
        {
            // One of net sounds 0–2 plays on the frame either catch button goes down.
            NetSounds.Instance.PlaySound(Random.Range(0, 3), 1f);
        }
    }

    public void StopMovementAtStart()
    {
        // For the first 5 seconds input is ignored; after that, any stick, left trigger or catch
        // input releases the boat, starts the motor kickup fade and unpauses her.
        if(stopTimer <= 0)
        {
            if(Mathf.Abs(Input.GetAxis("Vertical")) > 0f || Mathf.Abs(Input.GetAxis("Horizontal")) > 0f || Mathf.Abs(Input.GetAxis("LeftTrigger")) > 0f ||
                Input.GetButton("RightCatch") || Input.GetButtonDown("LeftCatch"))
            {
                boat.GetComponent<B_BoatMovement>().stopAtStart = false;
                particles.GetComponent<ParticleMotorKickup>().fadeInPlayKickup = true;
                girlyAnimator.SetBool("isPaused", false);
            }
        }
        else
        {
            stopTimer -= Time.deltaTime;
        }
    }
}
