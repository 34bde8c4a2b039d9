/*
 * Deactivates this object at start when missDate_0_0 holds a positive value.
 */
using UnityEngine;

public class SuperModeCan : MonoBehaviour {

	void Start () {
		if (PlayerPrefs.GetInt ("missDate_0_0", 0) > 0) {
			this.gameObject.SetActive (false);
		}
	}

	void Update () {
	
	}
}
