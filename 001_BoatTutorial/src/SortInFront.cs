using UnityEngine;

public class SortInFront : MonoBehaviour
{

    // Use this for initialization
    void Start ()
    {
        // Needs a Renderer on this object and a sorting layer named Front.
        GetComponent<Renderer>().sortingLayerName = "Front";
    }
}
