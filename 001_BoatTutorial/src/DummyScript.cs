/*
 * Debug overlay: each GUI pass prints in black the velocity of the Rigidbody on the object named
 * Boat, found in Start.
 */
using UnityEngine;

public class DummyScript : MonoBehaviour {

    private Rigidbody boatRigidBody;
    private Transform girlyTransform;

    void OnGUI()
    {

        GUI.color = Color.black;

        GUILayout.Label("Boat Velocity = " + boatRigidBody.velocity.ToString());
    }

    void Start()
    {
        boatRigidBody = GameObject.Find("Boat").GetComponent<Rigidbody>();
    }
}
