/*
 * Drives one enemy from spawn to death. Awake sets its health and motion values from its type, its
 * level and the saved map and mission numbers, then finds the player. NpcSeeCollider turns it on
 * and calls Turn and SetStopRange while the player is in sight. On each fixed step, Run moves the
 * body, and FireUpdate counts down to Fire once Turn has lined up the gun tower. DecHP subtracts
 * damage, updates the boss bar through NpcHead, and on death spawns ruins and coins, raises the
 * saved target and kill counters, and may call GameOk.
 */
using UnityEngine;

public class NpcControl : MonoBehaviour {

	/// <summary>
	/// These PlayerPrefs keys hold counters that every enemy reads and writes, so the needed and
	/// reached target totals are kept across the whole scene.
	/// </summary>
	private string targerNumNeedKey = "targer_Num_Need";
	private string targerNumKey = "targer_Num";
	private string mapIdKey = "map_Id";
	private string missIdKey = "miss_Id";

	public enum NpcType
	{
		NPC_0,NPC_1,NPC_3,NPC_4,NPC_5,NPC_6
	};
	public NpcType npcType;
	private int NpcTypeId = 0;
	public enum NpcLev
	{
		common, elite,boss,hostage
	};
	public NpcLev npcLev;
	
	public bool targerIf = false;
	private int targerNumNeed = 0;
	private int targerNum = 0;

	public GameObject Bullet_Npc;
	public GameObject npcDiePart;
	public GameObject npcCoin;
	
	private int mapId = 0;
	private int missId =  0;
	/// <summary>
	/// Base health for each type in NpcType order: NPC_0 uses index 0, NPC_3 uses index 2, and so
	/// on up to NPC_6 at index 5.
	/// </summary>
	private int[] npcHps = new int[]{300,350,450,600,400,500};
	private int hp = 0;
	private float sp = 0.0f;
	private bool running = false;
	private float turnSp = 0.0f;
	private float turnGunSp = 0.0f;
	
	/// <summary>
	/// This array is indexed by NpcTypeId, which Awake sets from the type's number and not from its
	/// position in the enum.
	/// </summary>
	private float[] npcRuinsScale = new float[]{0.9f,0.7f,0f,1.1f,1.2f,0.5f,1f};			//炮塔毁灭时的模型尺度
	
	private bool stopRangeIf = false;
	private float stopRange = 0.0f;
	private bool fireing = false;
	/// <summary>
	/// fireTimeUpdate counts fixed steps since the last shot, and fireWait is the number of steps
	/// needed between shots.
	/// </summary>
	private int fireTimeUpdate = 0;
	private int fireWait  = 0;
	public GameObject GunTower;
	private float eulerAnglesY = 0;
	private int gunId = 0;
	private int gunNum = 0;
	/// <summary>
	/// Muzzle offsets for NPC_6 in gun-tower local space, picked by gunId so that the four barrels
	/// fire in turn.
	/// </summary>
	private float[] npc6GunPosX = new float[]{-1.5f,-1f,1f,1.5f };
	private float[] npc6GunPosY = new float[]{1.8f,2.55f,2.55f,1.8f };
	private Quaternion bulletQ;
	
	private GameObject player;
	private int heroId;
	private PlayerControl playerControl;
	private PlayerSeeCollider playerSeeCollider;
	private GameObject hpLine;


