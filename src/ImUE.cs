/*
 * Runs a looping effect on its own transform every physics step, chosen by ue: a pulse in x/y
 * scale, a steady spin about local z, or a back-and-forth slide along local x or y. Start sets the
 * half-period timeA from timeNo when it is nonzero, or else from a default for each effect.
 * FixedUpdate counts ticks in myTime and uses myTime modulo twice timeA to pick the current half.
 */
using UnityEngine;

public class ImUE : MonoBehaviour {
	public enum UE_ID{big_small_r,ratate_r,left_right_r,up_down_r};
	public UE_ID ue;
	private float myTime;
	public float zSp;
	public float xSp;
	public int timeNo;
	private int timeA;
	
	/// <summary>
	/// Start this instance.
	/// </summary>
	void Start () {
		myTime=0;
		if(timeNo==0){
			switch (ue){
			  case UE_ID.big_small_r:
				timeA=30;
				break;
			  case UE_ID.left_right_r:
			  case UE_ID.up_down_r:
				timeA=50;
				break;
			  case UE_ID.ratate_r:
				// Only when timeNo is 0 does the spin get a random starting angle, a whole number
				// of degrees from 0 to 360. timeA stays 0 here, but the spin case never reads it.
				transform.Rotate(0,0,(int)Mathf.Floor(Random.value*360),Space.Self);
				break;
			}
		}
		else{
			timeA=timeNo;
		}
	}
	
	/// <summary>
	/// Fixeds the update.
	/// </summary>
	void FixedUpdate () {
		myTime++;
		if(myTime==50000){
			myTime=0;
		}
		switch (ue){
		  case UE_ID.big_small_r:
			// Example with timeA 30: the scale grows by 0.005 per tick to 1.15 at tick 30, then
			// shrinks back to 1 at tick 60.
			if(myTime%(timeA*2)<timeA){
				transform.localScale=new Vector3(1+myTime%(timeA*2)*0.005f,1+myTime%(timeA*2)*0.005f,1);	
			}
			else{
				transform.localScale=new Vector3(1+(timeA*2-myTime%(timeA*2))*0.005f,1+(timeA*2-myTime%(timeA*2))*0.005f,1);	
			}
			break;
		  case UE_ID.ratate_r:
			transform.Rotate(0,0,zSp,Space.Self);
			break;
		  
		  case UE_ID.left_right_r:
			// The first half moves +xSp per tick and the second half -xSp, so each full cycle ends
			// where it started.
			if(myTime%(timeA*2)<timeA){
				transform.localPosition=new Vector3(transform.localPosition.x+xSp,transform.localPosition.y,transform.localPosition.z);
			}
			else{
				transform.localPosition=new Vector3(transform.localPosition.x-xSp,transform.localPosition.y,transform.localPosition.z);    	
			}
			break;
		  case UE_ID.up_down_r:
			if(myTime%(timeA*2)<timeA){
				transform.localPosition=new Vector3(transform.localPosition.x,transform.localPosition.y+xSp,transform.localPosition.z);
			}
			else{
				transform.localPosition=new Vector3(transform.localPosition.x,transform.localPosition.y-xSp,transform.localPosition.z);    	
			}
			break;	  
		}
	}

}
