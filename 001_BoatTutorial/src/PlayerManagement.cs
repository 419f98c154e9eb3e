/*
 * Runs the journal pause screen and the butterfly counter. Pressing Start opens the journal 2.5 s
 * later while isPaused plays. Start or Cancel closes it at once and plays a close sound 0.3 s
 * later. canPressStart ignores presses until the delayed method turns it back on.
 */
using UnityEngine;
using UnityEngine.UI;

public class PlayerManagement : MonoBehaviour
{
    public Text butterflies;

    public GameObject journal;

    public static PlayerManagement Instance;

    public Animator girlyAnimator;

    private bool journalClosed = true;

    private bool canPressStart = true;

    void Awake()
    {
        Instance = this;
    }

    // Update is called once per frame
    void Update()
    {
        if (canPressStart)
        {
            if (Input.GetButtonDown("Start") && journalClosed)
            {
                canPressStart = false;
                girlyAnimator.SetBool("isPaused", true);
                // Invoke looks the method up by name, so renaming JournalOpen or CloseSound breaks
                // the delayed call without a compile error.
                Invoke("JournalOpen", 2.5f);
            }
            else if (Input.GetButtonDown("Start") || Input.GetButtonDown("Cancel"))
            {
                if (journalClosed == false)
                {
                    canPressStart = false;
                    journal.SetActive(false);
                    journalClosed = true;
                    girlyAnimator.SetBool("isPaused", false);
                    Invoke("CloseSound", 0.3f);
                }
            }
        }
    }

    private void CloseSound()
    {
        canPressStart = true;
        // Integer Random.Range excludes its upper bound, so the sound index is 18 or 19.
        GirlySounds.Instance.PlaySound(Random.Range(18, 20), 1f);
    }

    private void JournalOpen()
    {
        canPressStart = true;
        journal.SetActive(true);
        journalClosed = false;
        GirlySounds.Instance.PlaySound(17, 1f);
    }

    public void DeliverAmountOfButterflies(int butterfliesAmount)
    {
        butterflies.text = "" + butterfliesAmount;
    }

    public void FullScreen()
    {
        Screen.fullScreen = !Screen.fullScreen;
    }

}
