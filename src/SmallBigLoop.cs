/*
 * Pulses the object's scale between smallNum and bigNum, growing for loopTime*25 steps and then
 * shrinking for the same count. Start and reStart set the scale to smallNum and compute the
 * per-step change. FixedUpdate counts the steps and flips direction each time the count reaches
 * timeC.
 */
using UnityEngine;

public class SmallBigLoop : MonoBehaviour {

	public float smallNum;
	public float bigNum;
	public float loopTime;

	private int timeUpdate = 0;
	private int timeC;
	//缩放图片

	private bool smallOrBig = false;
	private float speed;
	

/***************************/
	void Start () {
		this.transform.localScale = new Vector3(smallNum,smallNum,1);
		// For example, smallNum 1, bigNum 1.5 and loopTime 2 give timeC 50 and speed 0.01, so 50
		// steps cover the 0.5 difference.
		speed = (bigNum-smallNum)/(loopTime*25);
		timeC = (int)(loopTime * 25);
		Debug.Log("speed " + speed);
	}

	/// <summary>
	/// Resets scale, step size, counter and direction, so the cycle starts again growing from small.
	/// </summary>
	public void reStart(){
		this.transform.localScale = new Vector3(smallNum,smallNum,1);
		timeUpdate = 0;
		smallOrBig = false;
		speed = (bigNum-smallNum)/(loopTime*25);
		timeC = (int)(loopTime * 25);
		Debug.Log("speed " + speed);
	}
	

/***************************/
	void FixedUpdate () {
		timeUpdate++;
		if(smallOrBig){
			this.transform.localScale = new Vector3(this.transform.localScale.x-speed, this.transform.localScale.y-speed, 1);
			if(timeUpdate == timeC){
				timeUpdate = 0;
				smallOrBig = false;
			}
		}else{
			this.transform.localScale = new Vector3(this.transform.localScale.x+speed, this.transform.localScale.y+speed, 1);
			if(timeUpdate == timeC){
				timeUpdate = 0;
				smallOrBig = true;
			}
		}
	}
}
