/*
 * Shows the net while a catch button is held and hides it on release; the flags choose the button,
 * checked left first, then right, then above.
 */
using UnityEngine;

public class ButterflyCatcher : MonoBehaviour
{
	public bool leftCatcher;
	public bool rightCatcher;
	public bool aboveCatcher;
	
	public GameObject net;
	
	
	private void Update ()
	{
		HoldCatching();
	}
	
	public void HoldCatching ()
	{
		// get input for left side
		if (leftCatcher)
		{
			if (Input.GetButtonDown("LeftCatch"))
			{
				net.SetActive(true);
			}
			
			if (Input.GetButtonUp("LeftCatch"))
			{
				net.SetActive(false);
			}
		}
		
		else if (rightCatcher) //get input for right side
		{
			if (Input.GetButtonDown("RightCatch"))
			{
				net.SetActive(true);
			}
			
			if (Input.GetButtonUp("RightCatch"))
			{
				net.SetActive(false);
			}
		}
		
		else if (aboveCatcher)
		{
			// Shows the net only when one button is pressed and the other released in the same
			// frame.
			if (Input.GetButtonDown("RightCatch") && Input.GetButtonUp("LeftCatch") || Input.GetButtonDown("LeftCatch") && Input.GetButtonUp("RightCatch"))
			{
				net.SetActive(true);
			}
			
			if (Input.GetButtonUp("RightCatch"))
			{
				net.SetActive(false);
			}
		}
	}
}
