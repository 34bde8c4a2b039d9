/*
 * Switches the current weapon and slides the weapon choice panel. SetGun, movePanel and GoIn only
 * set a speed, and FixedUpdate moves the panel by that speed each step between y 0 and y -360.
 */
using UnityEngine;
using UnityEngine.UI;

public class ChangeGun : MonoBehaviour {
	public GameObject[] gunImage;//0五种枪  1五种枪激活   2五种枪换枪
	public Sprite[] gunSprite;//武器的 spirte
	public GameObject choosePanel;//摇摆的底部武器板
	public GameObject gunNow;//当前选择的武器
	public GameObject fireButton0;
	private int gunId;//武器ID
	private int moveSp;//摇摆的底部武器板 移动速率

	// Use this for initialization
	void Start () {

	}
	//选择武器
	public void SetGun(int i){
		GoOut ();
		// Picking the gun that is already selected only closes the panel. Otherwise the sprite and
		// FireButton.gunId are updated together.
		if(gunId!=i){
			gunId=i;
			gunNow.GetComponent<Image> ().sprite=gunSprite[gunId];
			fireButton0.GetComponent<FireButton>().gunId=gunId;
		}
	}
	//主动收起下拉菜单
	public void movePanel(){
		if(choosePanel.transform.localPosition.y>-360){
			moveSp=-36;
		}else{
			moveSp=36;
		}
	}
	//收起下拉菜单
	private void GoOut(){
		if(choosePanel.transform.localPosition.y>-360){
			moveSp=-36;
		}
	}
	//放下下拉菜单
	private void GoIn(){
		if(choosePanel.transform.localPosition.y<0){
			moveSp=36;
		}
	}
	//显示动画方法
	void FixedUpdate () {
		// At 36 units per step the trip between the two ends takes ten steps. The speed is cleared
		// once either end is reached or passed.
		if(moveSp>0){
			choosePanel.transform.localPosition=new Vector3(0,choosePanel.transform.localPosition.y+moveSp,0);
			if(choosePanel.transform.localPosition.y>=0){
				moveSp=0;
			}
		}else if(moveSp<0){
			choosePanel.transform.localPosition=new Vector3(0,choosePanel.transform.localPosition.y+moveSp,0);
			if(choosePanel.transform.localPosition.y<=-360){
				moveSp=0;
			}
		}
	}
}
