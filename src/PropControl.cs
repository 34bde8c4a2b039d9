/*
 * Holds per-prop state. In Awake a prop becomes a mission target when mission 2 is active and its
 * tag matches mapId % 3 (0 for Prop_1, 1 for Prop_2, 2 for Prop_3), and its Start then adds one to
 * the saved required target count. A prop has one hp, so a single pickup hides it and destroys it
 * 1.5 s later. Coins become attractable after 50 fixed steps.
 */
using UnityEngine;

public class PropControl : MonoBehaviour {

	private int getBoxNumNeed;

	private int mapId;
	private int missId;

	public bool targerIf;

	int timeUpdate;

	private int hp=1;

	private string mapIdKey="map_Id";
	private string missIdKey="miss_Id";
	private string getBoxNumNeedKey="getBox_Num_Need";

	
	public bool autoEat;

	void Awake () {
		mapId=PlayerPrefs.GetInt(mapIdKey,0);
		missId=PlayerPrefs.GetInt(missIdKey,0);
		Debug.Log("mapId "+mapId);
		if (mapId % 3 == 0 && missId == 2 ) {
			
			//任务目标判断
			if (this.CompareTag ("Prop_1")) {
				targerIf=true;
			}
			
		}else if (mapId % 3 == 1 && missId == 2 ) {
			
			//任务目标判断
			if (this.CompareTag ("Prop_2")) {
				targerIf=true;
			}
			
		}else if (mapId % 3 == 2 && missId == 2 ) {
			
			//任务目标判断
			if (this.CompareTag ("Prop_3")) {
				targerIf=true;
			}
		} 


	}

	
	void Start () {

		if (targerIf) {
			getBoxNumNeed=PlayerPrefs.GetInt(getBoxNumNeedKey,0);
			getBoxNumNeed++;
			PlayerPrefs.SetInt(getBoxNumNeedKey,getBoxNumNeed);

			Debug.Log("确认一个物品目标,需要物品目标数量 "+getBoxNumNeed);
		}

	}
	
	public void DecHp(){
		hp--;
		if (hp <= 0) {

			transform.localScale=new Vector3(0f,0f,0f);
			Destroy (gameObject, 1.5f);
		}
	}
	
	public bool getHpHave(){
		if (hp > 0) {
			return true;
		} else {

			return false;
		}
	}

	void FixedUpdate () {

		if (this.CompareTag ("Prop_coin")) {
			timeUpdate++;
			if(timeUpdate>=50){
				autoEat=true;

				//修改参数
				this.GetComponent<Rigidbody>().mass=0.1f;
			}
		}
	}

	//移动
	public void MoveTo(Vector3 v){
		// Each call covers 1/7 of the remaining distance: a coin 7 units away moves 1 unit,
		// leaving 6.
		transform.Translate ((v- transform.position)/7f,Space.World);


	}

}
