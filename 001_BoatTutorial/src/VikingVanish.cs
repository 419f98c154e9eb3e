/*
 * Most instances hide themselves at start; the rest, shortly after a boat enters their trigger,
 * glide toward a set position while fading out, then deactivate.
 */
using UnityEngine;
using UnityEngine.UI;

public class VikingVanish : MonoBehaviour
{
    public Vector3 positionToMoveTo;
    bool triggerVanish;
    Renderer rend;
    Color colorEnd = new Color(1,1,1,0);
   
    int random;
    void Start()
    {
        // The integer Range excludes 22, so 20 of the 22 values (0–19) hide the object, leaving
        // about a 2 in 22 chance it stays.
        random = Random.Range(0,22);
        if(random < 20)
            this.gameObject.SetActive(false);
        rend = GetComponent<Renderer>();
    }

    void Update()
    {
        if (triggerVanish)
        {
            // Lerping from the current value each frame eases in, moving 5 × deltaTime of the
            // remaining distance.
            transform.position = Vector3.Lerp(transform.position, positionToMoveTo, 5 * Time.deltaTime);
            rend.material.color = Color.Lerp(rend.material.color, colorEnd, 5 * Time.deltaTime);
            Invoke("Disable", 5);
        }
    }

    void OnTriggerEnter(Collider trigger) {
        if(trigger.gameObject.tag == "Boat") {
            Invoke("Vanish", Random.Range(1, 2f));
        }
    }

    void Vanish() {
        triggerVanish = true;
    }

    void Disable() {
        this.gameObject.SetActive(false);
    }
}
