/*
 * Drives the character's Animator each frame from the LeftCatch and RightCatch buttons and the
 * boat's speed, and shows one of three net objects. Start finds the boat and hides all nets.
 * Update copies held buttons into animator bools and net visibility, and lets the "Net Above Head"
 * state override the side nets. Instance is set in Awake, and the crash methods toggle isCrashing
 * for callers outside this class.
 */
using UnityEngine;
using UnityEngine.UI;
using BoatTutorial;

public class PlayerController : MonoBehaviour
{
    private Animator girlyAnimator;
    private Rigidbody boatRidgidbody;
    public GameObject leftNet;
    public GameObject rightNet;
    public GameObject aboveNet;

    // Awake is called when the script instance is being loaded.
    private void Awake()
    {
        Instance = this;
    }

    public static PlayerController Instance;


    // Start is called before the first frame update
    public void Start()
    {
        girlyAnimator = GetComponent<Animator>();
        // Requires a scene object named exactly "Boat" with a Rigidbody; otherwise Find returns
        // null and this line throws.
        boatRidgidbody = GameObject.Find("Boat").GetComponent<Rigidbody>();
        leftNet.SetActive(false);
        rightNet.SetActive(false);
        aboveNet.SetActive(false);
    }

    // Update is called once per frame
    void Update()
    {
        if (Input.GetButton("LeftCatch"))
        {
            girlyAnimator.SetBool("holdingLeftTrigger", true);
            leftNet.SetActive(true);
        }
        else
        {
            if (girlyAnimator.GetBool("holdingLeftTrigger"))
            {
                girlyAnimator.SetBool("holdingLeftTrigger", false);
                leftNet.SetActive(false);
            }
        }
   
        if (Input.GetButton("RightCatch"))
        {
            girlyAnimator.SetBool("holdingRightTrigger", true);
            rightNet.SetActive(true);
        }
        else
        {
            if (girlyAnimator.GetBool("holdingRightTrigger"))
            {
                girlyAnimator.SetBool("holdingRightTrigger", false);
                rightNet.SetActive(false);
            }
        }
        // && binds tighter than ||, so this is true when one button is held and the other is
        // pressed this frame. On the next frame the else branch clears it, so the bool lasts one
        // frame.
        if (Input.GetButton("RightCatch") && Input.GetButtonDown("LeftCatch") || Input.GetButton("LeftCatch") && Input.GetButtonDown("RightCatch"))
        {
            girlyAnimator.SetBool("holdingBothTriggers", true );
        }
        else
        {
            if(girlyAnimator.GetBool("holdingBothTriggers"))
            {
                girlyAnimator.SetBool("holdingBothTriggers", false);
            }
        }

        // Runs after the side-net code, so the overhead net wins and both side nets are hidden
        // even while their buttons stay held.
        if(girlyAnimator.GetCurrentAnimatorStateInfo(0).IsName("Net Above Head"))
        {
            aboveNet.SetActive(true);
            rightNet.SetActive(false);
            leftNet.SetActive(false);
        }
        else
        {
            if(aboveNet.activeSelf == true)
            {
                aboveNet.SetActive(false);
            }
        }

        // Above 3 units per second turns balancing on: 3.5 does, exactly 3 does not.
        if (boatRidgidbody.velocity.magnitude > 3)
        {
            girlyAnimator.SetBool("isBalancing", true);
        }
        else
        {
            if (girlyAnimator.GetBool("isBalancing"))
            {
                girlyAnimator.SetBool("isBalancing", false);
            }
        }
        
    }

    public void CrashAnimationEnter()
    {
        girlyAnimator.SetBool("isCrashing", true);
    }

    public void CrashAnimationExit()
    {
        girlyAnimator.SetBool("isCrashing", false);
    }

}
