/*
 * Fills line in thirds and then removes itself: with timeNum 100 it gains 0.333 on ticks 10, 43
 * and 76 and is destroyed at tick 100.
 */
using UnityEngine;

public class ResetBullets : MonoBehaviour {

	public GameObject line;
	private int timeUpdate;
	private int timeNum = 100;
	private float lineL;

	void Start () {
	
	}

	void FixedUpdate () {
		timeUpdate ++;
		if (timeUpdate % (timeNum/3) == 10) {
			lineL += 0.333f;
			lineL = Mathf.Clamp01 (lineL);
		}
		line.GetComponent<UnityEngine.UI.Image> ().fillAmount = lineL;
		if (timeUpdate == timeNum) {
			Destroy (this.gameObject);
		}
	}
}
