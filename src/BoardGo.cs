/*
 * Pops the object in from zero scale: Start zeroes it, and FixedUpdate grows it by an eighth per
 * tick until it is full size at tick 8, then stops writing it.
 */
using UnityEngine;

public class BoardGo : MonoBehaviour {

	private int timeUpdate;
	public MoveType moveType;

	public enum MoveType{
		small_big,
	};

	void Start () {
		switch (moveType) {
			case MoveType.small_big:
				transform.localScale = new Vector3(0, 0, 1);
			break;
		}
	}

	void FixedUpdate () {
		timeUpdate ++;
		switch (moveType) {
			case MoveType.small_big:
			if(timeUpdate < 8){
				transform.localScale = new Vector3(timeUpdate/8.0f, timeUpdate/8.0f, 1);
			}else if(timeUpdate == 8){
				transform.localScale = new Vector3(1, 1, 1);
			}
			break;
		}
	}
}
