/*
 * Each frame places the camera distanceFromPlayer behind the player on a fixed 30° world pitch,
 * regardless of which way the player faces, and aims at it; distance 10 gives offset (0, 5,
 * -8.66).
 */
using UnityEngine;

public class CameraController : MonoBehaviour {

	public GameObject player;
	public float distanceFromPlayer;

	void Update () {
		transform.position = CalculatePosition(player);
		transform.LookAt(player.transform);
	}

	Vector3 CalculatePosition(GameObject target){
		Vector3 cameraAngle = new Vector3(30, 0, 0);
        Vector3 position = player.transform.position;

		Vector3 displacement = Quaternion.Euler(cameraAngle) * -Vector3.forward * distanceFromPlayer;
		position += displacement;

		return position;
	}
}
