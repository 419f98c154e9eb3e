/*
 * Orbits a camera rig around the boat from the right stick, and turns it back behind the boat once
 * the stick rests. Each frame, Update first moves the rig onto the boat and applies the stick
 * values read in the previous frame. It then pulls the camera short of tagged geometry, and only
 * after that reads new input for the next frame. The idle countdown targetTime, the flags
 * shouldCameraSnapBack and shouldCameraSmoothBack, and the SmoothOrbit coroutine decide whether
 * the rig is steered by hand, waiting, or returning. The camera object itself stays on the line
 * from cameraCenterPivot to cameraSecondaryPivot.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.SceneManagement;

public class CameraOrbit : MonoBehaviour
{
    /// <summary>
    /// Fraction taken off the stick input before it is used; input is re-read each frame, so the
    /// value used is input × (1 − _lerpRate), e.g. full stick 1 with 0.2 gives 0.8.
    /// </summary>
    [Range(0f, 1f)] [SerializeField] private float _lerpRate;
    public bool invertedControls = true;
    public bool toggleCameraSnap;
    public float snapBackTime;
    private bool shouldCameraSnapBack;
    private bool shouldCameraSmoothBack = true;
    private bool verticalAxisEnabled = true;
    private int rotationToLerpTo;

    public GameObject boat;
    public GameObject camera;
    public GameObject cameraSecondaryPivot;
    public GameObject cameraCenterPivot;
    [Range(0f, 1f)] [SerializeField] private float yRotation;
    [Range(0f, 1f)] [SerializeField] private float xRotation;

    /// <summary>
    /// Seconds of idle stick left before a snap-back starts; reset to 2.5 whenever the stick moves
    /// or a snap-back begins.
    /// </summary>
    private float targetTime = 2.5f;
    [Range(0f, 1f)][SerializeField] private float xAngle;
    private float newXAngle;
    private Vector3 currentRotation;
    Vector3 cameraClampedRotation;
    
    private void Update()
    {
        // Uses xRotation and yRotation from the previous frame, because the new input is only read
        // below.
        StickToBoat();

        CollideWithMeshes();

        if (invertedControls == true)
        {
            xRotation = Input.GetAxis("RightVertical");
            yRotation = Input.GetAxis("RightHorizontal");
        }
        else
        {
            xRotation = -Input.GetAxis("RightVertical");
            yRotation = -Input.GetAxis("RightHorizontal");
        }
		
        // Because the axes were just overwritten, this only scales them down; it does not smooth
        // across frames.
        xRotation = Mathf.Lerp(xRotation, 0, _lerpRate);
        yRotation = Mathf.Lerp(yRotation, 0, _lerpRate);
    }

    //COLLIDES WITH OBJECTS, LIKE THE OCEAN FLOOR AND PILLARS
    private void CollideWithMeshes()
    {
        Debug.DrawLine(cameraCenterPivot.transform.position, camera.transform.position, Color.cyan);

        RaycastHit tempHit = new RaycastHit();
        // Casts from the centre pivot to the camera's resting point, so anything between the boat
        // and the resting spot is found.
        if (Physics.Linecast(cameraCenterPivot.transform.position, cameraSecondaryPivot.transform.position, out tempHit))
        {
            if (tempHit.collider.tag == "Island" || 
				tempHit.collider.tag == "OceanFloor" || 
				tempHit.collider.tag == "BoatCameraCollider" ||
				tempHit.collider.tag == "OceanFloor2")
            {
                Vector3 target = new Vector3(tempHit.point.x, tempHit.point.y, tempHit.point.z);
                // Puts the camera 94% of the way from the centre pivot to the hit point, just in
                // front of the surface. Hits with other tags leave the camera where it is.
                camera.transform.position = Vector3.Lerp(cameraCenterPivot.transform.position, target, 0.94f);
            }
        }
        else
        {
            // With a clear line, the camera eases back toward its resting point at a rate of about
            // twice the frame time.
            camera.transform.position = Vector3.Lerp(camera.transform.position, cameraSecondaryPivot.transform.position, Time.deltaTime * 2);
        }
    }

    //CALCULATES WHERE THE CAMERA SHOULD GO
    private void StickToBoat()
    {
        // Follows the boat on x and z only; the rig keeps its own height.
        transform.position = new Vector3(boat.transform.position.x, transform.position.y, boat.transform.position.z);

        // A dead zone of ±0.3 on both axes counts as an idle stick.
        if (xRotation < 0.3f && xRotation > -0.3f && Mathf.Abs(yRotation) < 0.3f)
        {
            if (toggleCameraSnap == true)
            {
                if (targetTime > 0)
                {
                    targetTime -= Time.deltaTime;
                }
            }
            else
            {
                // With snap-back off, the countdown is held at 3, so it never reaches zero and no
                // snap-back starts.
                if (targetTime < 3)
                {
                    targetTime = 3;
                }
            }


            // The snap-back runs only after the player has turned the camera by hand, which sets
            // shouldCameraSnapBack below.
            if (targetTime <= 0 && shouldCameraSnapBack == true)
            {
                // StartCoroutine runs SmoothOrbit up to its first yield right away, which sets
                // shouldCameraSmoothBack, so the block below takes effect in this same frame.
                StartCoroutine(SmoothOrbit());
                targetTime = 2.5f;
            }

            if (shouldCameraSmoothBack == true)
            {
                StopAllCoroutines();
                // Eases toward the boat's heading, 6° pitched below the boat's pitch with no roll,
                // at 0.8 × frame time per frame. shouldCameraSmoothBack starts true, so the camera
                // also settles behind the boat at start.
                transform.rotation = Quaternion.Lerp(transform.rotation, Quaternion.Euler(boat.transform.rotation.eulerAngles.x + 6, boat.transform.rotation.eulerAngles.y, 0), Time.deltaTime * 0.8f);
            }


        }
        else
        {
            // Manual steering: rotate by hand, restart the idle countdown, arm the snap-back and
            // stop any running return so it can't fight the stick.
            ClampedRotation();
            targetTime = 2.5f;
            shouldCameraSnapBack = true;
            shouldCameraSmoothBack = false;
            StopAllCoroutines();
        }
    }

    //WILL CLAMP THE CAMERA'S ROTATION IF CERTAIN CONDITIONS ARE MET
    private void ClampedRotation()
    {
        // eulerAngles.x wraps into 0–360, so values above 335 are a small upward pitch. In the
        // 335–338 band only positive input is allowed, which stops the camera from tilting further
        // up.
        if (transform.eulerAngles.x > 335)
        {
            if (transform.eulerAngles.x < 338)
            {
                xRotation = Mathf.Clamp(xRotation, 0, 1);

                xAngle = 0;
                xAngle = Mathf.Lerp(xAngle, 50, 2 * Time.deltaTime);
            }
            else
            {
                xRotation = Mathf.Clamp(xRotation, -1, 1);
            }
        }
        else if (transform.eulerAngles.x > 75 && transform.eulerAngles.x < 150)
        {
            // Between 75° and 150° the camera is looking steeply down, so only negative input is
            // allowed, tilting back up.
            xRotation = Mathf.Clamp(xRotation, -1, 0);

            xAngle = 0;
            xAngle = Mathf.Lerp(xAngle, -50, 2 * Time.deltaTime);
        }
        else
        {
            xRotation = Mathf.Clamp(xRotation, -1, 1);
        }

        // Turns at up to 87° per second at full stick, e.g. 0.8 input at 60 fps adds about 1.16°
        // per frame.
        transform.eulerAngles += new Vector3(xRotation * (Time.deltaTime * 87), yRotation * (Time.deltaTime * 87), 0);
    }
    //SNAPS THE CAMERA BACK TO DEFAULT VALUES AFTER A WAIT TIME
    private IEnumerator SmoothOrbit()
    {
        shouldCameraSmoothBack = true;
        shouldCameraSnapBack = false;

        float orbitSpeed = 0;
        // orbitSpeed goes from 0 to 1 over snapBackTime seconds and is used as the Slerp fraction,
        // so each step covers a growing share of the remaining angle.
        float rate = 1 / snapBackTime;
        while (orbitSpeed < 1)
        {
            orbitSpeed += Time.deltaTime * rate;
            // The target is 8° pitched below the boat, with the boat's yaw and no roll.
            transform.rotation = Quaternion.Slerp(transform.rotation, Quaternion.Euler(boat.transform.rotation.eulerAngles.x + 8, boat.transform.rotation.eulerAngles.y, 0), orbitSpeed);
            yield return 0;
        }

        yield return null;
    }
    //TOGGLES SNAPBACK
    public void ToggleSnapBack()
    {
        toggleCameraSnap = !toggleCameraSnap;
    }
    //INVERTS CAMERA (FOR VERTICAL AND HORIZONTAL AXIS)
    public void ToggleInvertCamera()
    {
        invertedControls = !invertedControls;
    }
}
