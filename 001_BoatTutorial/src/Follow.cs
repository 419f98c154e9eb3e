/*
 * Keeps this object on the boat's position and turning, leaving its own pitch and roll unchanged.
 */
using UnityEngine;

public class Follow : MonoBehaviour
{
    public GameObject boat;

    private void Update()
    {
        transform.position = boat.transform.position;
        transform.eulerAngles = new Vector3(transform.eulerAngles.x, boat.transform.eulerAngles.y, transform.eulerAngles.z);
    }
}
