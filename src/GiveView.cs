/*
 * Pops up a reward notice. Awake starts a six-tick scale animation of its Board. SetType and then
 * SetNum fill the icon and text from the type index, in that order because SetNum reads type.
 */
using UnityEngine;
using UnityEngine.UI;

public class GiveView : MonoBehaviour {
	public GameObject GiveTitle;
	public GameObject GiveImage;
	public GameObject GiveText;
	public Sprite[] TypeSprite;
	public bool bulletsMost;
	public bool ToastIf;
	private int type;
	private Transform board;
	private float s;
	private string[][] TypeText = {
		new string[]{"您获得了", "金币"}, 
		new string[]{"您获得了", "子弹"}, 
		new string[]{"您获得了", "医疗箱"}, 
		new string[]{"您获得了", "手雷"}, 
		new string[]{"您获得了", "火箭弹"}, 
		new string[]{"您获得了", "钻石"}, 
		new string[]{"您获得了", "体力"}, 
		new string[]{"您开启了角色小师妹", ""}, 
		new string[]{"您开启了角色金枪客", ""}, 
		new string[]{"您开启了角色凌凌漆", ""}, 
		new string[]{"首次充值任意金额，获得超值礼包", ""}
	}; 
	private int timeUpdate = -1;
	void Awake () {
		board = transform.Find ("Board");
		board.localScale = new Vector3(0f, 0f, 1f);

		timeUpdate = 0;
	}
	void Start () {
		if (ToastIf) {
			// As a toast, the notice destroys itself after 1.26 seconds.
			Destroy (gameObject, 1.26f);
		}
	}
	//设置类型
	public void SetType(int i){
		type = i;
		//设置图片和标题
		if (type <= 9) {
			GiveImage.GetComponent<Image>().sprite = TypeSprite[type];
		}else if(type == 10){
			GiveImage.transform.localScale = new Vector3(0f, 0f, 1f);
			GiveText.GetComponent<Text>().text = TypeText[type][0];
			GiveTitle.transform.localScale = new Vector3(0f, 0f, 1f);
		}
	}
	//设置数量
	public void SetNum(int n){
		//设置内容
		if(type < 7){
			GiveText.GetComponent<Text>().text = TypeText[type][0] + " " + n + " " + TypeText[type][1];
			if(bulletsMost){
				GiveText.GetComponent<Text>().text = TypeText[type][0] + "无限的" + TypeText[type][1];
			}
		}else{
			GiveText.GetComponent<Text>().text = TypeText[type][0];
		}
	}
	
	/// <summary>
	/// Scale rises by 0.25 on ticks 1 to 5 to reach 1.25, then drops back to 1 on tick 6, where the
	/// animation stops.
	/// </summary>
	void FixedUpdate (){
		//打开
		if (timeUpdate >= 0) {
			timeUpdate ++;
			if(timeUpdate == 6){
				s -= 0.25f;
			}else{
				s += 0.25f;
			}
			board.localScale = new Vector3(s, s, 1f);
			
			if(timeUpdate == 6){
				timeUpdate = -1;
				s = 0f;
			}
		}
	}
}
