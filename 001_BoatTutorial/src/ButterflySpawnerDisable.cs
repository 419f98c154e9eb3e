/*
 * Every 0.1 s pauses or resumes the sibling ButterFlySpawner's 1/30 s SpawnerUpdate repeat by boat
 * distance, cut off at 1.25 × distanceFromBoat, which is 62.5 with the default 50. That is wider
 * than the spawner's own hide distance, so at 55 units the butterflies are hidden yet
 * SpawnerUpdate keeps running.
 */
using UnityEngine;

public class ButterflySpawnerDisable : MonoBehaviour {

	void Start () {
        InvokeRepeating("DisableUpdate", 0f, 0.1f);
	}

    private void DisableUpdate()
    {
        if (Vector3.Distance(transform.position, GetComponent<ButterFlySpawner>().boatTransform.position) >
            GetComponent<ButterFlySpawner>().distanceFromBoat * 1.25)
        {
            if (GetComponent<ButterFlySpawner>().IsInvoking("SpawnerUpdate"))
            {
                GetComponent<ButterFlySpawner>().CancelInvoke("SpawnerUpdate");
            }
        }
        else
        {
            if (!GetComponent<ButterFlySpawner>().IsInvoking("SpawnerUpdate"))
            {
                GetComponent<ButterFlySpawner>().InvokeRepeating("SpawnerUpdate", 0f, 1f / 30f);
            }
        }
    }

    private void DisableSpawner()
    {
        GetComponent<ButterFlySpawner>().CancelInvoke("SpawnerUpdate");
        GetComponent<ButterflySpawnerDisable>().CancelInvoke("DisableUpdate");
        gameObject.SetActive(false);
    }
}
