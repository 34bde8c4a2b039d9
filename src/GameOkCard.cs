/*
 * Runs a five-box prize pick after a win. Start uses one of ten fixed orders to decide which card
 * sits in which box. TouchOne opens the chosen box and awards its card, then FixedUpdate reveals
 * the chosen box, all boxes and finally their contents over 150 ticks. TouchAll then lets the
 * player pay 20 diamonds for the four remaining cards. step moves through 0, 1, 2 and 3 and limits
 * each touch to its own stage.
 */
using UnityEngine;
using UnityEngine.UI;

public class GameOkCard : MonoBehaviour {
	public GameObject buttonPane;
	public GameObject tipsText;
	public GameObject[] cards;				//五张牌
	public GameObject[] boxIn;				//盒子打开后的内部
	public GameObject[] boxGet;				//盒子是否被获取
	public GameObject[] box;				//盒子
	public Sprite imBox2;					//盒子2

	/// <summary>
	/// cardId[i] is the card held by box i.
	/// </summary>
	private int[] cardId = {0, 1, 2, 3, 4};		//牌放置的位置
	private int step;
	private int timeUpdate;
	private int getId;
	//获取
	private string[] equipNumKey = {"equipNum_0", "equipNum_1", "equipNum_2", "equipNum_3"};		//装备数

	/// <summary>
	/// Ten orders: the five rotations of 0..4 and the five rotations of its reverse, so each row is
	/// a permutation and no card repeats.
	/// </summary>
	private int[][] cardR = {new int[]{0, 1, 2, 3 , 4}, new int[]{1, 2, 3, 4 , 0}, new int[]{2, 3, 4, 0 , 1}, new int[]{3, 4, 0, 1 , 2}, new int[]{4, 0, 1, 2 , 3}, new int[]{4, 3, 2, 1 , 0}, new int[]{3, 2, 1, 0 , 4}, new int[]{2, 1, 0, 4 , 3}, new int[]{1, 0, 4, 3 , 2}, new int[]{0, 4, 3, 2 , 1}};
	private int[][] boxXY = {new int[]{-180, 45}, new int[]{0, 45}, new int[]{180, 45}, new int[]{90, -65}, new int[]{-90, -65}};
	/// <summary>
	/// giveNum[c] is card c's amount: 300 gold for card 0, then 500, 3, 8 and 5 added to equipNum_0
	/// through equipNum_3.
	/// </summary>
	private int[] giveNum = {300, 500, 3, 8, 5};
	//金币 钻石
	private string goldKey0 = "gold_0";					//存储金币(已花掉的)
	private string goldKey1 = "gold_1";					//存储金币(未花掉)
	private string diamandKey0 = "diamand_0";			//存储钻石(已花掉的)
	private string diamandKey1 = "diamand_1";			//存储钻石(未花掉的)

	public GameObject objCreateBuyDia;
	public GameObject objParent;
	//点击1
	public void TouchOne(int i){
		if (step == 0) {
			Debug.Log ("TouchOne " + i);
			getId = i;
			box[i].GetComponent<Image>().sprite = imBox2;
			step = 1;
			// The award uses the card in the box, not the box index.
			Give(cardId[i]);
			tipsText.transform.localScale = new Vector3(0f, 0f, 1f);
		}
	}
	//点击所有
	public void TouchAll(){
		if (step == 2) {
			int _diamandNum = PlayerPrefs.GetInt(diamandKey0, 0) + PlayerPrefs.GetInt(diamandKey1, 0);		//钻石数量
			if(_diamandNum >= 20){
				// 20 diamonds across both keys buys the rest, taken as 11 from diamand_0 and 9
				// from diamand_1.
				PlayerPrefs.SetInt(diamandKey0, PlayerPrefs.GetInt(diamandKey0, 0) - 11);
				PlayerPrefs.SetInt(diamandKey1, PlayerPrefs.GetInt(diamandKey1, 0) - 9);

				//全部现实
				for(int i = 0; i < 5; i ++){
					boxGet[i].transform.localScale = new Vector3(1f, 1f, 1f);
					// The card TouchOne already awarded is skipped.
					if(getId != i){
						Give(cardId[i]);
					}
				}
				
				buttonPane.transform.localPosition = new Vector3(0f, -1000f, 0f);			//按钮转走
				step = 3;
			}else{
				GameObject _display = GameObject.Instantiate(objCreateBuyDia);
				_display.transform.parent = objParent.transform;
				_display.transform.localPosition = new Vector3(24f, -40f, 0f);
				_display.transform.localScale = new Vector3(1f, 1f, 1f);
				
				Transform _UI = _display.transform.Find("Board");
				_UI.localScale = new Vector3(1f, 1f, 1f);
			}
			
		}
	}
	void Start () {
		// The factor 9.999 keeps the index at 9 or below even when Random.value is 1. For example,
		// _id 5 puts card 4 in box 0 at (-180, 45).
		int _id = (int)(Mathf.Floor(Random.value * 9.999f));
		Debug.Log ("随机 " + _id);
		for (int i = 0; i < 5; i ++) {
			cardId[i] = cardR[_id][i];
		}
		for (int i = 0; i < 5; i ++) {
			cards[cardId[i]].transform.localPosition = new Vector3(boxXY[i][0], boxXY[i][1], 0f);
			boxIn[i].transform.localScale = new Vector3(0f, 0f, 1f);
			boxGet[i].transform.localScale = new Vector3(0f, 0f, 1f);
		}
	}
	void FixedUpdate () {
		if (step == 1) {
			timeUpdate ++;
			if(timeUpdate == 50){
				boxIn[getId].transform.localScale = new Vector3(1f, 1f, 1f);
				boxGet[getId].transform.localScale = new Vector3(1f, 1f, 1f);
			}else if(timeUpdate == 100){
				for(int i = 0; i < 5; i ++){
					box[i].GetComponent<Image>().sprite = imBox2;
				}
			}else if(timeUpdate == 150){
				timeUpdate = 0;
				for(int i = 0; i < 5; i ++){
					boxIn[i].transform.localScale = new Vector3(1f, 1f, 1f);
				}
				buttonPane.transform.localPosition = new Vector3(0f, -30f, 0f);
				step = 2;
			}
		}
	}
	
	private void Give(int i){
		Debug.Log ("得到 " + i);
		//给与奖励
		switch (i) {
		case 0:
			//获得金币
			PlayerPrefs.SetInt(goldKey0, PlayerPrefs.GetInt(goldKey0, 0) + giveNum[0] - 133);
			PlayerPrefs.SetInt(goldKey1, PlayerPrefs.GetInt(goldKey1, 0) + 133);
			break;
		case 1:
		case 2:
		case 3:
		case 4:
			// Cards 1 to 4 add to slot i-1, so card 2 adds 3 to equipNum_1.
			PlayerPrefs.SetInt(equipNumKey[i-1], PlayerPrefs.GetInt(equipNumKey[i-1], 0) + giveNum[i]);
			break;
		}
	}
}
