/*
 * Mirrors RotateHeli for the second helicopter: the timer starts in OnEnable, facing resets to 180
 * at local (-5,0,0), and resets place it at (-18,2,0).
 */
using UnityEngine;

public class RotateHeli2 : MonoBehaviour {
	public float firstDelay = 7f;
	public float repeatAfterThis = 5f;
	
	public void OnEnable()
	{
		InvokeRepeating("rotateHeli", firstDelay, repeatAfterThis);
	}
	
	void Update(){
		if (this.gameObject.transform.localPosition == new Vector3 (-5, 0, 0))
			this.gameObject.transform.localRotation = Quaternion.Euler(0,180,0);
	}
	
	
	
	public void rotateHeli()
	{
		this.gameObject.transform.localRotation = Quaternion.Euler(0,this.gameObject.transform.localEulerAngles.y + 180f,0);
	}
	
	public void resetHeliAnimation()
	{
				// Without this cancel, every reset would add one more repeating flip schedule on
				// top of the old one.
				CancelInvoke ("rotateHeli");
				InvokeRepeating("rotateHeli", firstDelay, repeatAfterThis);
		this.gameObject.GetComponent<TweenPosition>().ResetToBeginning();
		this.gameObject.GetComponent<TweenPosition>().PlayForward();
		this.gameObject.transform.localPosition = new Vector3 (-18, 2, 0);
		this.gameObject.transform.localRotation = Quaternion.Euler(0,180,0);
	}
}
