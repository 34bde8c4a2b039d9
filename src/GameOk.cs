/*
 * Results panel: SetStartNum hides the top stars for 1 or 2 stars, and setGoldNum shows the gold
 * and a random score.
 */
using UnityEngine;
using UnityEngine.UI;

public class GameOk : MonoBehaviour {

	public GameObject GoldNum;				//获得金币
	public GameObject ScoreNum;				//获得分数
	public GameObject[] Starts;				//星
	void Start () {
	
	}
	//设置star数量
	public void SetStartNum(int i){
		if (i == 1) {
			Starts[2].transform.localScale = new Vector3(0f, 0f, 1f);
			Starts[1].transform.localScale = new Vector3(0f, 0f, 1f);
		} else if (i == 2) {
			Starts[2].transform.localScale = new Vector3(0f, 0f, 1f);
		}
	}
	//设置金币数量显示
	public void setGoldNum(int i){
		// Score is i + i*floor(random*i): gold 100 gives from 100 up to about 10,100.
		int _getScore = (int)Mathf.Floor(Random.value * i) * i + i;
		GoldNum.GetComponent<Text> ().text = "" + i;
		ScoreNum.GetComponent<Text> ().text = "" + _getScore;
	}
	void Update () {
	
	}
}
