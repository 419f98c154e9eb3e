/*
 * Tints both wings on start for normal butterflies; when a Net-tagged collider enters, it turns
 * off its box collider, plays a randomly pitched sound, shrinks and slides toward the net each
 * frame, and destroys itself one second later.
 */
using UnityEngine;

public class ButterflyBeingCaught : MonoBehaviour
{
	bool shrink;
	
	Vector3 netPosition;
	
	/// <summary>
	/// Guards against the net triggering the catch more than once before the object is removed.
	/// </summary>
	bool play = true;
	
	public GameObject wing1;
	public GameObject wing2;
	
    [ColorUsageAttribute(true, true, 0f, 8f, 0.125f, 3f)]
	public Color color;
	
	public bool normalButter = true;
	
	private void Start ()
	{
		if (normalButter)
		{
			Renderer rend1 = wing1.GetComponent<Renderer>();
			Renderer rend2 = wing2.GetComponent<Renderer>();
		
	
			rend1.material.color = color;
			rend2.material.color = color;
		}
	}
	
	private void Update ()
	{		
		if (shrink)
		{
			transform.localScale = Vector3.Lerp(transform.localScale, new Vector3(0, 0, 0), Time.deltaTime * 20);
		
			transform.position = Vector3.Lerp(transform.position, netPosition, Time.deltaTime * 3);

		}
	}
	
	private void OnTriggerEnter (Collider obj)
	{
		if (obj.tag == "Net" && play)
		{   
			play = false;
			GetComponent<BoxCollider>().enabled = false;
			
			netPosition = obj.transform.position;
		
			shrink = true;
	
			GetComponent<AudioSource>().volume = Random.Range(0.3f,0.6f);
			GetComponent<AudioSource>().pitch = Random.Range(0.9f,1.2f);
			GetComponent<AudioSource>().Play();
			
			// The one-second delay lets the sound start and the shrink run before removal.
			Invoke("Destroy", 1f);
		}
	}
	
	private void Destroy ()
	{
		Destroy(gameObject);
	} 
}