	void Awake () {
		missId = PlayerPrefs.GetInt(missIdKey,0);
		mapId = PlayerPrefs.GetInt(mapIdKey,0);
		switch(npcType)
		{
			case NpcType.NPC_0:
				// Integer math, so missId/5 rounds down after the multiply. For example, NPC_0
				// with mapId 2 and missId 7 gives 300 + 600 + 2100/5 = 1320.
				hp = npcHps[0]+npcHps[0]*mapId+npcHps[0]*missId/5;
				sp = 0.05f;
				turnSp = 1.1f;
				stopRange = 2f;
				NpcTypeId = 0;
				break;
			case NpcType.NPC_1:
				hp = npcHps[1]+npcHps[1]*mapId+npcHps[1]*missId/5;
				turnGunSp = 0.5f;
				fireWait = 10;
				stopRange = 0f;
				gunNum = 2;
				NpcTypeId = 1;
				break;
			case NpcType.NPC_3:
				hp = npcHps[2]+npcHps[2]*mapId+npcHps[2]*missId/5;
				sp = 0.08f;
				turnSp = 1.3f;
				turnGunSp = 1.5f;
				stopRange = 9f;
				fireWait = 50;
				gunNum = 1;
				NpcTypeId = 3;
				break;
			case NpcType.NPC_4:
				hp = npcHps[3]+npcHps[3]*mapId+npcHps[3]*missId/5;
				sp = 0.08f;
				turnSp = 0.95f;
				turnGunSp = 1.3f;
				stopRange = 12;
				fireWait = 60;
				gunNum = 1;
				NpcTypeId = 4;
				break;
			case NpcType.NPC_5:
				hp = npcHps[4]+npcHps[4]*mapId+npcHps[4]*missId/5;
				sp = 0.12f;
				turnSp = 10f;
				turnGunSp = 2.4f;
				stopRange = 6;
				fireWait = 40;
				gunNum = 1;
				NpcTypeId = 5;
				break;
			case NpcType.NPC_6:
				hp = npcHps[5]+npcHps[5]*mapId+npcHps[5]*missId/5;
				sp = 0.1f;
				turnSp = 1.25f;
				turnGunSp = 1.9f;
				stopRange = 8f;
				fireWait = 6;
				gunNum = 4;
				NpcTypeId = 6;
				break;
		}
		// The level multiplier applies after the type health. A boss also finds the NpcHead object
		// so DecHP can drive its bar.
		switch(npcLev)
		{
			case NpcLev.common:
				break;
		    case NpcLev.elite:
				hp *= 3;
				break;
		    case NpcLev.boss:
				hp *= 10;
				hpLine = GameObject.Find("NpcHead");
				break;
			case NpcLev.hostage:
				break;
		}
		heroId = PlayerPrefs.GetInt("hero_Id", 0);
		// The player is found by a tag built from the saved hero id, so hero 2 gives "player_2".
		// The first PlayerSeeCollider among its children is used.
		player = GameObject.FindGameObjectWithTag("player_"+heroId);
		playerControl = player.GetComponent<PlayerControl>();
		playerSeeCollider = player.GetComponentsInChildren<PlayerSeeCollider>()[0];
		running = false;
		stopRangeIf = false;
		fireTimeUpdate = 0;
		fireing = false;
		gunId  = 0;
	}
	void Start () {
		// Registers this enemy in the shared needed-target total. In mission 0 only enemies
		// flagged with targerIf count; in missions 1, 3 and 5 every enemy counts.
		if(missId == 0 && targerIf == true)
		{
			targerNumNeed = PlayerPrefs.GetInt(targerNumNeedKey,0);
			targerNumNeed ++;
			PlayerPrefs.SetInt(targerNumNeedKey,targerNumNeed);
			Debug.Log("确定一个目标,现要目标数量 "+targerNumNeed);
		}
		if(missId == 1 || missId == 3 || missId == 5)
		{
			targerNumNeed = PlayerPrefs.GetInt(targerNumNeedKey,0);
			targerNumNeed ++;
			PlayerPrefs.SetInt(targerNumNeedKey,targerNumNeed);
			Debug.Log("确定一个目标,现要目标数量 "+targerNumNeed);
		}
	}
	void FixedUpdate () {
		Run();
		FireUpdate();
	}

	public void SetRun(bool b)
	{
		running = b;
		// Stopping also clears firing, because only Turn sets fireing to true and it does so only
		// while running.
		if(!b)
		{
			fireing  = false;
		}
	}
	public void SetStopRange(float f)
	{
		// Inside stopRange the body stops moving and turning, but Turn still aims the gun. With a
		// stopRange of 0, as for NPC_1, this never becomes true.
		if(f < stopRange)
		{
			stopRangeIf = true;
		}else
		{
			stopRangeIf = false;
		}
	}
	void Run()
	{
		if(running && !stopRangeIf)
		{
			switch(npcType)
			{
				case NpcType.NPC_0:
				case NpcType.NPC_3:
				case NpcType.NPC_4:
				case NpcType.NPC_6:
					// The body moves along its own -z axis. Turn points +z along npc-minus-player,
					// so -z heads toward the player.
					transform.Translate(0, 0, -sp, Space.Self);
					break;
				case NpcType.NPC_5:
					transform.Translate(0,0,-sp,Space.Self);
					break;
			}
		}
	}
	public void Turn(Vector3 runForward)
	{
		if(running &&  !stopRangeIf)
		{
			// RotateTowards turns the body by at most turnSp degrees per call.
			transform.rotation = Quaternion.RotateTowards(transform.rotation,Quaternion.LookRotation(runForward),turnSp);
		}
		if(running)
		{
			switch(npcType){
				case NpcType.NPC_1:
				case NpcType.NPC_3:
				case NpcType.NPC_4:
				case NpcType.NPC_5:
				case NpcType.NPC_6:
					GunTower.transform.rotation = Quaternion.RotateTowards(GunTower.transform.rotation,Quaternion.LookRotation(player.transform.position-GunTower.transform.position),turnGunSp);
					// Firing needs the gun within 5 degrees of the player's bearing. The >355 test
					// covers the wrap at 0: a gun at 358 and a target at 2 differ by 356, so it
					// fires.
					eulerAnglesY = GunTower.transform.rotation.eulerAngles.y - Quaternion.LookRotation(player.transform.position-GunTower.transform.position).eulerAngles.y;
					if(Mathf.Abs(eulerAnglesY)<5||Mathf.Abs(eulerAnglesY)>355)
					{
						fireing = true;
					}
					else
					{
						fireing = false;
					}
					break;

			}
		}
	}

