/*
 * Keeps a scene-wide instance and turns one sticker image opaque white when the matching special
 * butterfly is caught; each method lights one sticker and can be called again harmlessly.
 */
using UnityEngine;
using UnityEngine.UI;

public class AddSticker : MonoBehaviour
{
	public Image treeFlySticker;
	public Image chimeFlySticker;
	public Image mazeFlySticker;
	public Image waypointFlySticker;
	public static AddSticker Instance;
	
	private void Awake ()
	{
		Instance = this;
	}
	
	public void Waypoint () 
	{
		waypointFlySticker.color = new Color32(255, 255, 255, 255);
	}
	
	public void Tree () 
	{
		treeFlySticker.color = new Color32(255, 255, 255, 255);
	}
	
	public void Maze ()
	{
		mazeFlySticker.color = new Color32(255, 255, 255, 255);
	}
	
	public void Chime ()
	{
		chimeFlySticker.color = new Color32(255, 255, 255, 255);
	}
	
}
