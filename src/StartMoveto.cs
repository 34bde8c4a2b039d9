/*
 * Waits waitTime seconds, counted as 50 physics steps per second. It then moves the object to
 * moveToPoint in equal per-step offsets over lastTime seconds; a lastTime of 0 makes a single
 * jump.
 */
using UnityEngine;

public class StartMoveto : MonoBehaviour {

	public float waitTime;
	public Vector3 moveToPoint;
	public float lastTime;

	private int updateTime = 0;

	private bool go = false;
	private Vector3 speed;

	// Use this for initialization
	void Start () {
		if(lastTime == 0){
			speed = moveToPoint - this.transform.localPosition;
		}else{
			speed = (moveToPoint - this.transform.localPosition)/(lastTime*50);
		}
	}
	
	void FixedUpdate () {

		if(updateTime >= 0){
			updateTime++;
		}

		if(!go){
			if(updateTime >= waitTime*50){
				go = true;
				updateTime = 0;
			}
		}else if(go){
			if(lastTime == 0){
				this.transform.localPosition = this.transform.localPosition + speed;
				go = false;
				// A count of -1 stops the counter, so the object stays where it is from then on.
				updateTime = -1;
			}else if(updateTime > lastTime*50){
				go = false;
				updateTime = -1;
			}else{
				this.transform.localPosition = this.transform.localPosition + speed;
			}
		}
	}
}
