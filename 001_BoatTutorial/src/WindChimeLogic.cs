/*
 * Each frame reads one flag from each of the three chime boxes, and sets hitAll once all three are
 * true; after that it stays set.
 */
using UnityEngine;

public class WindChimeLogic : MonoBehaviour {
	public GameObject chimeBoxHigh;
	public GameObject chimeBoxMed;
	public GameObject chimeBoxLow;
	
	public bool hitAll;
	
	void Start ()
	{
		hitAll = false;
	}
	
	void Update()
	{
		if (chimeBoxHigh.GetComponent<WindChime>().hitHigh && chimeBoxMed.GetComponent<WindChime>().hitMed && chimeBoxLow.GetComponent<WindChime>().hitLow && hitAll == false)
		{
			hitAll = true;
		}
	}
}
