/*
 * Handles a click on a gift pack chosen by buyRihoId. Packs 0 to 4 cost 150 diamonds, add rihoDate
 * amounts to stored counters, may unlock a hero and unlock a later pack. Pack 5 trades 25 diamonds
 * for 60 food, and pack 6 is free when its flag allows. Each grant shows a GiveView panel, and a
 * successful purchase destroys objParent.
 */
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.EventSystems;

public class BuyRiho : MonoBehaviour,IPointerClickHandler {
	public GameObject objCreateBuyDia;//创建购买物品面板
	public GameObject objParent;//母体
	public GameObject objGiveView;//创建赠送物品预制体
	public int buyRihoId;//礼包ID
	private string diamandKey0="diamand_0";//钻石 key
	private string diamandKey1="diamand_1";//钻石 key
	private string foodKey="food";
	private	string[] equipNumKey = {"equipNum_0","equipNum_1","equipNum_2","equipNum_3"};//物品 key
    private	string[] heroOpenKey = {"heroOpen_0","heroOpen_1","heroOpen_2","heroOpen_3"};//英雄解锁 key
    private string[] rihoGetKey={"rihoGet_0","rihoGet_1","rihoGet_2","rihoGet_3","rihoGet_4","rihoGet_5","rihoGet_6"};//礼包是否已经可以领取
	//礼包内容
	private int[][] rihoDate ={new int[]{5000,5,0,10,9},new int[]{5000,5,0,10,7},new int[]{5000,5,0,10,8},new int[]{5000,10,100,100,0},new int[]{1000000,0,0,0,0},new int[5],new int[]{500,15,20,20,0}};
	//子弹到下面是1  背包格子是 2  金币是3  钻石4  7菲n  8马达加斯加  9德国
	private int[] type={1,2,3,4,0,0};
	//礼包类型  1 子弹  2 格子    3金币    4钻石   5  7菲n   6马达加斯加   7德国

	// Use this for initialization
	void Start () {
		
	}
	
	// Update is called once per frame
	void FixedUpdate () {
		
	}
	
	//触发点击事件
	public void OnPointerClick(PointerEventData eventData){
		//钻石
		if(buyRihoId<=4){
			if(PlayerPrefs.GetInt(diamandKey0,0)+PlayerPrefs.GetInt(diamandKey1,0)>=150){
				PlayerPrefs.SetInt(diamandKey0,PlayerPrefs.GetInt(diamandKey0,0)-76);
				PlayerPrefs.SetInt(diamandKey1,PlayerPrefs.GetInt(diamandKey1,0)-74);
				// For pack 0 the row {5000,5,0,10,9} adds 5000 to equipNum_0 and 5 to equipNum_1,
				// skips slot 2 because it is 0, and adds 10 to equipNum_3. It then shows code 9
				// and sets heroOpen_0.
				for(int i=0;i<5;i++){
					if(i==4){
						if(rihoDate[buyRihoId][i]>=7){
							CreateGiveView(rihoDate[buyRihoId][i],0);
							if(rihoDate[buyRihoId][i]==7){
								PlayerPrefs.SetInt(heroOpenKey[1],1);
							}else if(rihoDate[buyRihoId][i]==8){
								PlayerPrefs.SetInt(heroOpenKey[3],1);
							}else if(rihoDate[buyRihoId][i]==9){
								PlayerPrefs.SetInt(heroOpenKey[0],1);
							}
						}
					}else if(rihoDate[buyRihoId][i]>0){
						//创建赠送界面
						CreateGiveView(type[i],rihoDate[buyRihoId][i]);
						PlayerPrefs.SetInt(equipNumKey[i],PlayerPrefs.GetInt(equipNumKey[i],0)+rihoDate[buyRihoId][i]);
					}
				}
				// Marks the following pack as available. Pack 3 is excluded, and pack 4 sets
				// rihoGet_5.
				if(buyRihoId!=3){
					PlayerPrefs.SetInt(rihoGetKey[buyRihoId+1],1);
				}
				Destroy(objParent);
			}else{
				GameObject obj=Instantiate(objCreateBuyDia);
				obj.transform.parent=objParent.transform;
				obj.transform.localPosition=new Vector3(100,0,0);
				obj.transform.localScale=new Vector3(1,1,1);
				Transform board = obj.transform.Find ("Board");
				board.localScale = new Vector3 (1, 1, 1);
			}
		}
		//体力 表格
		else if(buyRihoId==5){
			if(PlayerPrefs.GetInt(diamandKey0,0)+PlayerPrefs.GetInt(diamandKey1,0)>=25){
				PlayerPrefs.SetInt(diamandKey0,PlayerPrefs.GetInt(diamandKey0,0)-12);
				PlayerPrefs.SetInt(diamandKey1,PlayerPrefs.GetInt(diamandKey1,0)-13);
				PlayerPrefs.SetInt(foodKey,PlayerPrefs.GetInt(foodKey,0)+60);
				//创建赠送界面
				CreateGiveView(6,60);
				Destroy(objParent);
			}else{
				GameObject obj=Instantiate(objCreateBuyDia);
				obj.transform.parent=objParent.transform;
				obj.transform.localPosition=new Vector3(0,0,0);//只能显示正中心
				obj.transform.localScale=new Vector3(1,1,1);
				Transform board = obj.transform.Find ("Board");
				board.localScale = new Vector3 (1, 1, 1);
			}
		}
		//7菲n
		else if(buyRihoId==6){
            // rihoGet_6 acts as a state. A value of -1 shows a type 10 GiveView under Canvas
            // instead of granting, 0 grants once and then stores 1, and any other value does
            // nothing.
            if (PlayerPrefs.GetInt(rihoGetKey[buyRihoId], 0) == -1)
            {
                GameObject obj = Instantiate(objCreateBuyDia);
                obj.transform.parent = GameObject.Find("Canvas").transform;
                obj.transform.localPosition = new Vector3(0, 0, 0);//只能显示正中心
                obj.transform.localScale = new Vector3(1, 1, 1);
                obj.GetComponent<GiveView>().SetType(10);
            }
            else if (PlayerPrefs.GetInt(rihoGetKey[buyRihoId], 0) == 0)
            {
                // Only the four amount slots are read here, so pack 6 adds 500, 15, 20 and 20 to
                // equipNum_0 to equipNum_3 and unlocks no hero.
                for (int i = 0; i < 4; i++)
                {
                    if (rihoDate[buyRihoId][i] > 0)
                    {
                        //创建赠送界面
                        CreateGiveView(type[i], rihoDate[buyRihoId][i]);
                        PlayerPrefs.SetInt(equipNumKey[i], PlayerPrefs.GetInt(equipNumKey[i], 0) + rihoDate[buyRihoId][i]);
                    }
                }
                PlayerPrefs.SetInt(rihoGetKey[buyRihoId], 1);
                Destroy(objParent);
            }
		}
	}
	//创建赠送界面
	private void CreateGiveView(int i ,int n){
		GameObject objGive=Instantiate(objGiveView);
		// Parenting to objParent's parent keeps the reward panel alive when the caller destroys
		// objParent right after.
		objGive.transform.parent=objParent.transform.parent;
		objGive.transform.localPosition=new Vector3(0,0,0);//创建在界面正中心
		objGive.transform.localScale=new Vector3(1,1,1);
		objGive.GetComponent<GiveView>().SetType(i);
		// bulletsMost is raised only for the 1000000-bullet grant of pack 4.
		if(i==1&&n==1000000){
			objGive.GetComponent<GiveView>().bulletsMost=true;
		}
		objGive.GetComponent<GiveView>().SetNum(n);
	}
}
