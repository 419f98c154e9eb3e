/*
 * Slides the credits text to targetPosition over timeScroll seconds through an iTween value tween
 * that calls MoveGUIElement each step. It also raises listener volume toward 1 and starts the song
 * after 10 seconds. When scrolling ends, a further 0.2 seconds later it shows the text object and
 * fades in the replay/quit buttons.
 */
using UnityEngine;

public class Credits : MonoBehaviour {

    public GameObject text;
    public GameObject song;

    private RectTransform textRect;

    public Vector2 targetPosition;
    public float timeScroll;

    public GameObject audioLis;

    void Start () {
        textRect = GetComponent<RectTransform>();

        SlideIn();

        Invoke("Buttons", timeScroll + 0.2f);
        Invoke("Song", 10f);
    }

    void Update()
    {
        if (AudioListener.volume < 1) {
            // At 0.04 per second, volume takes 25 seconds to rise from 0 to full.
            AudioListener.volume += 0.04f * Time.deltaTime;
        }
    }

    public void SlideIn()
    {
        iTween.ValueTo(textRect.gameObject,iTween.Hash("from",textRect.anchoredPosition,"to",targetPosition,"time",timeScroll,"onupdatetarget",this.gameObject,"onupdate","MoveGUIElement","easetype",iTween.EaseType.easeInOutSine));
    }
    
    public void MoveGUIElement(Vector2 position)
    {
        textRect.anchoredPosition = position;
    }

    private void Buttons() {
        text.SetActive(true);
        ReplayQuitAtEnd.Instance.FadeIn();
    }

    private void Song() {
        song.SetActive(true);
    }
}
