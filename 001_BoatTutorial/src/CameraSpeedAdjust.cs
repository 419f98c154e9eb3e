/*
 * Lifts this camera and pulls it back as the boat speeds up, then eases its local position toward
 * that target each frame. The offsets are measured from the local y and z recorded in Start. Other
 * scripts can reach this component through the static Instance.
 */
using UnityEngine;

public class CameraSpeedAdjust : MonoBehaviour
{
    public B_BoatMovement boatObject;

    private float originalYPos;
    private float originalZPos;
    private float cameraPosY;
    private float cameraPosZ;
    public float distance = 1;
    public static CameraSpeedAdjust Instance;


    private void Awake()
    {
        Instance = this;
    }


    private void Start()
    {
        boatObject = boatObject.GetComponent<B_BoatMovement>();
        originalYPos = transform.localPosition.y;
        originalZPos = transform.localPosition.z;
    }


    private void Update()
    {
        CameraPosition();
    }


    private void CameraPosition()
    {
        cameraPosY = Mathf.Clamp(cameraPosY, 0, 1.8f);
        cameraPosZ = Mathf.Clamp(cameraPosZ, 0, -3.8f);

        if (cameraPosY > 1.8f && cameraPosY < 2.8f)
        {
            cameraPosY = transform.localPosition.y;
        }
        else
        {
            // Height grows by speed / 5.5, e.g. 11 units/s lifts it 2 units above the starting
            // height.
            cameraPosY = originalYPos + boatObject.rb.velocity.magnitude / 5.5f;
        }

        if (cameraPosZ < -3.8f && cameraPosZ > -4.5f)
        {
            cameraPosZ = transform.localPosition.z;
        }
        else
        {
            // Depth falls by the same amount, so faster travel moves the camera back along local
            // z.
            cameraPosZ = originalZPos + (-boatObject.rb.velocity.magnitude / 5.5f);
        }





        // Scales the target by distance and covers a frame-time fraction of the gap each frame, so
        // changes in speed show up gradually.
        transform.localPosition = Vector3.Lerp(transform.localPosition, new Vector3(transform.localPosition.x, cameraPosY * distance, cameraPosZ * distance), Time.deltaTime * 1);
    }
}
