/*
 * Counts butterflies whose triggers touch the catcher and reports the total to PlayerManagement
 * each frame. Each of the four special tags lights its sticker, adds one lordfly and one
 * butterfly, and sets the girl's caughtLordFly animation flag. When four lordflies are counted,
 * the level's good ending starts only once. Totals of 100 or more are copied to LevelManager,
 * which uses that number to allow the big-fly ending.
 */
using UnityEngine;

public class CatchingManagement : MonoBehaviour {
	private int butterfliesCaught;
	private int lordfliesCaught;
	private int savedFlies;
    private int savedEndingBool;
    private int randomChance;
    private int allowedBadEnding = 1;

    public Animator girlyAnimator;

    private bool playEnd = true;

	void Start () {
        randomChance = Random.Range(0, 50);     
	}

    void Update () {
        if (lordfliesCaught == 4 && playEnd) {
            LevelManager.Instance.End();
            playEnd = false;
        }
        
        if (butterfliesCaught >= 100) {
            LevelManager.Instance.butterfliesCaught = butterfliesCaught;
        }
        
        PlayerManagement.Instance.DeliverAmountOfButterflies(butterfliesCaught);
	}

	void OnTriggerEnter (Collider trigger)
	{
		// A plain butterfly adds one here; each special tag below also adds one, and since tags
		// differ no fly is counted twice.
		if (trigger.gameObject.tag == "Butterfly")
		{
			butterfliesCaught++;		
            
		}


		if (trigger.gameObject.tag == "Waypoint Butterfly")
		{
			AddSticker.Instance.Waypoint();
            
            lordfliesCaught++;
            
            butterfliesCaught++;
            
			girlyAnimator.SetBool("caughtLordFly", true);
		}
		
		else if (trigger.gameObject.tag == "Maze Butterfly")
		{
			AddSticker.Instance.Maze();
            
            lordfliesCaught++;
            
            butterfliesCaught++;
			
			girlyAnimator.SetBool("caughtLordFly", true);
		}
		
		
		else if (trigger.gameObject.tag == "Chime Butterfly")
		{
			AddSticker.Instance.Chime();
            
            lordfliesCaught++;
            
            butterfliesCaught++;
			
			
			girlyAnimator.SetBool("caughtLordFly", true);
		}
		
		else if (trigger.gameObject.tag == "Tree Butterfly")
		{
			AddSticker.Instance.Tree();
            
            lordfliesCaught++;
            
            butterfliesCaught++;
        
			girlyAnimator.SetBool("caughtLordFly", true);
		}
		
	}
}
