/*
 * Holds a music count and a puzzle flag; its Update takes no action.
 */
using UnityEngine;

public class ChimeFly : MonoBehaviour {
    public int musicCount;
    public bool puzzleSolved;
	
	void Update () {
       if(puzzleSolved){
     		}
 				
	}
}
