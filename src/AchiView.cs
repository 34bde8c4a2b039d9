/*
 * Counts achievements whose saved progress has reached the goal for their saved level, and shows
 * that count on a badge, hiding the badge's parent when the count is zero.
 */
using UnityEngine;
using UnityEngine.UI;

public class AchiView : MonoBehaviour {
	int timeUpdate;
	int[] achiLev = new int[8];
	int[] achiDate = new int[8];
	int[] achiCanNum = new int[2];
	string[] achiLevKey = new string[]{
		"achiLev_0","achiLev_1","achiLev_2","achiLev_3"
		,"achiLev_4","achiLev_5","achiLev_6","achiLev_7"
	};
	string[] achiDateKey = new string[]{
		"achiDate_0","achiDate_1","achiDate_2","achiDate_3",
		"achiDate_4","achiDate_5","achiDate_6","achiDate_7",
	};

	void Start () {
	
	}

	void Update () {
		timeUpdate ++;
		// Refreshes on frames 1, 13, 25 and so on.
		if (timeUpdate % 12 == 1) {
			UpdateView ();
		}
	}

	int GetNum(int num,int lev){
		int a = 1;
		for (int i = 0; i < lev; i++){
			a *= 2;
		}
		return num * a;
	}

	void UpdateView(){
		achiCanNum [0] = 0;
		achiCanNum [1] = 0;
		for (int i = 0; i < 8; i++) {
			achiLev[i] = PlayerPrefs.GetInt(achiLevKey[i],0);
			achiDate[i] = PlayerPrefs.GetInt(achiDateKey[i],0);
			int goal = 1;
			if(i < 4){
				// The first four goals double per level, so level 2 gives 10 * 4 = 40.
				goal = GetNum(10,achiLev[i]);
			}else if(i < 6){
				goal = 5 * (achiLev[i]+1);
			}else{
				goal = (achiLev[i]+1);
			}
			if(achiDate[i] >= goal){
				// Dividing by four splits the count between the first four and the last four
				// achievements.
				achiCanNum[i/4] ++;
			}
		}
		int num = achiCanNum[0] + achiCanNum [1];
		if(num > 0){
			transform.parent.localScale = new Vector3(1,1,1);
			GetComponent<Text>().text = "" + num;
		}else{
			transform.parent.localScale = new Vector3(0,0,1);
		}
	}
}
