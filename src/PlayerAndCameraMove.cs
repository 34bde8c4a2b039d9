/*
 * Moves the player 0.1 units per frame along world axes, from WASD keys or from four on-screen
 * flags, turning it toward the direction of travel. The camera then follows on x and z, 13 units
 * behind, at its own height.
 */
using UnityEngine;

public class PlayerAndCameraMove : MonoBehaviour {

	public Transform camear;
	private bool[] forword;
	
	void Start () {

		// Flag indexes: 0 is forward, 1 is back, 2 is left and 3 is right.
		forword = new bool[4];
	}
	
	void Update () {
		if(Input.GetKey(KeyCode.W))
		{	//往前走
			MoveF();
		}
		if(Input.GetKey(KeyCode.S))
		{	//往后走
			MoveBack();
		}
		if(Input.GetKey(KeyCode.A))
		{
			//往左走
			MoveLeft();
			
		}
		if(Input.GetKey(KeyCode.D))
		{	//往右走
			MoveRight();
		}
		if(Input.GetKeyDown(KeyCode.Space))
		{
			Jump();
		}
		// The else-if lets forward win over back and left win over right. Keys are handled
		// separately, so a key and its flag together move the player twice per frame.
		if(forword[0]){
			MoveF();
		}else if(forword[1]){
			MoveBack();
		}
		if(forword[2]){
			MoveLeft();
		}else if(forword[3]){
			MoveRight();
		}
		camear.position = new Vector3(transform.position.x,camear.position.y,transform.position.z-13f);
	}
	public void SetForword(int i,bool b)
	{
		forword[i] = b;
	}
	public void SetForwordTrue(int i)
	{
		forword[i] = true;
	}
	public void SetForwordFalse(int i)
	{
		forword[i] = false;
	}
	public void MoveF()
	{
		transform.Translate(0,0,0.1f,Space.World);
		// Turns by at most 30 degrees per call.
		transform.rotation = Quaternion.RotateTowards(transform.rotation,Quaternion.LookRotation(Vector3.forward),30);
	}
	public void MoveBack()
	{
		transform.Translate(0,0,-0.1f,Space.World);
		transform.rotation = Quaternion.RotateTowards(transform.rotation,Quaternion.LookRotation(Vector3.back),30);
	}
	public void MoveLeft()
	{
		transform.Translate(-0.1f,0,0,Space.World);
		transform.rotation = Quaternion.RotateTowards(transform.rotation,Quaternion.LookRotation(Vector3.left),30);
	}
	public void MoveRight()
	{
		transform.Translate(0.1f,0,0,Space.World);
		transform.rotation = Quaternion.RotateTowards(transform.rotation,Quaternion.LookRotation(Vector3.right),30);
	}
	public void Jump()
	{
	 // The upward force applies only while the player is below height 1.6.
	 if(transform.position.y<1.6)
		{
			GetComponent<Rigidbody>().AddForce(0,300,0);
		}
	}
}
