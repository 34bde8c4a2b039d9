/*
 * Scrolls a random congratulation line from right to left. SetMessage builds the rich-text string,
 * writes it into the Text on myText and places it at x = 800. FixedUpdate then shifts it 3 units
 * left per step, and once x reaches -800 it builds a new line.
 */
using UnityEngine;
using UnityEngine.UI;

public class RollMessage : MonoBehaviour {

	public Transform myText;
	private int nameR = 0;
	private int contentR = 0;
	private int indexR = 0;
	private string begin = "恭喜玩家<color=lime>";
	private string[] names = {"晨风","夜行者","青山客","小橙子","风之子","北辰","云端漫步","木子李","听雨","石头人","蓝莓派","追光者","老猫","南柯","白桦林","小鹿","星河","橘子汽水","铁匠铺","青柠","远山","流云","墨竹","火花","落叶"};
	private string next = "</color>";
	private string[] textN = {"开启大礼包，获得角色<color=orange>","将<color=red>","获得<color=blue>","抽得<color=purple>"};
	private string[][] contentN = {new string[]{"凌凌漆007","小师妹","金枪客"},new string[]{"M4A1卡宾枪枭龙版","医疗箱","手雷","RPG火箭筒","防爆喷火枪"},
								new string[]{"无限子弹","1000点体力"},new string[]{"1000钻石","10万金币"}};
	private string[] end = {"</color>，实力大增！","</color>升至满级，实力大增！","</color>，可喜可贺！","</color>，运气爆棚！"};

	// Use this for initialization
	void Start () {
		SetMessage();
	}
	
	void FixedUpdate () {
		if(myText.localPosition.x > -800){
			myText.localPosition = new Vector3(myText.localPosition.x - 3,0,0);
		}else{
			SetMessage();
		}
	}


	void SetMessage(){
		nameR = (int)(Random.value * names.Length);
		// The group index also picks the matching textN and end entries, so contentN, textN and
		// end need equal lengths.
		contentR = (int)(Random.value * contentN.Length);
		int _length = contentN[contentR].Length;
		indexR = (int)(Random.value * _length);
		myText.GetComponent<Text>().text = begin + names[nameR] + next+ textN[contentR] + contentN[contentR][indexR] + end[contentR];
		myText.localPosition = new Vector3(800,0,0);
	}
}
