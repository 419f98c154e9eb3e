/*
 * On wake this plays its audio; each frame it enables the camera's Bloom and schedules Rise 5.5
 * seconds later. Rise eases the light toward -50 degrees about X, fades ambient light toward 0,
 * lowers the bloom threshold after clamping it to 0.1–6, and schedules Move after 1 second and
 * FadeOut, which loads the Credits scene, after 4.9 seconds.
 */
using UnityEngine;
using UnityStandardAssets.ImageEffects;

public class BigFly : MonoBehaviour {
    public static BigFly Instance;

    public GameObject directionalLight;
    public GameObject camera;
    public GameObject cloud1;
    public GameObject cloud2;
    
    private Color32 sky = new Color(117, 139, 146);
    
    private void Awake () {
       Instance = this;
       
       AudioSource source = GetComponent<AudioSource>();
       source.Play();
    }
    
    void Update () {
        camera.GetComponent<Bloom>().enabled = true;

        Invoke("Rise", 5.5f);
        
    }
    
    private void Rise () 
    {
      
        Quaternion target = Quaternion.AngleAxis(-50, Vector3.right);
        
        directionalLight.transform.rotation = Quaternion.Slerp(directionalLight.transform.rotation, target, Time.deltaTime * 0.3f);
        
        RenderSettings.ambientIntensity = Mathf.Lerp(RenderSettings.ambientIntensity, 0f, Time.deltaTime);
        
	    camera.GetComponent<Bloom>().bloomThreshold = Mathf.Clamp(camera.GetComponent<Bloom>().bloomThreshold, 0.1f, 6f);
		camera.GetComponent<Bloom>().bloomThreshold -= (0.290f * Time.deltaTime);
        
        Invoke("Move", 1f);
        Invoke("FadeOut", 4.9f);  
    }
    
    private void FadeOut ()
    {
        LevelManager.Instance.EndLoad();
    }
    
    /// <summary>
    /// Each call lifts the object by 800 units per second of the current frame.
    /// </summary>
    private void Move ()
    {
        // moosh
        transform.Translate(Vector3.up * 800f * Time.deltaTime);
    }
}
