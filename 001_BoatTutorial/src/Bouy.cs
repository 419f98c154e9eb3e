/*
 * Bobs the object on a sine wave; each instance draws its own offset, amplitude, speed and drop,
 * so buoys move out of step.
 */
using UnityEngine;

public class Bouy : MonoBehaviour {
    private float moveTo;
    private float amplitude;
    private float minus;
    private float speed;

	void Start () {
        // set different params for varying inclinations
        moveTo = transform.position.y - Random.Range(0f, 1f);
        amplitude = Random.Range(2.8f, 3.5f);
        minus = Random.Range(0.7f, 1f);
        speed = Random.Range(0.5f, 1f);
	}

    void Update () {
        // interate though sine wave over time
        Vector3 pos = new Vector3(transform.position.x, transform.position.y, transform.position.z);
        // Example: moveTo 6, amplitude 3 and minus 1 give 2·sin(speed·t) − 1, which swings between
        // 1 and −3; x and z are untouched.
        pos.y =  (moveTo / amplitude * Mathf.Sin(speed * Time.time)) - minus;
        transform.position = pos;
    }
}
