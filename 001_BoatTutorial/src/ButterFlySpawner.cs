/*
 * Spawns maxSpawn butterfly copies around this object on its first update, then about 30 times a
 * second counts the survivors and shows or hides the whole group by distance to boatTransform.
 * maxSpawn must hold its final value by the first SpawnerUpdate, since the array is sized only
 * then. When the array is empty or every slot has become null, DisableSpawner stops this repeat
 * and the DisableUpdate repeat of the ButterflySpawnerDisable it needs on the same object, then
 * deactivates the object.
 */
using UnityEngine;

public class ButterFlySpawner : MonoBehaviour {

    public GameObject butterflyToSpawn;
    [HideInInspector]
    public int maxSpawn;
    private bool maxSpawnSet = false;
    public Transform boatTransform;
    public GameObject[] butterflyArray;

    private bool arrayInitialized = false;
    private int nullCounter = 0;
    /// <summary>
    /// Roll 0–9; rolls below coreChance (5) put the next butterfly in the small inner box, so each
    /// has a 50% chance of it.
    /// </summary>
    private int randNum;
    /// <summary>
    /// Last non-null slot; its activeSelf alone tells CheckForPlayer whether the group is currently
    /// shown.
    /// </summary>
    private int maxArrayPosition;

    private float spawnHorizontalDistanceMax = 13.5f;
    private float spawnHorizontalDistanceMin = 2.25f;
    private float spawnVerticalDistanceMax = 1.25f;
    private float spawnVerticalDistanceMin = 0.35f;
    public int distanceFromBoat = 50;
    private int coreChance = 5;

	void Start () {
        randNum = UnityEngine.Random.Range(0, 10);

        InvokeRepeating("SpawnerUpdate", 0f, 1f / 30f);
	}

    private void SpawnerUpdate()
    {
        if (!maxSpawnSet)
        {
            butterflyArray = new GameObject[maxSpawn];
            maxSpawnSet = true;
        }

        if (!arrayInitialized)
        {
            InitalizeButterflyArray();
        }

        if (butterflyArray.Length > 0)
        {
            ItterateThroughButterflyArray();
            if (nullCounter != maxSpawn)
            {
                CheckForPlayer();
            }
        }
    }

    private void InitalizeButterflyArray()
    {
        if (butterflyArray.Length == 0)
        {
            DisableSpawner();
        }

        else if (butterflyArray[maxSpawn - 1] == null)
        {
            // Runs only while the last slot is empty, that is before the first fill.
            for (int i = 0; i < maxSpawn; ++i)
            {
                GameObject newButterfly = Instantiate(butterflyToSpawn);

                if (randNum < coreChance)
                {
                    // The inner box spans ±2.25 in x and z, the outer box ±13.5; both use y from
                    // -0.35 to 1.25 relative to this object.
                    newButterfly.transform.position = transform.position + new Vector3(
                    UnityEngine.Random.Range(-spawnHorizontalDistanceMin, spawnHorizontalDistanceMin),
                    UnityEngine.Random.Range(-spawnVerticalDistanceMin, spawnVerticalDistanceMax),
                    UnityEngine.Random.Range(-spawnHorizontalDistanceMin, spawnHorizontalDistanceMin));
                }
                else
                {
                    newButterfly.transform.position = transform.position + new Vector3(
                        UnityEngine.Random.Range(-spawnHorizontalDistanceMax, spawnHorizontalDistanceMax),
                        UnityEngine.Random.Range(-spawnVerticalDistanceMin, spawnVerticalDistanceMax),
                        UnityEngine.Random.Range(-spawnHorizontalDistanceMax, spawnHorizontalDistanceMax));
                }

                butterflyArray[i] = newButterfly;
                randNum = UnityEngine.Random.Range(0, 10);
            }

            arrayInitialized = true;
        }
    }

    private void ItterateThroughButterflyArray()
    {
        for (int i = 0; i <= maxSpawn - 1; ++i)
        {
            // nullCounter is reset below after a partial scan, so each scan counts from 0 unless
            // every slot was empty.
            if (butterflyArray[i] == null)
            {
                nullCounter++;
            }

            if (butterflyArray[i] != null)
            {
                maxArrayPosition = i;
            }
        }

        if (nullCounter == maxSpawn)
        {
            DisableSpawner();
        }
        else if (nullCounter != 0)
        {
            nullCounter = 0;
        }
    }

    private void CheckForPlayer()
    {
        // Beyond distanceFromBoat (50 by default) the group is hidden, within it shown.
        if (Vector3.Distance(transform.position, boatTransform.position) > distanceFromBoat)
        {
            // Toggling only when the last live butterfly's state differs makes each hide or show
            // run once per boundary crossing, not every update.
            if (butterflyArray[maxArrayPosition].activeSelf)
            {
                for (int i = 0; i < maxSpawn; ++i)
                {
                    if (butterflyArray[i] != null)
                    {
                        // Hiding cancels each butterfly's DoAction repeat; showing below restarts
                        // it at 1/30 s if it is not already running.
                        if (butterflyArray[i].GetComponent<ButterflyAI>().IsInvoking("DoAction"))
                        {
                            butterflyArray[i].GetComponent<ButterflyAI>().CancelInvoke("DoAction");
                        }

                        butterflyArray[i].SetActive(false);
                    }
                }
            }
        }
        else
        {
            if (!butterflyArray[maxArrayPosition].activeSelf)
            {
                for (int i = 0; i < maxSpawn; ++i)
                {
                    if (butterflyArray[i] != null)
                    {
                        if (!butterflyArray[i].GetComponent<ButterflyAI>().IsInvoking("DoAction"))
                        {
                            butterflyArray[i].GetComponent<ButterflyAI>().InvokeRepeating("DoAction", 0f, 1f / 30f);
                        }

                        butterflyArray[i].SetActive(true);
                    }
                }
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
