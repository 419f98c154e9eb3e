/*
 * Drives the player boat through its Rigidbody on every physics step: FixedUpdate refreshes the
 * axis fields, then runs Increases, Acceleration, Turning, FrontOfBoatPushUp, FloatingSimulation
 * and Sounds in that order. Increases ramps forwardSpeed, backwardSpeed and a bow-lift torque that
 * the later steps clamp and apply. MotorRotation, called from Turning, swings the motor model and
 * drains that torque during hard turns. Awake stores the component in the static Instance for
 * other scripts.
 */
using UnityEngine;

public class B_BoatMovement : MonoBehaviour {

    public float maxSpeed;
    public float speedIncrease;
    public float rotationIncrease;
    public float yTurnRate;
    public float noAccelTurnRate;
    public float accelTurnRate;
	public Rigidbody rb;
    public static B_BoatMovement Instance;
    public GameObject motor;
    public GameObject propeller;
    public bool shouldAccelWork;
    public float propSpeed;
    public float topBackwardSpeed = 1000;
    public float backwardSpeedIncrease = 10;
    public bool shouldControlsWork = true;
    [HideInInspector]
    public bool stopAtStart = true;

    private float turnAngle;
    private float movement;
    private float upwardMovement;
    private float verticalAxisInput;
    private float reverseVerticalAxisInput;
    /// <summary>
    /// Bow-lift torque: +5 per step while accelerating, -25 per step otherwise and -15 per step in
    /// hard turns; FrontOfBoatPushUp clamps the stored value to 0..900 before applying it.
    /// </summary>
    private float torque;
    private float zAxisClamp;

    private float motorTurning;
    private float motorClamp;
    private float forwardSpeed;
    private float backwardSpeed;
    private float motorSmoothTurn;
    private bool motorFinishedRotating = true;
    private Vector3 motorBeginningPosition;

    private AudioSource audio;
    private float propSpin;
    private bool fadeInAudio = true;
    [Range(0f, 1f)]
    [SerializeField]
    private float _lerpRate;
    [SerializeField]
    [Range(0f, 1f)]
    private float yRotation;
    [SerializeField]
    [Range(0f, 1f)]
    private float yAngle;
    private float vol;
    

    void Awake() {
        Instance = this;
        rb = GetComponent<Rigidbody>();
		motorBeginningPosition = motor.transform.localEulerAngles;
		rb.maxAngularVelocity = 2;
    }

    void Start() {
        audio = GetComponent<AudioSource>();
        audio.Play();
    }

    void FixedUpdate() {

        // Outside full control the last read turnAngle and reverseVerticalAxisInput stay in
        // effect, since these fields are not cleared.
        if (shouldControlsWork && !stopAtStart)
        {
            verticalAxisInput = Input.GetAxis("Vertical");
            reverseVerticalAxisInput = Input.GetAxis("LeftTrigger");
            turnAngle = Input.GetAxis("Horizontal");
            motorTurning = -turnAngle;

        } else if (shouldAccelWork)
        {
            verticalAxisInput = Input.GetAxis("Vertical");
        }

        Increases();
        Acceleration();
        Turning();
        FrontOfBoatPushUp();
        FloatingSimulation();
        Sounds();
    }

    void Increases() {
        // forwardSpeed grows by speedIncrease per step and snaps to 0 when the stick drops; e.g.
        // speedIncrease 2 gives 2, 4, 6 … until Acceleration clamps it to maxSpeed.
        if (verticalAxisInput > 0.05f)
        {
            forwardSpeed += speedIncrease;
            torque += 5;
        }
        else
        {
            forwardSpeed = 0;
            torque -= 25;
        }

        if (Input.GetAxis("LeftTrigger") > 0.05f && shouldControlsWork)
        {
            backwardSpeed += backwardSpeedIncrease;
        }
        else
        {
            backwardSpeed = 0;
        }
    }

