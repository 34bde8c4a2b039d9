/*
 * Handles pickups when a prop enters the player's trigger. The first three prop tags add 1, 2 and
 * 1 uses to the three fire buttons found by tag in Start, and coins add 1 + mapId to the saved
 * coin total. Each pickup spawns a 2x effect at height 2 for 2 s and spends the prop's single hp,
 * so getHpHave blocks a second pickup during the prop's 1.5 s removal delay. The prop is then
 * passed to GetBox for mission counting.
 */
using UnityEngine;

//范围体碰撞检测
public class PlayerTouchCollider : MonoBehaviour {
//获取物体
	string[] ColliderPropTag = new string[4]{ "Prop_1", "Prop_2", "Prop_3", "Prop_coin" };

	public GameObject boxPart;
	public GameObject boxPartCoin;

	GameObject[] fireButton=new GameObject[3];


	private int getBoxNum;


	private int mapId;
	private int missId;
	
	private string getBoxNumNeedKey="getBox_Num_Need";
	private string getBoxNumKey="getBox_Num_";
	private string mapIdKey="map_Id";
	private string missIdKey="miss_Id";

	string gameCoinKey="gameCoin";

	void Awake () {


		mapId=PlayerPrefs.GetInt(mapIdKey,0);
		missId=PlayerPrefs.GetInt(missIdKey,0);
	}
	
	// Use this for initialization
	void Start () {
		
		// Buttons are looked up only once, so the tagged buttons must already exist and be active
		// when this Start runs.
		fireButton[0]=GameObject.FindGameObjectWithTag("fireButton_1");
		fireButton[1]=GameObject.FindGameObjectWithTag("fireButton_2");
		fireButton[2]=GameObject.FindGameObjectWithTag("fireButton_3");
		
	}
	
	// Update is called once per frame
	void Update () {
		
	}



	void OnTriggerEnter(Collider other) {
		if (other.CompareTag (ColliderPropTag [0])) {
			
				if(other.GetComponent<PropControl>().getHpHave()){
					Debug.Log ("吃道具-医疗箱");
					fireButton [0].GetComponent<FireButton> ().AddFireNum (1);

					//吃道具效果
					GameObject go2 = Instantiate (boxPart, new Vector3 (other.transform.position.x,2f,other.transform.position.z), other.transform.rotation);
					go2.transform.localScale = new Vector3 (2, 2, 2);
					Destroy (go2, 2f);

					other.GetComponent<PropControl>().DecHp();
					
					GetBox(other);
				}
		}  

		if (other.CompareTag (ColliderPropTag [1])) {
			
			if(other.GetComponent<PropControl>().getHpHave()){
				Debug.Log ("吃道具-手雷箱");
				fireButton [1].GetComponent<FireButton> ().AddFireNum (2);

				//吃道具效果
				GameObject go2 = Instantiate (boxPart, new Vector3 (other.transform.position.x,2f,other.transform.position.z), other.transform.rotation);
				go2.transform.localScale = new Vector3 (2, 2, 2);
				Destroy (go2, 2f);

				other.GetComponent<PropControl>().DecHp();
				
				GetBox(other);
			}
		}  
		
		if (other.CompareTag (ColliderPropTag [2])) {

			if(other.GetComponent<PropControl>().getHpHave()){
				Debug.Log ("吃道具-火箭箱");
				fireButton [2].GetComponent<FireButton> ().AddFireNum (1);

				//吃道具效果
				GameObject go2 = Instantiate (boxPart, new Vector3 (other.transform.position.x,2f,other.transform.position.z), other.transform.rotation);
				go2.transform.localScale = new Vector3 (2, 2, 2);
				Destroy (go2, 2f);

				other.GetComponent<PropControl>().DecHp();
				
				GetBox(other);
			}
		} 

		if (other.CompareTag (ColliderPropTag [3])) {

			if(other.GetComponent<PropControl>().getHpHave()){
				Debug.Log ("吃金币");

				// Coin value rises with the map: mapId 0 adds 1 and mapId 2 adds 3.
				PlayerPrefs.SetInt(gameCoinKey,PlayerPrefs.GetInt(gameCoinKey,0)+1+mapId);
				
				
				//吃道具效果
				GameObject go2 = Instantiate (boxPartCoin, new Vector3 (other.transform.position.x,2f,other.transform.position.z), other.transform.rotation);
				go2.transform.localScale = new Vector3 (2, 2, 2);
				Destroy (go2, 2f);
				
				other.GetComponent<PropControl>().DecHp();

				GetBox(other);
			}

		} 


	}



	void GetBox(Collider other){
		
		//收集目标物品
		//抓取物品
		if (missId == 2  && other.GetComponent<PropControl>().targerIf) {
			
			//收集数字
			getBoxNum= PlayerPrefs.GetInt(getBoxNumKey,0);
			getBoxNum++;
			PlayerPrefs.SetInt(getBoxNumKey,getBoxNum);
			
			Debug.Log ("收集一个目标，收集数量 "+getBoxNum);
			
			// With 3 required, the third target pickup reaches 3 >= 3 and reports the win to
			// GameDate on the main camera.
			if(getBoxNum>=PlayerPrefs.GetInt(getBoxNumNeedKey,0)){
				GameObject go = GameObject.FindGameObjectWithTag ("MainCamera");
				go.GetComponent<GameDate> ().GameOk ();
			}
		}
	}


}
