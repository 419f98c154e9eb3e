/*
 * Moves this transform with the arrow keys: 5° of yaw and 0.3 units along its facing per frame,
 * unscaled by frame time, so at 60 fps that is 300° and 18 units per second.
 */
using UnityEngine;

public class PlayerControl : MonoBehaviour {

    private float moveSpeed = 0.3f;
    private float turnSpeed = 5.0f;

    void Update()
    {
        if (Input.GetKey(KeyCode.LeftArrow))
        {
            transform.Rotate(new Vector3(0, -turnSpeed, 0));
        }

        if (Input.GetKey(KeyCode.RightArrow))
        {
            transform.Rotate(new Vector3(0, turnSpeed, 0));
        }

        if (Input.GetKey(KeyCode.UpArrow))
        {
            Move(transform.forward);
        }

        if (Input.GetKey(KeyCode.DownArrow))
        {
            Move(-transform.forward);
        }
    }

    void Move(Vector3 direction) {
        transform.localPosition += direction * moveSpeed;
        }
    }
