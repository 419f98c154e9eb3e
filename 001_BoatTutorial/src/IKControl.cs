using UnityEngine;

// Sample animation controller for testing the Animator IK feature. Sets up the look at and inverse kinematics properties ready for an IK pass to update the animation results next frame.

[RequireComponent(typeof(Animator))]
public class IKControl : MonoBehaviour {
	
	protected Animator animator;
	
	public bool ikActive = false;
	public Transform rightHandObj = null;
	public Transform lookObj = null;

	void Start () 
	{
		animator = GetComponent<Animator>();
	}
	
	//a callback for calculating IK
	void OnAnimatorIK() {	
		// OnAnimatorIK only runs for layers with IK Pass enabled; the animator check guards
		// against calls before Start.
		if(animator) 
		{
			//if the IK is active, set the position and rotation directly to the goal. 
			if(ikActive)
			{
				
				// Set the look target position, if one has been assigned
				if(lookObj != null) 
				{
					// Weight 1 gives the look target full control over the head.
					animator.SetLookAtWeight(1);
					animator.SetLookAtPosition(lookObj.position);
				}    
				
				// Set the right hand target position and rotation, if one has been assigned
				if(rightHandObj != null) 
				{
					// Hand position and rotation are set independently of the look target, each
					// only if assigned.
					animator.SetIKPositionWeight(AvatarIKGoal.RightHand,1);
					animator.SetIKRotationWeight(AvatarIKGoal.RightHand,1);  
					animator.SetIKPosition(AvatarIKGoal.RightHand,rightHandObj.position);
					animator.SetIKRotation(AvatarIKGoal.RightHand,rightHandObj.rotation);
				}	
			}			
			
			//if the IK is not active, its weights must be returned to 0.
			else 
			{          
				// Zero weights hand the right hand and head back to the plain animation.
				animator.SetIKPositionWeight(AvatarIKGoal.RightHand,0);
				animator.SetIKRotationWeight(AvatarIKGoal.RightHand,0); 
				animator.SetLookAtWeight(0);
			}
		}
	}	
}
