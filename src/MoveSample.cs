using UnityEngine;

public class MoveSample : MonoBehaviour {
	/// <summary>
	/// pingPong sends the object back to its start each cycle, repeating indefinitely.
	/// </summary>
	void  Start (){
		//move along the x by 2 and don't overshoot the iTween position
		iTween.MoveBy(gameObject,iTween.Hash("x",2,"easeType","easeInOutExpo","loopType","pingPong","delay",.1));
	}
}
