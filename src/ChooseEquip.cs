/*
 * Tracks the selected equipment. A choice is saved to equip_Id, its description board moves on
 * screen and the arrow points at it. Start may also open the gift pack panel.
 */
using UnityEngine;

public class ChooseEquip : MonoBehaviour {
	public GameObject objRiho;//创建礼包界面
	public Transform[] eBoard;//所有装备详细描述板Transform的数组
	public Transform eChoose;//箭头Transform
	public Transform[] eEquip;//所有装备Transform的数组
	private int chooseId;//选择的装备序号
    private string[] rihoGetKey = { "rihoGet_0", "rihoGet_1", "rihoGet_2", "rihoGet_3", "rihoGet_4", "rihoGet_5", "rihoGet_6" };//礼包是否已经可以领取

	private string equipKey="equip_Id";//玩家保存选择的 key

	public void ChooseE(int i){
		if(chooseId!=i){
			// The old board is parked off screen at a different x for each index. Because chooseId
			// starts at 0, board 0 is treated as the one shown at first.
			eBoard[chooseId].localPosition=new Vector3(1000*chooseId,1000,0);//选中的装备详细描述板移除屏幕
			chooseId=i;
			Debug.Log("选择装备 "+chooseId);
			PlayerPrefs.SetInt(equipKey,chooseId);//保存
			eBoard[chooseId].localPosition=new Vector3(0,0,0);//设置装备详细描述板参与显示
			eChoose.localPosition=new Vector3(-368,eEquip[chooseId].localPosition.y,0);//设置箭头在左
		}
	}

	void Start () {
		string typeKey="simType";
		if(PlayerPrefs.GetInt(typeKey,0)!=2&&PlayerPrefs.GetInt(rihoGetKey[0],0)==0){
			GameObject objGive=Instantiate(objRiho);
			objGive.transform.parent=transform;
			objGive.transform.localPosition=new Vector3(0,0,0);
			objGive.transform.localScale=new Vector3(1,1,1);
		}
		// chooseId is still 0 here, so the stored choice is reset to the first item each time this
		// object starts.
		PlayerPrefs.SetInt(equipKey,chooseId);
	}
	
	void Update () {
	}
}
