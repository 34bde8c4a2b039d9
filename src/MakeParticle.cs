/*
 * Spawns a copy of obj at this object's position and rotation each time Space is pressed.
 */
using UnityEngine;

public class MakeParticle : MonoBehaviour {
	
	public GameObject obj;
	
	void Start () {
	
	}
	
	void Update () {
		if (Input.GetKeyDown (KeyCode.Space)) {
			Instantiate(obj, this.transform.position, this.transform.rotation);
		}
	}
}
