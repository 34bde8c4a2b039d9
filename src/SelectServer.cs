/*
 * Slides the object vertically by 48 units each physics step, at x = -48. It moves up toward y = 0
 * while Go has toggled viewIf on, and down toward y = -480 otherwise, so a full slide between
 * those ends takes ten steps.
 */
using UnityEngine;

public class SelectServer : MonoBehaviour 
{
	private bool viewIf = false;//视野


	
/************************************************/
	public  void Go()	
	{

		viewIf = !viewIf;
	}

	private int timeUpdate = 0;
	
/************************************************/
	// Use this for initialization
    void Start () 
	{
	
	}
	
/************************************************/
	void FixedUpdate () {
		timeUpdate++;
		if(!viewIf){
			if(this.transform.localPosition.y > -480){
				this.transform.localPosition = new Vector3(-48, this.transform.localPosition.y-48, 0);
			}
		}else{
			if(this.transform.localPosition.y < 0){
				this.transform.localPosition = new Vector3(-48, this.transform.localPosition.y+48, 0);
			}
		}
	}
}
