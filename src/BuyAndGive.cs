/*
 * Starts a purchase by calling the Android activity's buy method with the pending id read from
 * PlayerPrefs; the public giveBuy then grants the reward for that id. Ids 0-7 and 10 add items,
 * gold and diamonds from the giveNum table and pop one view per nonzero reward. Ids 11-14 and
 * 15-18 fully level the selected equipment or hero, and other ids show a single reward view and
 * unlock the selected hero. giveBuy ends by destroying destroyObj, and giveBuyNo destroys it
 * without granting anything.
 */
using UnityEngine;

public class BuyAndGive : MonoBehaviour {

	private int timeUpdate;
	private int buyId;
	public GameObject destroyObj;
	private int chooseId;
	private GameObject equipBoard;
	private int heroId;
	public GameObject objGiveViewToast;
	public GameObject objGiveView;
	string buyIdKey = "buyIdKey";
	string[] equipNumKey = new string[]{"equipNum_0","equipNum_1","equipNum_2","equipNum_3"};
	string goldKey0 = "gold_0";
	string goldKey1 = "gold_1";
	string diamandKey0 = "diamand_0";
	string diamandKey1 = "diamand_1";
	/// <summary>
	/// The row is the purchase id and the columns are equipNum_1 to equipNum_3, gold and diamonds;
	/// rows 0-7 hold the same package amounts as buyNum in BuyAnyByRmb.
	/// </summary>
	int[][] giveNum = new int[][]{
		new int[]{0, 0, 0, 2000, 0},
		new int[]{0, 0, 0, 5000, 0},
		new int[]{0, 0, 0, 15000, 0},
		new int[]{0, 0, 0, 31500, 0},
		new int[]{0, 0, 0, 0, 20},
		new int[]{0, 0, 0, 0, 50},
		new int[]{0, 0, 0, 0, 150},
		new int[]{0, 0, 0, 0, 315},
		new int[]{0, 0, 0, 0, 0},
		new int[]{0, 0, 0, 0, 0},
		new int[]{3, 5, 3, 3000, 0},
	};
	string[] rihoGetKey = new string[]{"rihoGet_0","rihoGet_1","rihoGet_2","rihoGet_3","rihoGet_4","rihoGet_5","rihoGet_6"};
	string equipKey = "equip_Id";
	string heroIdKey = "hero_Id";

	void Start () {
		this.name = "WaitGive";
		buyId = PlayerPrefs.GetInt(buyIdKey, 0);
		Debug.Log("计费点id是 " + buyId);
		// Call invokes the Java method named buy on the current activity, with buyId as its single
		// argument.
		using(AndroidJavaClass jcs = new AndroidJavaClass("com.unity3d.player.UnityPlayer")){
			using(AndroidJavaObject currentActivity = jcs.GetStatic<AndroidJavaObject>("currentActivity")){
				currentActivity.Call("buy",new object[]{buyId});
			}
		}
	}

	void Update () {
		if(timeUpdate == 120){
			giveBuy();
		}
	}

	public void giveBuyNo(){
		Destroy(destroyObj);
	}

