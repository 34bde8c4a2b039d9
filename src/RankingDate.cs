/*
 * Computes a combat power from saved equipment levels and from the skills of unlocked heroes, then
 * shows it with a rank derived from it. Unless OnlyPlayer is set, it also fills a 25-row board
 * with the player at row 12 and random neighbours above and below.
 */
using UnityEngine;
using UnityEngine.UI;

public class RankingDate : MonoBehaviour {

	private int heroDataNum;
	private int heroDataNum0;
	private int heroDataNum1;
	private int heroIndex;
	private Transform[] indexText;
	private Transform[] numText;
	public Transform indexPlayerText,numPlayerText;
	public bool OnlyPlayer;
	string[] heroOpenKey;
	string[] equipLevKey;
	string[][] heroSkillKey;
	int[] heroZeroNum = new int[]{1500,500,0,1000};

	void Start () {
		heroOpenKey = new string[]{
			"heroOpen_0","heroOpen_1",
			"heroOpen_2","heroOpen_3",
		};
		equipLevKey = new string[]{
			"equipLev_0","equipLev_1","equipLev_2","equipLev_3","equipLev_4",
		};
		heroSkillKey = new string[][]{
			new string[] {"heroSkill_0_0","heroSkill_0_1","heroSkill_0_2","heroSkill_0_3"},
			new string[] {"heroSkill_1_0","heroSkill_1_1","heroSkill_1_2","heroSkill_1_3"},
			new string[] {"heroSkill_2_0","heroSkill_2_1","heroSkill_2_2","heroSkill_2_3"},
			new string[] {"heroSkill_3_0","heroSkill_3_1","heroSkill_3_2","heroSkill_3_3"},
		};
		for (int i = 0; i < 5; i++){
			// Each of the five equipment levels adds lev * lev * 4 + 100, so all levels at 0 give
			// 500.
			heroDataNum1 += PlayerPrefs.GetInt(equipLevKey[i],0) * PlayerPrefs.GetInt(equipLevKey[i],0) * 4 + 100;
		}
		for (int i = 0; i < 4; i++){
			if(PlayerPrefs.GetInt(heroOpenKey[i],0) == 1){
				heroDataNum0 += heroZeroNum[i];
				for (int j = 0; j < 4; j++){
					// An open hero adds its base from heroZeroNum plus skill * skill * 5 + 125 for
					// each of its four skills, so hero 0 with no skill levels adds 2000.
					heroDataNum0 += PlayerPrefs.GetInt(heroSkillKey[i][j],0) * PlayerPrefs.GetInt(heroSkillKey[i][j],0) * 5 + 125;
				}
			}
		}
		heroDataNum  = heroDataNum0 + heroDataNum1;
		if(!OnlyPlayer){
			indexText = new Transform[25];
			numText = new Transform[25];
			for(int i = 0; i < 25; i ++){
				GameObject a = GameObject.Find("Image" + i);
				indexText[i] = a.transform.Find("TextIndex");
				numText[i] = a.transform.Find("TextNum");
			}
			numText[12].GetComponent<Text>().text = "" + heroDataNum;
		}
		numPlayerText.GetComponent<Text>().text = "" + heroDataNum;
		Debug.Log("战斗力 " + heroDataNum);
		if(!OnlyPlayer){
			int[] a = new int[25];
			a[12] = heroDataNum;
			numText[12].GetComponent<Text>().text = "" + a[12];
			for(int i = 13; i < 25; i ++){
				// Each step is 0 to 2 + power / 1000 (integer division) times 5: power 2500 gives
				// steps of 0 to 20. Rows below the player fall and rows above rise.
				a[i] = a[i-1] - (int)Mathf.Floor(Random.value * (2.999f + heroDataNum /1000)) * 5;
				numText[i].GetComponent<Text>().text = "" + a[i];
			}
			for(int i = 11; i >= 0; i --){
				a[i] = a[i+1] + (int)Mathf.Floor(Random.value * (2.999f + heroDataNum /1000)) * 5;
				numText[i].GetComponent<Text>().text = "" + a[i];
			}
		}

		// Power 2500 gives rank 4400; power above 46500 gives a negative rank.
		heroIndex = (46500 - heroDataNum) / 10;
		indexPlayerText.GetComponent<Text>().text = "" + heroIndex;
		if(!OnlyPlayer){
			for(int i = 0; i < 25; i ++){
				// Row 12 shows the player's own rank, and the other rows count by one per row
				// around it.
				indexText[i].GetComponent<Text>().text = "" + (heroIndex - 12 + i);
			}
		}
		Debug.Log("排名 " + heroIndex);
	}

	void Update () {
	
	}
}
