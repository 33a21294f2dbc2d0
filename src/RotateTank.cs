/*
 * Flips the tank half a turn about its local y axis every repeatAfterThis seconds, starting after
 * firstDelay.
 */
using UnityEngine;

public class RotateTank : MonoBehaviour {

	public float firstDelay = 5f;
	public float repeatAfterThis = 5f;
	public void Start()
	{
		InvokeRepeating("rotateHeli", firstDelay, repeatAfterThis);
	}
	
	public void rotateHeli()
	{
		this.gameObject.transform.localRotation = Quaternion.Euler(0,this.gameObject.transform.localEulerAngles.y + 180f,0);
	}

}