	public void giveBuy(){
		if(buyId <= 7 || buyId == 10){
			int a = PlayerPrefs.GetInt(equipNumKey[1], 0);
			a += giveNum[buyId][0];
			PlayerPrefs.SetInt(equipNumKey[1], a);
			int b = PlayerPrefs.GetInt(equipNumKey[2], 0);
			b += giveNum[buyId][1];
			PlayerPrefs.SetInt(equipNumKey[2], b);
			int c = PlayerPrefs.GetInt(equipNumKey[3], 0);
			c += giveNum[buyId][2];
			PlayerPrefs.SetInt(equipNumKey[3], c);
			// Gold is split over two keys: gold_0 gets the reward minus 288 and gold_1 gets 288,
			// so their sum rises by exactly the reward, for example 31500 for id 3.
			PlayerPrefs.SetInt(goldKey0, PlayerPrefs.GetInt(goldKey0, 0) + giveNum[buyId][3] - 288);
			PlayerPrefs.SetInt(goldKey1, PlayerPrefs.GetInt(goldKey1, 0) + 288);
			// Diamonds use the same split with 48, so id 7 raises the total by 315.
			PlayerPrefs.SetInt(diamandKey0, PlayerPrefs.GetInt(diamandKey0, 0) + giveNum[buyId][4] - 48);
			PlayerPrefs.SetInt(diamandKey1, PlayerPrefs.GetInt(diamandKey1, 0) + 48);
			// Id 10 also marks the first riho reward as taken and removes its panel and object.
			if(buyId == 10){
				PlayerPrefs.SetInt(rihoGetKey[0],1);
				Destroy(GameObject.Find("RihoPanel_0(Clone)"));
				Destroy(GameObject.Find("riho"));
			}
			// Maps reward columns to view types: 0 to 2, 1 to 3, 2 to 4, gold to 0 and diamonds to
			// 5; zero columns make no view.
			for (int i = 0; i < 5; i ++){
				if(giveNum[buyId][i] > 0){
					switch (i){
						case 0:
							CreateGiveView(2,giveNum[buyId][i]);
							break;
						case 1:
							CreateGiveView(3,giveNum[buyId][i]);
							break;
						case 2:
							CreateGiveView(4,giveNum[buyId][i]);
							break;
						case 3:
							CreateGiveView(0,giveNum[buyId][i]);
							break;
						case 4:
							CreateGiveView(5,giveNum[buyId][i]);
							break;
					}
				}
			}
		}else if(buyId >= 11 && buyId <= 14){
			chooseId = PlayerPrefs.GetInt(equipKey,0);
			// The board is looked up by name from the equipment id saved under equip_Id.
			equipBoard = GameObject.Find("e_" + chooseId);
			Debug.Log("chooseId " + chooseId);
			equipBoard.GetComponent<EquipDate>().LevelUpFull();
		}else if(buyId >= 15 && buyId <= 18){
			heroId = PlayerPrefs.GetInt(heroIdKey, 0);
			equipBoard = GameObject.Find("equipBoard_" + heroId);
			equipBoard.GetComponent<HeroDate>().LevelUpFull();
		}else{
			// Ids 8, 9 and 19 each show one view; any other id here shows none but still unlocks
			// the hero.
			switch (buyId){
				case 8:
					CreateGiveView(9,1);
					break;
				case 9:
					CreateGiveView(7,1);
					break;
				case 19:
					CreateGiveView(8,1);
					break;
			}
			heroId = PlayerPrefs.GetInt(heroIdKey, 0);
			equipBoard = GameObject.Find("equipBoard_" + heroId);
			equipBoard.GetComponent<HeroDate>().OpenHero();
			Destroy(GameObject.Find("UnlockPanel(Clone)"));
		}
		Debug.Log("计费点 " + buyId +" 计费完成");
		// A saved -1 under rihoGet_6 is reset to 0 after any completed purchase.
		if (PlayerPrefs.GetInt("rihoGet_6",0) == -1) {
			PlayerPrefs.SetInt("rihoGet_6",0);
		}
		Destroy(destroyObj);
	}

	void CreateGiveView(int i, int n){
		GameObject go;
		// Id 10 gets the full give view, and every other id gets a toast.
		if(buyId == 10){
			go = (GameObject)Instantiate (objGiveView);
		}else{
			go = (GameObject)Instantiate (objGiveViewToast);
		}
		go.transform.parent = GameObject.Find ("Canvas").transform;
		go.transform.localPosition = new Vector3 (0, 0, 0);
		go.transform.localScale = new Vector3 (1, 1, 1);
		go.GetComponent<GiveView> ().SetType(i);
		go.GetComponent<GiveView> ().SetNum(n);
		if(i == 1 && n == 1000000)
			go.GetComponent<GiveView>().bulletsMost = true;
	}
}
