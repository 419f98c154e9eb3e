/*
 * Drives a full-screen white Image. It starts opaque and fades out over fadeInTime after a
 * 1.2-second delay. FadeOutCall fades back to white at the same rate and then asks LevelManager to
 * switch level. LastFadeOutCall does a slower fade with bloom and an audio fade before its switch.
 * On the controls scene, holding Start triggers the fade to Main2. Other scripts reach it through
 * the static Instance.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.EventSystems;
using UnityStandardAssets.ImageEffects;

public class WhiteScreenFade : MonoBehaviour {

    private Image whiteScreen;
    private Color color;

    public static WhiteScreenFade Instance;
    public bool controlsIsScene;

    public GameObject camera;
    
    private bool fadeInScreen = true;
    /// <summary>
    /// Starts fully white, and Start writes that alpha to the image before the fade begins.
    /// </summary>
    private float alpha = 1;

    public float fadeInTime = 3;

	// Use this for initialization
	void Awake()
    {
        Instance = this;
    }
    void Start () {
        whiteScreen = GetComponent<Image>();
        color = whiteScreen.color;
        color.a = alpha;
        whiteScreen.color = color;
        StartCoroutine(Fade(1.2f));


    }

    // Update is called once per frame
    void Update () {
        if(alpha <= 0.05)
        {
            fadeInScreen = false;
        }

        if(Input.GetButton("Start") && controlsIsScene == true)
        {
            FadeOutCall("Main2");
        }
    }

    private IEnumerator Fade(float delay)
    {
        // FADE IN
        yield return new WaitForSeconds(delay);

        while (alpha > 0)
        {
            // With fadeInTime 3, alpha changes by one third per second, so the fade takes about 3
            // seconds.
            alpha -= 1 / fadeInTime * Time.deltaTime;
            color.a = alpha;
            whiteScreen.color = color;

            yield return null;
        }
    }


    public void FadeOutCall(string level)
    {
        // Held Start calls this every frame: one fade runs at a time, and the fade-in stops.
        StopAllCoroutines();
        StartCoroutine(FadeOut(level));
    }

    public void LastFadeOutCall(string level)
    {
        StartCoroutine(LastFadeOut(level));
    }


    private IEnumerator LastFadeOut(string level)
    {
        // FADE OUT
        alpha = 0;

        camera.GetComponent<Bloom>().enabled = true;

        while (alpha < 1)
        {
            // Called every frame of the fade, so the audio fade-out runs alongside the whitening.
            LevelManager.Instance.WhiteScreenAudioFadeOut();
            // The clamp is applied before the subtraction, so the threshold never ends a frame
            // much below 0.26 and starts from at most 6.
            camera.GetComponent<Bloom>().bloomThreshold = Mathf.Clamp(camera.GetComponent<Bloom>().bloomThreshold, 0.26f, 6);
            camera.GetComponent<Bloom>().bloomThreshold -= 0.1f * Time.deltaTime;

            camera.GetComponent<Bloom>().bloomBlurIterations = 1;

            // At 0.06 per second, the screen takes about 16.7 seconds to turn fully white.
            alpha += 0.06f * Time.deltaTime;
            color.a = alpha;

            whiteScreen.color = color;

            yield return null;
        }

        // The level switch happens only once alpha has reached 1.
        LevelManager.Instance.QuickMainSwitch(level);
    }




    private IEnumerator FadeOut(string level)
    {
        // FADE OUT
        while (alpha < 1)
        {
            alpha += 1 / fadeInTime * Time.deltaTime;
            color.a = alpha;
            whiteScreen.color = color;

          

            yield return null;
        }

        // The scene only changes after the screen is fully white, so the switch is hidden.
        LevelManager.Instance.QuickMainSwitch(level);
    }


    private void Disable()
    {
        Destroy(gameObject);
    }
}
