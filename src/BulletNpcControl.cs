/*
 * Handles an enemy projectile. Start fixes its damage from the saved map and mission ids.
 * OnTriggerEnter ends it on ground, a SuperTank, the player or a house, and only the player takes
 * damage, through the HpLine object's HpLineScript. Colliders with other tags let it pass through.
 */
using UnityEngine;

public class BulletNpcControl : MonoBehaviour {
	public enum BulletType { Bullet_Npc_1,Bullet_Npc_3,Bullet_Npc_4,Bullet_Npc_5,Bullet_Npc_6}
	public BulletType bulletType;
	
	private HpLineScript hpLineScript;
	private int ap;
	private int mapId;
	private int missId;

	public GameObject blowPart;

	private string SuperTankTag = "SuperTank";
	private string PlayerTag = "Player";
	private string GroundTag = "Ground";
	private string FangZiTag = "FangZi";
	
	private string mapIdKey = "map_Id";
	private string missIdKey = "miss_Id";
	// Use this for initialization
	void Start () {
		mapId = PlayerPrefs.GetInt (mapIdKey, 0);
		missId = PlayerPrefs.GetInt (missIdKey, 0);
		// Damage scales with progress; for map 1 and mission 2, Npc_3 and Npc_5 deal 24, Npc_4
		// deals 26, and Npc_1 and Npc_6 deal 2.
		switch(bulletType){
		case BulletType.Bullet_Npc_1:
			ap = 1+mapId;
			break;
		case BulletType.Bullet_Npc_3:
			ap = 6+mapId*14+missId*2;
			break;
		case BulletType.Bullet_Npc_4:
			ap = 8+mapId*14+missId*2;
			break;
		case BulletType.Bullet_Npc_5:
			ap = 6+mapId*14+missId*2;
			break;
		case BulletType.Bullet_Npc_6:
			ap = 1+mapId;
			break;
		}
	}
	
	// Update is called once per frame
	void Update () {

	}

	void OnTriggerEnter (Collider other)
	{
		if (other.CompareTag (GroundTag)) {
			Debug.Log ("NPC子弹打到地上");
			var blash = Instantiate (blowPart, transform.position, transform.rotation);
			Destroy (blash, 2.0f);
			Destroy (gameObject);
		} else if (other.CompareTag (SuperTankTag)) {
			Debug.Log ("NPC子弹打到超级武器");
			var blash = Instantiate (blowPart, transform.position, transform.rotation);
			Destroy (blash, 2.0f);

			Destroy (gameObject);
		} else if (other.CompareTag (PlayerTag)) {
			// Looked up on each player hit; every kind then passes the same ap to Hit.
			hpLineScript = GameObject.FindWithTag ("HpLine").GetComponent<HpLineScript> ();
			switch(bulletType){
			case BulletType.Bullet_Npc_1:
				Debug.Log("固定炮塔子弹打到玩家");
				hpLineScript.Hit(ap);
				break;
			case BulletType.Bullet_Npc_3:
				Debug.Log("装甲车子弹打到玩家");
				hpLineScript.Hit(ap);
				break;
			case BulletType.Bullet_Npc_4:
				Debug.Log("坦克子弹打到玩家");
				hpLineScript.Hit(ap);
				break;
			case BulletType.Bullet_Npc_5:
				Debug.Log("飞行器子弹打到玩家");
				hpLineScript.Hit(ap);
				break;
			case BulletType.Bullet_Npc_6:
				Debug.Log("机器人子弹打到玩家");
				hpLineScript.Hit(ap);
				break;
			}
			var blash = Instantiate (blowPart, transform.position, transform.rotation);
			// Parented to the player so that the flash moves with it for its two seconds.
			blash.transform.parent = other.transform;
			Destroy (blash, 2.0f);
			Destroy (gameObject);
		} else if (other.CompareTag (FangZiTag) ||
			other.transform.root.tag == FangZiTag) {
			Debug.Log ("NPC子弹打到房子");
			var blash = Instantiate (blowPart, transform.position, transform.rotation);
			Destroy (blash, 2.0f);
			Destroy (gameObject);
		}
	}
}
