using UnityEngine;

/// <summary>
/// Hides the cursor at start and shows it again on mouse movement, until it has been still for 3.5
/// seconds.
/// </summary>
public class MouseHide : MonoBehaviour
{
    private Vector3 storedMousePosition;

    private float hideMouseTimer;
    private float hideMouseTime = 3.5f;

    void Start()
    {
        Cursor.visible = false;
        storedMousePosition = Input.mousePosition;
    }

    // Update is called once per frame
    void Update()
    {
        if (Input.mousePosition != storedMousePosition)
        {
            Cursor.visible = true;
            hideMouseTimer = hideMouseTime;
            storedMousePosition = Input.mousePosition;
        }

        if (hideMouseTimer <= 0 && Cursor.visible == true)
        {
            // Records where the mouse rests, so only a later movement shows the cursor again.
            storedMousePosition = Input.mousePosition;
            Cursor.visible = false;
        }
        else if (Cursor.visible == true)
        {
            hideMouseTimer -= Time.deltaTime;
        }
    }
}
