/*
 * Spends gold on stored equipment counts and shows a reward panel under the object named Canvas
 * that states what was granted.
 */
using UnityEngine;

public class BuyEquips : MonoBehaviour {
	public GameObject objGiveView;//创建赠送物品预制体
	private string goldKey0="gold_0";//金币 key
	private string goldKey1="gold_1";//金币 key
	private	string[] equipNumKey = {"equipNum_0","equipNum_1","equipNum_2","equipNum_3","equipNum_4"};//物品 key
	private int[] buyNums={1000,5,10,10};

	//触发点击事件
	public void Buy(int i){
		int gold=PlayerPrefs.GetInt(goldKey0,0)+PlayerPrefs.GetInt(goldKey1,0);
		if(gold>=500){
			// The two keys are rewritten so that their sum drops by exactly 500. For example, a
			// total of 1200 gives 1200-3888 = -2688 in one key and 3388 in the other, which sums
			// to 700.
			PlayerPrefs.SetInt(goldKey0,gold-3888);
			PlayerPrefs.SetInt(goldKey1,3388);
			if(i<4){
				PlayerPrefs.SetInt(equipNumKey[i],PlayerPrefs.GetInt(equipNumKey[i],0)+buyNums[i]);
				CreateGiveView (i+1,buyNums[i]);
			}else if(i==4){
				// Random.value lies in 0..1, so id is 0 to 3. The grant is the base amount times
				// 1.2, truncated: 1000 becomes 1200, 5 becomes 6 and 10 becomes 12.
				int id = ( int)Mathf.Floor( Random.value*3.999f);
				int num=(int)(buyNums[id]*1.2f);
				PlayerPrefs.SetInt(equipNumKey[id],PlayerPrefs.GetInt(equipNumKey[id],0)+num);
				CreateGiveView (id+1,num);
			}
		}
	}
	//创建赠送物品预制体
	private void CreateGiveView(int i ,int n){
		GameObject objGive=Instantiate(objGiveView);
		objGive.transform.parent=GameObject.Find("Canvas").transform;
		objGive.transform.localPosition=new Vector3(0,0,0);//创建在界面正中心
		objGive.transform.localScale=new Vector3(1,1,1);
		objGive.GetComponent<GiveView>().SetType(i);
		if(i==1&&n==1000000){
			objGive.GetComponent<GiveView>().bulletsMost=true;
		}
		objGive.GetComponent<GiveView>().SetNum(n);
	}

	// Use this for initialization
	void Start () {
	
	}
	
	// Update is called once per frame
	void Update () {
	
	}
}
