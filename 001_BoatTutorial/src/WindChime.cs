/*
 * Sets a hit flag when a Net-tagged collider enters, picking the flag by this chime box's own tag;
 * nothing here clears a flag after Start.
 */
using UnityEngine;

public class WindChime : MonoBehaviour {
	public bool hitHigh;
	public bool hitMed;
	public bool hitLow;
	
	void Start () 
	{
		hitHigh = false;
		hitMed = false;
		hitLow = false;
	}
	
	void OnTriggerEnter (Collider trigger)
	{
		if (trigger.gameObject.tag == "Net")
		{
			if (tag == "Chime Box High" && hitHigh == false)
			{
				hitHigh = true;
			}
			
			if (tag == "Chime Box Med" && hitMed == false)
			{
				hitMed = true;
			}
			
			if (tag == "Chime Box Low" && hitHigh == false)
			{
				hitLow = true;
			}
		}
	}
}
