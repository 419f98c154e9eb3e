/*
 * Scene-wide manager that schedules the disclaimer-to-Controls switch, loads scenes by name, and
 * allows the big-fly ending only at 100 or more butterflies. End sets goodEnd, so each later
 * Update activates the sister fly and lowers listener volume toward 0.45. After 100 seconds it
 * asks WhiteScreenFade to fade into Credits.
 */
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;

public class LevelManager : MonoBehaviour {
    public static LevelManager Instance;

	public Text title;
	
	public bool controlsIsFinalScene;
	public bool endIsCurrentScene;
	public bool disclaimerIsCurrentScene;

    public GameObject bigFly;
    public GameObject sisterFly;

	private bool titleOutFade;
	private bool titleInFade;
	
	private Color color;
	/// <summary>
	/// Starts opaque; FadeOut and FadeIn step alpha by 0.005 per call, so 200 calls go from fully
	/// opaque to clear.
	/// </summary>
	private float alpha = 1f;

    public GameObject audioLis;
	
	public int butterfliesCaught;

    private bool canStartVolume = true;

    private bool goodEnd;
    
    private void Awake ()
    {
       Instance = this;
    }
	
	void Start () {

        if (disclaimerIsCurrentScene) {
            Invoke("QuickControlsSwitch", 4f);
        }

        if (controlsIsFinalScene) {
            AudioListener.volume = 1f;
        }
	}

	private void QuickControlsSwitch () {
		SceneLoad("Controls");
	}

    public void QuickMainSwitch (string level) {
        SceneLoad(level);
    }
	
	void Update () {
		if (Input.GetButton("Start") && controlsIsFinalScene)
		{
		}
		
		if (titleOutFade)
		{
		}
		
		if (titleInFade)
		{
		}

        if (goodEnd) {
            GoodEnding();
        }
	}	
	
	public void QuitGame () { 
		Application.Quit();
	} 
	
	
	private void FadeOut ()
	{
		alpha -= 0.005f;
		color.a = alpha;
		title.color = color;
	}
	
	private void FadeIn ()
	{
		alpha += 0.005f;
		color.a = alpha;
		title.color = color;
	}

    /// <summary>
    /// Leaves a four-second gap before Credits loads.
    /// </summary>
    public void MenuLoadCall () {
        Invoke("EndLoad", 4f);
    }

    public void EndLoad () {
        SceneManager.LoadScene("Credits");
    }

    public void SceneLoad (string name) {
        SceneManager.LoadScene(name);
    }

    public void BigFlyEnding () {
        if (butterfliesCaught >= 100) {
            bigFly.SetActive(true);
        }
    }
	
	public void End ()
	{
	    goodEnd = true;

        if (canStartVolume)
        {
            canStartVolume = false;
        }

        Invoke("WhiteScreenFadeOut", 100f);
	}

    private void WhiteScreenFadeOut () {
        WhiteScreenFade.Instance.LastFadeOutCall("Credits");
    }

    private void GoodEnding () {
        sisterFly.SetActive(true);

        if (AudioListener.volume > 0.45f) {
           // At 0.0052 per second, going from 1 to 0.45 takes about 106 seconds, longer than the
           // 100-second delay before the white fade.
           AudioListener.volume -= 0.0052f * Time.deltaTime;
        }
    }
    
    /// <summary>
    /// Each call moves the camera distance by 0.001 and lowers volume at 0.043 per second, so
    /// repeated calls bring full volume to 0 in about 23 seconds.
    /// </summary>
    public void WhiteScreenAudioFadeOut () {
        CameraSpeedAdjust.Instance.distance += 0.001f;
        
        if (AudioListener.volume > 0.0f) {
           AudioListener.volume -= 0.043f * Time.deltaTime;
        }
    }
}
