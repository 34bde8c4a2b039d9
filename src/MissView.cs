/*
 * Hides locked missions on one map when the scene starts. For each of the 7 missions it reads the
 * saved score and, when the score is -1, collapses that mission's transform to zero x/y scale.
 */
using UnityEngine;

public class MissView : MonoBehaviour {
	public Transform[] miss;
	public int mapId;
	/// <summary>
	/// Indexed [mapId][missionIndex]. mapId must be 0 to 5, and miss must hold at least 7
	/// transforms.
	/// </summary>
	private string[][] missDateKey=new string[][]{new string[]{"missDate_0_0","missDate_0_1","missDate_0_2","missDate_0_3","missDate_0_4","missDate_0_5","missDate_0_6"},
			new string[]{"missDate_1_0","missDate_1_1","missDate_1_2","missDate_1_3","missDate_1_4","missDate_1_5","missDate_1_6"},
			new string[]{"missDate_2_0","missDate_2_1","missDate_2_2","missDate_2_3","missDate_2_4","missDate_2_5","missDate_2_6"},
			new string[]{"missDate_3_0","missDate_3_1","missDate_3_2","missDate_3_3","missDate_3_4","missDate_3_5","missDate_3_6"},
			new string[]{"missDate_4_0","missDate_4_1","missDate_4_2","missDate_4_3","missDate_4_4","missDate_4_5","missDate_4_6"},
			new string[]{"missDate_5_0","missDate_5_1","missDate_5_2","missDate_5_3","missDate_5_4","missDate_5_5","missDate_5_6"}};
	// Use this for initialization
	void Start () {
		for(int i=0;i<7;i++){
			int n=PlayerPrefs.GetInt(missDateKey[mapId][i],0);
			// Only -1 hides a mission; a missing key reads 0 and leaves it visible, as do positive
			// scores.
			if(n==-1){
				miss[i].localScale=new Vector3(0,0,1);
			}
		}
	}
	
	/// <summary>
	/// Update this instance.
	/// </summary>
	void Update () {
	
	}
}
