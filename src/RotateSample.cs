using UnityEngine;

public class RotateSample : MonoBehaviour {
	/// <summary>
	/// RotateBy counts whole turns, so .25 is a quarter turn; pingPong swings it back.
	/// </summary>
	void  Start (){
		//rotate by 90 degrees along the x + don't overshoot the iTween position
		iTween.RotateBy(gameObject,iTween.Hash("x",.25,"easeType","easeInOutBack","loopType","pingPong","delay",.4));
	}
}
