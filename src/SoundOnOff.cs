/*
 * Toggles the global AudioListener volume between 0 and 1 through setSound and shows the state on
 * soundText. Start labels it from the current volume, so any nonzero volume reads as on.
 */
using UnityEngine;
using UnityEngine.UI;

public class SoundOnOff : MonoBehaviour {

	public GameObject soundText;
	// Use this for initialization
	void Start () {
		if(AudioListener.volume == 0){
			soundText.GetComponent<Text>().text = "声音：关";
		}else{
			soundText.GetComponent<Text>().text = "声音：开";
		}
	}
	
	// Update is called once per frame
	void Update () {
	
	}

	public void setSound () {
		if(AudioListener.volume == 0){
			AudioListener.volume = 1;
			soundText.GetComponent<Text>().text = "声音：开";
		}else{
			AudioListener.volume = 0;
			soundText.GetComponent<Text>().text = "声音：关";
		}
	}
}
