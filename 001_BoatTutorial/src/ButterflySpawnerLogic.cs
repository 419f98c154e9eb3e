/*
 * Splits the totalButterfliesRemaining budget across the listed spawners in Start by setting each
 * maxSpawn, then deactivates itself.
 */
using UnityEngine;

public class ButterflySpawnerLogic : MonoBehaviour {

    public GameObject[] butterflySpawnerArray;
    public int totalButterfliesRemaining = 1;
    int spawnMin = 5;
    int spawnMax = 15;

	void Start () {
        if (butterflySpawnerArray.Length == 0)
        {
            gameObject.SetActive(false);
        }

        for (int i = 0; i < butterflySpawnerArray.Length; ++i)
        {
            if (butterflySpawnerArray[i] != null)
            {
                // A budget of 15 or more draws 5–14, a budget of 5–14 draws from 5 to one below
                // the budget, and under 5 takes the remainder; e.g. budget 20 gives 9, leaving 11,
                // so the next draws 5–10. A spawner given 0 disables itself on its first update.
                if (totalButterfliesRemaining >= spawnMin && totalButterfliesRemaining >= spawnMax)
                {
                    butterflySpawnerArray[i].GetComponent<ButterFlySpawner>().maxSpawn = UnityEngine.Random.Range(spawnMin, spawnMax);
                }
                else if (totalButterfliesRemaining >= spawnMin && totalButterfliesRemaining < spawnMax)
                {
                    butterflySpawnerArray[i].GetComponent<ButterFlySpawner>().maxSpawn = 
                        UnityEngine.Random.Range(spawnMin, totalButterfliesRemaining);
                }
                else
                {
                    butterflySpawnerArray[i].GetComponent<ButterFlySpawner>().maxSpawn = totalButterfliesRemaining;
                }

                totalButterfliesRemaining -= butterflySpawnerArray[i].GetComponent<ButterFlySpawner>().maxSpawn;
            }

            // Deactivating here does not end this loop, so later entries are still assigned.
            if (i >= butterflySpawnerArray.Length - 1 || totalButterfliesRemaining <= 0)
            {
                gameObject.SetActive(false);
            }
        } 
	}
}
