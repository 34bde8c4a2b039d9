/*
 * Gives a 3D object idle motion every physics step: a spin of 1.5 degrees about the world or local
 * y axis, or a bob up and down of 0.02 units.
 */
using UnityEngine;

public class ObjectUE : MonoBehaviour {
	public enum UE_ID{ratate_y_world_r,moveUpDown_r,ratate_y_self_r};
	public UE_ID ue;
	private float myTime;
	
	public float ratateSp;
	/// <summary>
	/// Start this instance.
	/// </summary>
	void Start () {
		myTime=0;
	}
	
	/// <summary>
	/// Fixeds the update.
	/// </summary>
	void FixedUpdate () {
		myTime++;
		if(myTime==60000){
			myTime=0;
		}
		switch (ue){
		  case UE_ID.ratate_y_world_r:
			transform.Rotate(0,1.5f,0,Space.World);
			break;
		  case UE_ID.moveUpDown_r://上下移动
			// Rises for 60 steps and falls for 60, 1.2 units each way. 60000 is a multiple of 120,
			// so the counter reset keeps the phase.
			if(myTime%(120)<60){
				transform.Translate(0,0.02f,0,Space.World);	//上	
			}
			else{
				transform.Translate(0,-0.02f,0,Space.World);	//下
			}
			break;
		  case UE_ID.ratate_y_self_r:
			transform.Rotate(0,1.5f,0,Space.Self);
			break;
		}
	}

}
