// Stand-in for NGUI's TweenPosition: moves its transform from `from` to `to` over `duration` seconds,
// playing from the start as an enabled tween does.
using UnityEngine;

public class TweenPosition : MonoBehaviour {
	public Vector3 from, to;
	public float duration = 1;
	bool playing = true;
	float factor;

	void Update() {
		if (!playing)
			return;
		factor = Math.Min(1, factor + Time.deltaTime / duration);
		transform.localPosition = factor < 1 ? Vector3.Lerp(from, to, factor) : to;
		playing = factor < 1;
	}

	public void ResetToBeginning() {
		factor = 0;
		transform.localPosition = from;
	}

	public void PlayForward() => playing = true;
}