	void FireUpdate()
	{
		if(fireing)
		{
			fireTimeUpdate++;
			// fireTimeUpdate keeps its count while firing is off. With fireWait 50, one shot
			// leaves every 50 fixed steps of continuous aim.
			if(fireTimeUpdate>=fireWait)
			{
				fireTimeUpdate = 0;
				Fire();
			}
		}
	}

	private void Fire()
	{
		switch(npcType)
		{
			case NpcType.NPC_1:
				Debug.Log("固定炮塔发枪弹");
				// gunId alternates the two barrels: 0 gives x -0.85 and 1 gives x 0.85.
				Vector3 pos12 = GunTower.transform.TransformPoint(new Vector3(-0.85f+gunId*1.7f,1.9f,1.8f));
				// Each quaternion component is shifted by a random amount between -0.05 and 0.05
				// to spread the shots.
				bulletQ = new Quaternion(GunTower.transform.rotation.x-0.05f+Random.value/10,GunTower.transform.rotation.y-0.05f+Random.value/10,GunTower.transform.rotation.z-0.05f+Random.value/10,GunTower.transform.rotation.w -0.05f+Random.value/10); 
				GameObject bullet12 = Instantiate(Bullet_Npc,pos12,bulletQ);
				bullet12.GetComponent<Rigidbody>().AddForce(bullet12.transform.TransformDirection(0,0,1)*10,ForceMode.Impulse);
				break;
			case NpcType.NPC_3:
				Debug.Log("装甲车发枪弹");
				Vector3 pos31 = GunTower.transform.TransformPoint(new Vector3(0f,0.072f,0.04f));
				GameObject bullet31 = Instantiate(Bullet_Npc,pos31,GunTower.transform.rotation);
				bullet31.GetComponent<Rigidbody>().AddForce(bullet31.transform.TransformDirection(0,0,1)*7,ForceMode.Impulse);
				break;
			case NpcType.NPC_4:
				Debug.Log("坦克开枪弹");
				Vector3 pos41 = GunTower.transform.TransformPoint(new Vector3(0f,0.085f,0.24f));
				GameObject bullet41 = Instantiate(Bullet_Npc,pos41,GunTower.transform.rotation);
				bullet41.GetComponent<Rigidbody>().AddForce(bullet41.transform.TransformDirection(0,0,1)*7,ForceMode.Impulse);
				break;
			case NpcType.NPC_5:
				Debug.Log("机械蚊子枪弹");
				Vector3 pos51 = GunTower.transform.TransformPoint(new Vector3(0f,1.5f,0f));
				GameObject bullet51 = Instantiate(Bullet_Npc,pos51,GunTower.transform.rotation);
				bullet51.GetComponent<Rigidbody>().AddForce(bullet51.transform.TransformDirection(0,0,1)*6,ForceMode.Impulse);
			
				break;
			case NpcType.NPC_6:
				Debug.Log("喷气兵开枪弹");
				Vector3 pos61 = GunTower.transform.TransformPoint(new Vector3(npc6GunPosX[gunId],npc6GunPosY[gunId],1.2f));
				bulletQ = new Quaternion(GunTower.transform.rotation.x-0.05f+Random.value/10,GunTower.transform.rotation.y-0.05f+Random.value/10,GunTower.transform.rotation.z-0.05f+Random.value/10,GunTower.transform.rotation.w -0.05f+Random.value/10); 
				GameObject bullet61 = Instantiate(Bullet_Npc,pos61,bulletQ);
				bullet61.GetComponent<Rigidbody>().AddForce(bullet61.transform.TransformDirection(0,0,1)*7,ForceMode.Impulse);
				break;
		}
		// Cycles through the barrels, so with gunNum 4 the order is 0, 1, 2, 3, 0.
		gunId = (gunId+1)%gunNum;
	}