    void Acceleration() {
        forwardSpeed = Mathf.Clamp(forwardSpeed, 0f, maxSpeed);
        backwardSpeed = Mathf.Clamp(backwardSpeed, 0f, topBackwardSpeed);
        // Thrust scales with both stick and ramp: stick 0.5 with forwardSpeed 40 pushes with 20
        // along the bow.
        movement = verticalAxisInput * forwardSpeed;
        propSpin = rb.velocity.magnitude * propSpeed;

        // Tests the live Vertical axis while the force uses the stored verticalAxisInput; the two
        // agree only when FixedUpdate refreshed Vertical this step.
        if (Input.GetAxis("Vertical") > 0.05f)
        {
            rb.AddForce(transform.forward * movement);
            
            propSpin = -propSpin;
            
        }
        else if (Input.GetAxis("LeftTrigger") > 0.05f && shouldControlsWork)
        {
            // Reversing limits steering to ±0.3, still just above MotorRotation's 0.29 hard-turn
            // threshold.
            turnAngle = Mathf.Clamp(turnAngle, -.3f, .3f);
            rb.AddForce(transform.forward * -reverseVerticalAxisInput * backwardSpeed);
            propSpin = propSpin;
        }
        propeller.transform.Rotate(Vector3.forward * Time.deltaTime * propSpin);

    }

    void Turning() {
        if (verticalAxisInput < 0.05f)
        {
            yTurnRate = noAccelTurnRate;
        }
        if (verticalAxisInput > 0.05f)
        {
            yTurnRate = accelTurnRate;
        }
        // At or below 0.05 speed the steering torque is halved; MotorRotation runs in both
        // branches.
        if(rb.velocity.magnitude > 0.05f)
        {
            rb.AddTorque(transform.up * yTurnRate * turnAngle);
            MotorRotation();
        } else
        {
            rb.AddTorque(transform.up * (yTurnRate / 2) * turnAngle);
            MotorRotation();
        }
    }

    void FrontOfBoatPushUp() {
        torque = Mathf.Clamp(torque, 0, 900);
        rb.AddTorque(transform.right * -torque);
    }

    void MotorRotation() {
        // Past ±0.29 the motor tweens to 35 degrees times turnAngle over 0.1 s, sign flipped while
        // reversing: turnAngle 1 gives -35 forward and +35 in reverse. The sound index is 12 to
        // 14, since int Random.Range excludes 15.
        if (turnAngle > .29f || turnAngle < -.29f)
        {
            torque -= 15;
			if(motorFinishedRotating){
				if(reverseVerticalAxisInput > 0.05f){
					iTween.RotateTo(motor, iTween.Hash("y",35 * turnAngle, "time", 0.1f, "easetype", iTween.EaseType.easeOutBack , "islocal", true));
					GirlySounds.Instance.PlaySound(Random.Range(12, 15), .8f);
				}else{
					iTween.RotateTo(motor, iTween.Hash("y",-35 * turnAngle, "time", 0.1f, "easetype", iTween.EaseType.easeOutBack , "islocal", true));
					GirlySounds.Instance.PlaySound(Random.Range(12, 15), .8f);
				}
				motorFinishedRotating = false;
			}
        } else
        { 
			iTween.RotateTo(motor, iTween.Hash("y",0, "time", 0.25f, "easetype", iTween.EaseType.easeOutBack , "islocal", true));
			motorFinishedRotating = true;
        }
    }

    void FloatingSimulation() {
        rb.AddTorque(transform.right * (Random.Range(-700f, 700f)));
        rb.AddTorque(transform.forward * (Random.Range(-700f, 700f)));
    }

    /// <summary>
    /// Puts the boat upright at a fixed world position; Rigidbody velocity is not reset here.
    /// </summary>
    public void CheckIfFlipped() {
        transform.rotation = Quaternion.identity;
        transform.position = new Vector3(-81, -.35f, -446.7f);
    }

    void Sounds() {
        // Fade-in raises volume from 0 by 0.03 per second, about 3.3 s to reach 0.1; it ends at
        // once if the AudioSource starts at 0.1 or more.
        if (fadeInAudio)
        {
            if (audio.volume < .1f)
            {
                vol += .03f * Time.deltaTime;
                audio.volume = vol;
            }
            else
            {
                fadeInAudio = false;
            }
        }
        else
        {
            // After fade-in, volume and pitch track speed: at 22 units/s volume is 0.21 and pitch
            // 2.5, each then jittered slightly.
            audio.volume = rb.velocity.magnitude / 200 + .1f;
            audio.pitch = (rb.velocity.magnitude / 11 + .5f);
            audio.pitch += Random.Range(-.08f, .08f);
            audio.volume += Random.Range(-.008f, .008f);
        }
    }
}
