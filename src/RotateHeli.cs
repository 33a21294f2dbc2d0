/*
 * Flips the helicopter about y on a timer and faces it back to 0 whenever it stands at local
 * (5,0,0); resetHeliAnimation restarts the timer and tween.
 */
using UnityEngine;

public class RotateHeli : MonoBehaviour {
	public float firstDelay = 7f;
	public float repeatAfterThis = 5f;

	public void Start()
	{
		InvokeRepeating("rotateHeli", firstDelay, repeatAfterThis);
	}

	void Update(){
		// Unity's Vector3 equality allows only a tiny tolerance, so this holds just when the tween
		// reaches that point.
		if (this.gameObject.transform.localPosition == new Vector3 (5, 0, 0))
			this.gameObject.transform.localRotation = Quaternion.Euler(0,0,0);
	}


	public void rotateHeli()
	{
			this.gameObject.transform.localRotation = Quaternion.Euler(0,this.gameObject.transform.localEulerAngles.y + 180f,0);

	}

	public void resetHeliAnimation()
	{
		// Each InvokeRepeating call adds another schedule, so cancelling first keeps just one flip
		// timer.
		CancelInvoke ("rotateHeli");
		InvokeRepeating("rotateHeli", firstDelay, repeatAfterThis);
			this.gameObject.GetComponent<TweenPosition>().ResetToBeginning();
			this.gameObject.GetComponent<TweenPosition>().PlayForward();
		this.gameObject.transform.localPosition = new Vector3 (18, 2, 0);
		this.gameObject.transform.localRotation = Quaternion.Euler(0,0,0);
	}
}
