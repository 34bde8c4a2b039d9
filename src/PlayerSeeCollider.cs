/*
 * Locks the player onto one enemy at a time. While an object with one of six enemy tags stays in
 * this trigger and nothing is locked, the script records that enemy, swaps its tag for seeNpc and
 * tells PlayerControl through SetSee. Each fixed step it then feeds the direction to that enemy
 * into SetPlayerSeeingRotate. When the retagged enemy leaves, its saved tag is restored and the
 * lock clears. It also pulls coin props that have autoEat set toward its own position.
 */
using UnityEngine;

//范围体碰撞检测
public class PlayerSeeCollider : MonoBehaviour {

	public GameObject player;
	//主角对象定义
	private PlayerControl playerControl;

	//NPC对象标签
	string[] ColliderObjectTag = new string[6]{ "NPC_0", "NPC_1", "NPC_3", "NPC_4", "NPC_5","NPC_6" };

	/// <summary>
	/// Only the locked enemy carries this tag, so OnTriggerExit releases the lock only when that
	/// object leaves.
	/// </summary>
	string seeNpcTag = "seeNpc";
	
	string seeNpcTagOld = string.Empty;

	private bool Seeing;//看到对象

	GameObject seeingNpc;
	
	void Awake () {
		playerControl=player.GetComponent<PlayerControl>();
	}
	
	// Use this for initialization
	void Start () {
		Seeing=false;
	}
	
	void FixedUpdate () {

		//锁定对象
		if(Seeing){
			// Unit vector from the player to the target, measured from the player object rather
			// than from this trigger.
			playerControl.SetPlayerSeeingRotate((seeingNpc.transform.position-player.transform.position).normalized);
		}
	}


	public void SetSee(bool b){
		Seeing = b;
	}


	void OnTriggerEnter(Collider other) {
	}


	void OnTriggerStay(Collider other) {

		if (!Seeing){

			if (other.CompareTag (ColliderObjectTag [0])) {
				Debug.Log ("看到敌人-卡车");

				Seeing = true;
				playerControl.SetSee (Seeing);


				seeNpcTagOld=other.tag;
				// After retagging, the later tag checks in the same call fail for this object, so
				// each call locks at most one enemy.
				other.tag=seeNpcTag;

				seeingNpc=other.gameObject;

			}
			if (other.CompareTag (ColliderObjectTag [1])) {
				Debug.Log ("看到敌人-固定炮塔");
				
				Seeing = true;
				playerControl.SetSee (Seeing);

				seeNpcTagOld=other.tag;
				other.tag=seeNpcTag;
				seeingNpc=other.gameObject;
			}
			
			if (other.CompareTag (ColliderObjectTag [2])) {
				Debug.Log ("看到敌人-装甲车");
				
				Seeing = true;
				playerControl.SetSee (Seeing);

				seeNpcTagOld=other.tag;
				other.tag=seeNpcTag;
				seeingNpc=other.gameObject;
			}
			
			if (other.CompareTag (ColliderObjectTag [3])) {
				Debug.Log ("看到敌人-装甲车");
				
				Seeing = true;
				playerControl.SetSee (Seeing);

				seeNpcTagOld=other.tag;
				other.tag=seeNpcTag;
				seeingNpc=other.gameObject;
			}
			
			if (other.CompareTag (ColliderObjectTag [4])) {
				Debug.Log ("看到敌人-飞行器");
				
				Seeing = true;
				playerControl.SetSee (Seeing);

				seeNpcTagOld=other.tag;
				other.tag=seeNpcTag;
				seeingNpc=other.gameObject;
			}

			if (other.CompareTag (ColliderObjectTag [5])) {
				Debug.Log ("看到敌人-机器人");
				
				Seeing = true;
				playerControl.SetSee (Seeing);

				seeNpcTagOld=other.tag;
				other.tag=seeNpcTag;
				seeingNpc=other.gameObject;
			}
		}

		//主角吸引物体	
		if (other.CompareTag ("Prop_coin")) {
			if (other.GetComponent<PropControl> ().autoEat) {
				other.GetComponent<PropControl>().MoveTo(transform.position);
			}
		}
	}


	void OnTriggerExit(Collider other) {
		if (Seeing && other.CompareTag (seeNpcTag)) {
			Debug.Log("结束观察");
			Seeing=false;
			playerControl.SetSee (Seeing);

			//恢复敌人
			other.tag=seeNpcTagOld;
			seeingNpc=null;
		}
	}
}
