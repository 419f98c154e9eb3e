/*
 * Counts yawns while the player stays inside this trigger and, at exactly two, starts the big-fly
 * ending once, writing 0 to the BadEnding PlayerPrefs key so later sessions skip it.
 */
using UnityEngine;

public class BadEndingTrigger : MonoBehaviour {
    public static BadEndingTrigger Instance;

    private int yawnCount;
    private int savedEndingBool;
    private int allowedBadEnding = 1;

	void Awake () 
	{
		Instance = this;
	}

	void Start () {
        savedEndingBool = PlayerPrefs.GetInt("BadEnding", 1);
        allowedBadEnding = savedEndingBool;
	}

	void OnTriggerStay (Collider col) {
		if (yawnCount == 2 && allowedBadEnding == 1)
		{
            LevelManager.Instance.BigFlyEnding();

            allowedBadEnding = 0;

            PlayerPrefs.SetInt("BadEnding", allowedBadEnding);
            PlayerPrefs.Save();
		}
	}

	void OnTriggerExit (Collider col) {
		// Leaving the trigger resets the count, so both yawns must happen during one stay.
		yawnCount = 0;
	}

	public void UpYawn () {
		yawnCount++;
	}
}
