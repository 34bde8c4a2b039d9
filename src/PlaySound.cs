/*
 * Plays the AudioSource after timeWait frames, or at once through Play when no delay is pending.
 */
using UnityEngine;

public class PlaySound : MonoBehaviour {
	public int timeWait;
	
	void Start () {
		
	}

	void Update () {
		if(timeWait>0)
		{
			timeWait--;
			if(timeWait == 0)
			{
				GetComponent<AudioSource>().Play();
			}
		}
	}
	
	public void Play()
	{
		if(timeWait == 0)
		{
			GetComponent<AudioSource>().Play();
		}
	}

}
