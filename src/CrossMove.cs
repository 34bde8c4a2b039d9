/*
 * Turns one touch into a virtual joystick for the hero. A touch starting within 220 units of the
 * knob claims it and moves the frame (crossKuang) under the finger. Later positions set the knob
 * offset, clamped to ±80 per axis, and past a 40-unit dead zone they make the hero run toward the
 * offset, with screen y mapped to world z. Leaving 240 units, lifting, cancelling or losing the
 * finger releases it. SetGuideIf(true) suspends all of this.
 */
using UnityEngine;

public class CrossMove : MonoBehaviour {
	private GameObject player;
	private int heroId;
	private PlayerControl playerControl;
	
	private Vector3 runForward;
	private bool downIng;
	private bool moveIng;
	private int downIngFingerId;
	private Transform crossKuang;

	private bool GuideIf = false;

	// Use this for initialization
	void Awake () {
		heroId = PlayerPrefs.GetInt("hero_Id", 0);
		// Done in Awake because CameraMove.Start retags the hero as Player, after which this tag
		// no longer finds it; for objects present at scene load, Awake runs before any Start.
		player = GameObject.FindGameObjectWithTag("player_"+heroId);
		playerControl = player.GetComponent<PlayerControl>();
		runForward = new Vector3 (0, 0, 0);
	}

	void Start(){
		// Sets timeScale to 1, which the move step below requires to exceed 0.9.
		Time.timeScale = 1f;
		downIng = false;
		moveIng = false;
		crossKuang = GameObject.Find ("CrossKuang").transform;
	}

	public void SetGuideIf(bool b){
		GuideIf = b;
	}

	// Update is called once per frame
	void FixedUpdate () {
		if (!GuideIf) {
			bool fingerOn = false;
			for (int i = 0; i < Input.touchCount; i++) {
				Touch touch = Input.GetTouch (i);
				switch (touch.phase) {
				case TouchPhase.Began:
					if (!downIng && Vector2.Distance (touch.position, transform.position) <= 220f) {
						downIngFingerId = touch.fingerId;
						downIng = true;
						crossKuang.position = touch.position;
					}
					break;
				case TouchPhase.Moved:
				case TouchPhase.Stationary:
					if (downIng && downIngFingerId == touch.fingerId) {
						if (Vector2.Distance (touch.position, crossKuang.position) <= 40f) {
							moveIng = false;
							playerControl.SetAnimaterRun (false);
							transform.localPosition = new Vector3 (Mathf.Clamp (touch.position.x - crossKuang.position.x, -80f, 80f), Mathf.Clamp (touch.position.y - crossKuang.position.y, -80f, 80f), 0);

						} else if (Vector2.Distance (touch.position, crossKuang.position) <= 240f) {
							moveIng = true;
							playerControl.SetAnimaterRun (true);
							transform.localPosition = new Vector3 (Mathf.Clamp (touch.position.x - crossKuang.position.x, -80f, 80f), Mathf.Clamp (touch.position.y - crossKuang.position.y, -80f, 80f), 0);
							Vector3 pos = new Vector3 (transform.localPosition.x, 0, transform.localPosition.y);
							// Example: an offset of (120, 30) is about 124 from the frame centre,
							// so the hero runs; the knob clamps to (80, 30) and runForward becomes
							// about (0.94, 0, 0.35).
							runForward = pos.normalized;
						} else {
							// Past 240 the finger lets go, but the frame stays where it was,
							// unlike on Ended.
							moveIng = false;
							playerControl.SetAnimaterRun (false);
							downIng = false;
							transform.localPosition = new Vector3 (0, 0, 0);
						}
					}
					break;
				case TouchPhase.Ended:
					if (downIngFingerId == touch.fingerId) {
						moveIng = false;
						playerControl.SetAnimaterRun (false);
						downIng = false;
						transform.localPosition = new Vector3 (0, 0, 0);
						// Returns the frame to its resting spot.
						crossKuang.localPosition = new Vector3 (-490, -210, 0f);
					}
					break;
				case TouchPhase.Canceled:
					if (downIngFingerId == touch.fingerId) {
						moveIng = false;
						playerControl.SetAnimaterRun (false);
						downIng = false;
						transform.localPosition = new Vector3 (0, 0, 0);
						crossKuang.localPosition = new Vector3 (-490, -210, 0f);
					}
					break;
				}
				fingerOn |= touch.fingerId == downIngFingerId;
			}
			// A finger can lift in a frame with no physics step, so its Ended phase is never seen
			// here: a finger that is gone lets go of the knob as Ended does.
			if (downIng && !fingerOn) {
				moveIng = false;
				playerControl.SetAnimaterRun (false);
				downIng = false;
				transform.localPosition = new Vector3 (0, 0, 0);
				crossKuang.localPosition = new Vector3 (-490, -210, 0f);
			}
			if (moveIng && Time.timeScale > 0.9f) {
				playerControl.SetPlayerPosition (runForward);
				playerControl.SetPlayerRotate (runForward);
			}
		}
	}
}
