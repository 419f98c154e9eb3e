using UnityEngine;

public class FishColliders : MonoBehaviour {
    private ParticleSystem ps;

	void Start () {
        // particle system of fishy funk
        ps = GetComponent<ParticleSystem>();
        // Kept idle until the first trigger.
        ps.Stop();
	}

    void OnTriggerEnter (Collider trigger) {
        // if bug collides, emit some emission and prevent from coming out again
    ps.time = 0f;
        ps.Clear();
        ps.Play();
        // Emission is switched off before the system ever runs, so the leap is one burst of a
        // second's worth of fish.
        ps.Emit((int)ps.emissionRate);
        ps.enableEmission = false;
    }
}
