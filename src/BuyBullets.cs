/*
 * Handles a click on a bullet offer. The offer is priced in gold or in diamonds depending on
 * buyBulletsNum. On a successful purchase it takes the cost from two stored balance keys, gives
 * the bullets through the FireButton cached in Start, and destroys the purchase panel. When the
 * balance is short it opens a warning panel instead.
 */
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.EventSystems;

public class BuyBullets : MonoBehaviour,IPointerClickHandler {
	private GameObject fireButton;//发射键
	public GameObject destroyObj;//购买界面对象
	public GameObject objCreateBuyGold;//金币不足
	public GameObject objCreateBuyDia;//钻石不足
	public GameObject objParent;//母对象
	public int buyBulletsNum;//玩家要购买子弹数量
	private string goldKey0="gold_0";//金币 key
	private string goldKey1="gold_1";//金币 key
	private	string diamandKey0="diamand_0";//钻石 key
	private	string diamandKey1="diamand_1";//钻石 key

	void  Start () {
		fireButton=GameObject.Find("fireButton0");
	}
		
	void FixedUpdate () {

    }

	//触发点击事件
	public void OnPointerClick(PointerEventData eventData){
		//金币和钻石都可以买
		if(buyBulletsNum<=10000){
			// Gold is stored under two keys and only their sum is checked. The 500 price is then
			// taken as 211 from one key and 289 from the other.
			if(PlayerPrefs.GetInt(goldKey0,0)+PlayerPrefs.GetInt(goldKey1,0)>=500){
				//金币足够
				PlayerPrefs.SetInt(goldKey0,PlayerPrefs.GetInt(goldKey0,0)-211);
				PlayerPrefs.SetInt(goldKey1,PlayerPrefs.GetInt(goldKey1,0)-289);
				fireButton.GetComponent< FireButton > ().GiveBullets (buyBulletsNum);//给予玩家子弹
				Destroy(destroyObj);
			}else{
				//金币不足
				GameObject obj=Instantiate(objCreateBuyGold);
				obj.transform.parent=objParent.transform;
				obj.transform.localPosition=new Vector3(0,0,0);//只能显示正中心
				obj.transform.localScale=new Vector3(1,1,1);
				Transform board = obj.transform.Find ("Board");
				board.localScale = new Vector3 (1, 1, 1);
			}
			return;
		}
		//只能钻石购买
		if(buyBulletsNum>=100000){
			if(PlayerPrefs.GetInt(diamandKey0,0)+PlayerPrefs.GetInt(diamandKey1,0)>=150){
				//钻石足够
				PlayerPrefs.SetInt(diamandKey0,PlayerPrefs.GetInt(diamandKey0,0)-78);
				// The 150 diamonds are split the same way, as 78 from one key and 72 from the
				// other.
				PlayerPrefs.SetInt(diamandKey1,PlayerPrefs.GetInt(diamandKey1,0)-72);
				fireButton.GetComponent< FireButton > ().GiveBullets (buyBulletsNum);//给予玩家子弹
				Destroy(destroyObj);
			}else{
				//钻石不足
				GameObject obj=Instantiate(objCreateBuyDia);
				obj.transform.parent=objParent.transform;
				obj.transform.localPosition=new Vector3(0,0,0);//只能显示正中心
				obj.transform.localScale=new Vector3(1,1,1);
				Transform board = obj.transform.Find ("Board");
				board.localScale = new Vector3 (1, 1, 1);
			}
			return;
		}
	}

}
