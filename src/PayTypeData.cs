/*
 * Saves the chosen payment type, moves the highlight frame to that button, replays a grow-in of
 * the shop panel and passes the choice to the Android activity's setPayType. Start reapplies the
 * saved choice.
 */
using UnityEngine;

public class PayTypeData : MonoBehaviour {

	private int chooseId;
	public GameObject buttonKuang;
	private GameObject shopPanel;
	private int timeUpdate;
	
	private string payTypeKey = "payType";
	
	void Start () {
		shopPanel = GameObject.Find("ShopPanel(Clone)");
		chooseId = PlayerPrefs.GetInt(payTypeKey,0);
		ChooseType(chooseId);
		Debug.Log("chooseId "+chooseId);
	}
	
	void FixedUpdate () {
		if(timeUpdate>0)
		{
			timeUpdate--;
			// The scale rises by 0.1 per fixed step, from 0 back to 1 over 10 steps.
			shopPanel.transform.localScale = new Vector3(1-timeUpdate*0.1f,1-timeUpdate*0.1f,1);
		}
	}
	public void ChooseType(int i)
	{
		chooseId = i;
		// Buttons are 170 apart: i 0 gives x -85 and i 1 gives x 85.
		buttonKuang.transform.localPosition = new Vector3(-85+i*170,-15,0);
		PlayerPrefs.SetInt(payTypeKey,chooseId);
		Debug.Log("chooseId "+chooseId);
		timeUpdate = 10;
		shopPanel.transform.localScale = new Vector3(0,0,1);
		//通知安卓sdk支付方式
		using(AndroidJavaClass jc = new AndroidJavaClass("com.unity3d.player.UnityPlayer"))
		{
			using(AndroidJavaObject jo =jc.GetStatic<AndroidJavaObject>("currentActivity"))
			{
				jo.Call("setPayType",chooseId);   
			}
		}
	}
}
