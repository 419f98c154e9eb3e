using UnityEngine;

public class IKAnimation : MonoBehaviour {
    public Animator girlyAnimator;
	
    private float turnAxis;
    private bool changeTransform;

	void Start () {
        // fade in the transform for girl to look in camera

        girlyAnimator = girlyAnimator.GetComponent<Animator>();

        // Starts at local height 3, the same height used while reading; player control begins
        // after 4 s.
        transform.localPosition = new Vector3(transform.localPosition.x, 3, transform.localPosition.z);
        
        Invoke("Change", 4f);
    }

    void Update() {
        // when faded in, look at camera

        if (changeTransform) {

            // ignore controls if specific animation is playing
            if (girlyAnimator.GetCurrentAnimatorStateInfo(0).IsName("Reading Loop") || girlyAnimator.GetCurrentAnimatorStateInfo(0).IsName("Getting Book Out")) {
                // While the reading states play, input is ignored and the target eases back to
                // height 3.
                transform.localPosition =  new Vector3(transform.localPosition.x, Mathf.Lerp(transform.localPosition.y, 3, Time.deltaTime * 2.5f), transform.localPosition.z);

                return;
            }

            // axes for changing value
            turnAxis = Input.GetAxis("Horizontal");

            // x eases toward the Horizontal axis value, -1 to 1; y eases toward 5.25.
            transform.localPosition = new Vector3(Mathf.Lerp(transform.localPosition.x, turnAxis, Time.deltaTime), Mathf.Lerp(transform.localPosition.y, 5.25f, Time.deltaTime * 2.5f), transform.localPosition.z);
        }
    }

    private void Change() {
        // lert whether can change the transforms
        changeTransform = true;
    }
}
