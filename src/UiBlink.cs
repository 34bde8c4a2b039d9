/*
 * Blinks the object by setting its x scale to 0 and back to 1. Each half of a blink lasts
 * blinkTime steps; for example, lastTime 2 and blinkNum 5 give 25*2/5 = 10.
 */
using UnityEngine;

public class UiBlink : MonoBehaviour {

	public float lastTime;
	public int blinkNum;

	private int timeUpdate = 0;
	private int blinkTime;
	// Use this for initialization
	void Start () {
		blinkTime = (int)(25 * lastTime / blinkNum);
	}
	
	void FixedUpdate () {
		timeUpdate++;
		if(timeUpdate%(blinkTime*2) == 0){
			this.transform.localScale = new Vector3(1,1,1);
		}else if(timeUpdate%(blinkTime*2) == blinkTime){
			this.transform.localScale = new Vector3(0,1,1);
		}
	}
}
