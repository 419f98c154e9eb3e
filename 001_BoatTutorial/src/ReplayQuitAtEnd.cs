/*
 * Fades a UI Image from clear to opaque once FadeIn is called. The request flag is read in Update,
 * so the fade starts on the next frame and only once per request. Alpha starts at 0, which Start
 * applies to the image.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.EventSystems;
using UnityEngine.UI;

public class ReplayQuitAtEnd : MonoBehaviour {

	public static ReplayQuitAtEnd Instance;
	
	private bool fade = false;

	private bool fadeInScreen = true;
	public float fadeInTime = 2.0f;
	private float alpha;


	private Image image;
	private Color color;
	

	

	private void Awake()
	{
		Instance = this;
	}

	// Use this for initialization
	void Start () 
	{
        image = GetComponent<Image>();
		color = image.color;
		color.a = alpha;
		image.color = color;
    }
	
	// Update is called once per frame
	void Update () 
	{
		if (fade == true)
		{
			StartCoroutine(Fade());
			fade = false;
		}
	}


	public void FadeIn()
	{
		fade = true;
	}


	public IEnumerator Fade()
	{
		// FADE IN
		while (alpha < 1)
		{
			// With fadeInTime 2, alpha rises by 0.5 per second and reaches 1 after about 2
			// seconds.
			alpha += 1/fadeInTime * Time.deltaTime;
			color.a = alpha;
			image.color = color;
			yield return null;
		}
    }
}