	public void DecHP(int i)
	{
		Debug.Log("敌人减血 "+i);
		hp -= i;
		switch(npcLev){
			case NpcLev.boss:
				// hp+i is the health before this hit. NpcHead only accepts it on its first call,
				// so the bar's maximum is the health at the first hit.
				hpLine.GetComponent<NpcHead>().init(hp+i);
				hpLine.GetComponent<NpcHead>().setHpLine(i);
				break;
		}
		if(hp<=0)
		{
			Debug.Log("敌人死亡");
			hp = 0;
			sp = 0.0f;
			running = false;
			fireing = false;
			// The object stays for 2 seconds, hidden by the zero scale set below. The tag change
			// marks it as dead for other code.
			Destroy(gameObject,2f);
			this.tag = "NPC_death";
			playerControl.SetSee(false);
			playerSeeCollider.SetSee(false);
			GameObject ruins = Instantiate(npcDiePart,new Vector3(this.transform.position.x,this.transform.position.y+0.5f,this.transform.position.z), this.transform.rotation);
			ruins.transform.localScale = new Vector3(npcRuinsScale[NpcTypeId],npcRuinsScale[NpcTypeId],npcRuinsScale[NpcTypeId]);
			ruins.transform.parent = this.transform.parent;
			Destroy(ruins,3f);
			GameObject coin;
			Vector3 coinPos;
			for(int dir = 0;dir<8;dir++)
			{
				Vector3 pos = transform.position;
				// Eight coins sit on a circle of radius 2 at 45-degree steps, one unit up. For
				// example, dir 2 gives (x, y+1, z+2).
				coinPos = new Vector3(pos.x+Mathf.Cos(dir*45*Mathf.Deg2Rad)*2,transform.position.y+1,transform.position.z+Mathf.Sin(dir*45*Mathf.Deg2Rad)*2);
				bulletQ = Quaternion.LookRotation(Vector3.forward);
				// Each coin gets an upward push of 10 plus a sideways push of random sign and size
				// between 1 and 2 on x and z.
				Vector3 coinForce = new Vector3(((int)(Random.value*2)*2-1)*(Random.value+1),10,((int)(Random.value*2)*2-1)*(Random.value+1));
				coin = Instantiate(npcCoin,coinPos,bulletQ);
				coin.GetComponent<Rigidbody>().AddForce(coin.transform.TransformDirection(coinForce),ForceMode.Impulse);
				coin.transform.parent = this.transform.parent;
			}
			
			transform.localScale = new Vector3(0f,0f,0f);
			// In mission 6, the boss's death completes the level.
			if(missId == 6 && npcLev == NpcLev.boss)
			{
				GameObject cameraOb = GameObject.FindGameObjectWithTag("MainCamera");
				cameraOb.GetComponent<GameDate>().GameOk();
			}
			if(missId == 0 && targerIf == true)
			{
				targerNum = PlayerPrefs.GetInt(targerNumKey,0);
				targerNum ++;
				PlayerPrefs.SetInt(targerNumKey,targerNum);
				Debug.Log("一个目标死亡,现有目标 "+targerNum);
				// Compares the reached total with the needed total that each counted enemy added
				// to in Start.
				if(targerNum >= PlayerPrefs.GetInt(targerNumNeedKey,0))
				{
					GameObject cameraOb = GameObject.FindGameObjectWithTag("MainCamera");
					cameraOb.GetComponent<GameDate>().GameOk();
				}
			}
			if(missId == 1 || missId == 3 || missId == 5)
			{
				targerNum = PlayerPrefs.GetInt(targerNumKey,0);
				targerNum ++;
				PlayerPrefs.SetInt(targerNumKey,targerNum);
				Debug.Log("一个目标死亡,现有目标 "+targerNum);
				if(targerNum >= PlayerPrefs.GetInt(targerNumNeedKey,0))
				{
					GameObject cameraOb = GameObject.FindGameObjectWithTag("MainCamera");
					cameraOb.GetComponent<GameDate>().GameOk();
				}
			}
			// The saved kill counter goes up on every death, whatever the mission.
			string killNumKey = "achiDate_0";
			int killNum = PlayerPrefs.GetInt(killNumKey,0);
			PlayerPrefs.SetInt(killNumKey,killNum+1);
		}
	}

	public bool GetHpHave(){
		// DecHP clamps health to 0 on death, so this is false from then on.
		if(hp>0){
			return true;
		}
		return false;
	}

	public bool GetRunning(){
		return running;
	}
}
