/*
 * Offers a paid top-up when held gold (type 0) or diamonds (any other type) fall short of needRes.
 * SetText picks the cheapest of four packages that covers the shortfall, writes the prompt and
 * hands the package id to the buy button. SetView hides the panel once the held amount reaches
 * needRes and shows it again when it drops below. FixedUpdate reruns both every 25 ticks.
 */
using UnityEngine;

public class BuyAnyByRmb : MonoBehaviour {

	private int id;
	private int timeUpdate;
	public int buyType;
	public int needRes;
	private int buyRes;
	public GameObject buyButton;
	public GameObject needText;
	public int lineNum = 3;
	private bool view;
	string[] getTypeText = new string[]{
		"金币","钻石"
			
	};
	/// <summary>
	/// Price and amount per package: ids 0-3 are gold and ids 4-7 are diamonds.
	/// </summary>
	int[] useRmb = new int[]{4,8,15,19,4,8,15,19};
	int[] buyNum = new int[]{2000,5000,15000,31500,20,50,150,315};

	string goldKey0 = "gold_0";
	string goldKey1 = "gold_1";
	string diamandKey0 = "diamand_0";
	string diamandKey1 = "diamand_1";

	void Start () {
		timeUpdate = 0;
		view = true;
		needText.GetComponent<UnityEngine.UI.Text> ().fontSize = 22;
		SetText (buyType, needRes);
		SetView ();
	}

	public void SetText(int type, int n){
		buyType = type;
		needRes = n;
		if(buyType == 0){
			buyRes = n - (PlayerPrefs.GetInt(goldKey0, 0) + PlayerPrefs.GetInt(goldKey1, 0));
		}else{
			buyRes = n - (PlayerPrefs.GetInt(diamandKey0, 0) + PlayerPrefs.GetInt(diamandKey1, 0));
		}

		// Picks the smallest package in the type's block of four that covers the shortfall, or the
		// largest if none does: needing 3000 with 500 held leaves 2500, so id 1 (5000 for 8) is
		// chosen.
		for(int i = type*4; i < type*4+4; i++){
			if(buyNum[i] >= buyRes){
				id = i;
				break;
			}else if(i == type*4+3){
				id = i;
			}
		}
		// lineNum changes only the line breaks; any value other than 1-3 leaves the text as it is.
		switch (lineNum){
			case 1:
				needText.GetComponent<UnityEngine.UI.Text>().text = "当前" + getTypeText[type] + "不足，是否花" + useRmb[id] + "元购买" + buyNum[id] + getTypeText[type] + "？";
				break;
			case 2:
				needText.GetComponent<UnityEngine.UI.Text>().text = "当前" + getTypeText[type] + "不足，是否花\r\n" + useRmb[id] + "元购买" + buyNum[id] + getTypeText[type] + "？";
				break;
			case 3:
				needText.GetComponent<UnityEngine.UI.Text>().text = "当前" + getTypeText[type] + "不足，\r\n是否花" + useRmb[id] + "元\r\n购买" + buyNum[id] + getTypeText[type] + "？";
				break;
		}
		buyButton.GetComponent<CreateUIObj>().buyId = id;
	}

	public void SetView(){
		if (buyType == 0) {
			// view tracks the current scale, so the scale is written only when visibility changes.
			if(view){
				if(PlayerPrefs.GetInt(goldKey0, 0) + PlayerPrefs.GetInt(goldKey1, 0) >= needRes){
					view = false;
					this.transform.localScale = new Vector3(0, 0, 1);
				}
			}else{
				if(PlayerPrefs.GetInt(goldKey0, 0) + PlayerPrefs.GetInt(goldKey1, 0) < needRes){
					view = true;
					this.transform.localScale = new Vector3(1, 1, 1);
				}
			}
		}else{
			if(view){
				if(PlayerPrefs.GetInt(diamandKey0, 0) + PlayerPrefs.GetInt(diamandKey1, 0) >= needRes){
					view = false;
					this.transform.localScale = new Vector3(0, 0, 1);
				}
			}else{
				if(PlayerPrefs.GetInt(diamandKey0, 0) + PlayerPrefs.GetInt(diamandKey1, 0) < needRes){
					view = true;
					this.transform.localScale = new Vector3(1, 1, 1);
				}
			}
		}
	}

	void FixedUpdate () {
		timeUpdate ++;
		if(timeUpdate % 25 == 1){
			SetText (buyType, needRes);
			SetView ();
		}
	}
}
