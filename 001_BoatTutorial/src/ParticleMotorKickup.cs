/*
 * Ramps a particle system's emission rate up while vertical input is held past 0.5 and lets it
 * decay otherwise, then applies the wake or kickup rate each frame.
 */
using UnityEngine;

public class ParticleMotorKickup : MonoBehaviour {
    ParticleSystem ps;
    float emission;
    float wakeEmission;
    public float emissionIncrease;
    public float finalEmission;

    public bool wake;
    public bool kickup;
    public bool fadeInPlayKickup;

    void Start() {
        ps = GetComponent<ParticleSystem>();
    }
    void Update() {
        Increases();

        emission = Mathf.Clamp(emission, 0, finalEmission);
        // The wake rate is floored at 20, so a wake keeps emitting even when the boat is idle.
        wakeEmission = Mathf.Clamp(wakeEmission, 20, finalEmission);

        if (wake) {
            ps.emissionRate = wakeEmission;
        }
        else if (kickup && fadeInPlayKickup) {
            ps.emissionRate = emission;
        }
    }

    void Increases() {
        if (Input.GetAxis("Vertical") > 0.5f) {
            emission += emissionIncrease;
            wakeEmission += emissionIncrease;
        }
        else {
            // Kickup falls by 20 per frame but the wake rate only by 1, so the wake fades much
            // more slowly.
            emission -= 20;
            wakeEmission--;
        }
    }
}
