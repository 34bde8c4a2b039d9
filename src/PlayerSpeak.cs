using UnityEngine;

public class PlayerSpeak : MonoBehaviour {

	/// <summary>
	/// Speak currently does nothing, so every caller's line is silent.
	/// </summary>
	public GameObject[] voice;

	void Awake () {
	
	}
	
	public void Speak(int i){
	}
	// Use this for initialization
	void Start () {
	
	}
	
	// Update is called once per frame
	void Update () {
	
	}
}
