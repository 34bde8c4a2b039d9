/*
 * A trigger volume for one enemy. When the player enters, it starts that enemy's NpcControl. While
 * the player stays, it passes the distance and away-from-player direction on each physics step.
 * When the player leaves, it stops the enemy.
 */
using UnityEngine;

public class NpcSeeCollider : MonoBehaviour {
	
	private bool Seeing = false;
    public GameObject thisNpc;
	private NpcControl npcControl;
	
	
	void Awake () {
		npcControl = thisNpc.GetComponent<NpcControl>();
	}

	void Start () {
		Seeing = false;
		
	}
	
	void Update () {
		
	}
	void OnTriggerEnter(Collider other)
	{
		// Seeing keeps repeated enter events from restarting the enemy.
		if(!Seeing && other.CompareTag("Player"))
		{
			Debug.Log("敌人看到玩家");
			Seeing = true;
			npcControl.SetRun(true);
		}

	}
	void OnTriggerStay(Collider other)
	{
		if(Seeing && other.CompareTag("Player"))
		{
			npcControl.SetStopRange(Vector3.Distance(thisNpc.transform.position,other.transform.position));
			npcControl.Turn(thisNpc.transform.position-other.transform.position);
		}
	}
	
	void OnTriggerExit(Collider other)
	{
		if(Seeing && other.CompareTag("Player"))
		{
			Debug.Log("敌人不再看玩家");
			Seeing = false;
			npcControl.SetRun(false);
		}
	}

}
