using UnityEngine;

// Make this camera to render a depth texture in Reflective/Bumped shaders.
[ExecuteInEditMode]
public class CameraDepth_ForWater : MonoBehaviour {

	private Camera cam;

	void Update () {

		// Only raises None to Depth, leaving any other mode set elsewhere in place; this also runs
		// in edit mode.
		if (!cam)
			cam = GetComponent<Camera>();
		else if(cam.depthTextureMode == DepthTextureMode.None)
			cam.depthTextureMode = DepthTextureMode.Depth;
	}
}
