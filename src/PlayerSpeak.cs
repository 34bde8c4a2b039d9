using UnityEngine;

public class PlayerSpeak : MonoBehaviour {

	public GameObject[] voice;

	void Awake () {
	
	}
	
	public void Speak(int i){
		voice[i].GetComponent<AudioSource>().Play();
	}
	// Use this for initialization
	void Start () {
	
	}
	
	// Update is called once per frame
	void Update () {
	
	}
}
