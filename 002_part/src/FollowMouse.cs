/*
 * Each frame, moves the attached object to the world point under the mouse cursor, on the plane
 * where z equals depth.
 */
using System;
using UnityEngine;

[Serializable]
public partial class FollowMouse : MonoBehaviour
{
	public int depth;

	public virtual void Update()
	{
		float mouseX = Input.mousePosition.x;
		float mouseY = Input.mousePosition.y;
		Vector3 screenPoint, worldPoint;
		Vector3 cameraPosition = Camera.main.transform.position;
		// The screen z is the distance from the camera, which for a camera facing +z is depth
		// minus camera z; for example, depth 0 with the camera at -10 gives 10.
		screenPoint = new Vector3(mouseX, mouseY, depth - cameraPosition.z);
		worldPoint = Camera.main.ScreenToWorldPoint(screenPoint);
		worldPoint.z = depth;
		transform.position = worldPoint;
	}

	public virtual void Main()
	{
	}
}
