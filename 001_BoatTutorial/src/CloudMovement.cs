using UnityEngine;

public class CloudMovement : MonoBehaviour {

    public float cloudSpeed;
    
    /// <summary>
    /// cloudSpeed is degrees per second about the local up axis.
    /// </summary>
    void Update () {
        // rotate to fake clouds moving
        transform.Rotate(Vector3.up * cloudSpeed * Time.deltaTime);
    }
}
