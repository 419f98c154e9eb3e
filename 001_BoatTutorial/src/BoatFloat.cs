using UnityEngine;

/// <summary>
/// Pushes the hull up against each submerged downward vertex normal, harder the deeper the vertex
/// sits in local space.
/// </summary>
public class BoatFloat : MonoBehaviour {

	public float force;
	public float originY;
	public float relativeForce;

	private Rigidbody rb;
	private Mesh mesh;
	
	void Start () {
		rb = GetComponent<Rigidbody>();
		mesh = GetComponent<MeshFilter>().mesh;
	}
	
	void FixedUpdate () {
		Vector3[] vertices = mesh.vertices;
		Vector3[] normals = mesh.normals;
		var i = -1;
		while (++i < vertices.Length) 
		{
			Vector3 worldVert = transform.TransformPoint(vertices[i]);
			Vector3 worldNormal = transform.TransformDirection(normals[i]);
			if(worldVert.y < originY){
				// Skips vertices whose local normal is not clearly downward, so only the underside
				// takes lift.
				if (Vector3.Dot(transform.up, worldNormal) > -0.5) {
					continue;
				}
				relativeForce = -vertices[i].y * force;
				rb.AddForceAtPosition(-worldNormal * relativeForce, worldVert);

				Debug.DrawRay(worldVert, -worldNormal * relativeForce, Color.red);
			}
		}
	}
	
    void OnTriggerStay(Collider collision) 
    {
        if (collision.gameObject.tag == "Water")
        {
        }
    }
}
