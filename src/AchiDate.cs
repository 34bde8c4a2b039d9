/*
 * Shows eight achievements with saved progress and claim state, and pays their rewards. Start
 * reads each one's claimed level and progress from PlayerPrefs and finds its UI by name. It
 * derives the target count from the level, then either hides the claim button or hides the
 * progress line and counts the achievement as claimable in its group. getAchi raises a level,
 * recomputes its target and credits gold or diamonds through a reward popup. achiCanNum feeds the
 * two badge texts that AchiTextView refreshes.
 */
using UnityEngine;
using UnityEngine.UI;

public class AchiDate : MonoBehaviour {
	public GameObject objGiveView;
	private GameObject obj;
	public GameObject[] achiText;

	/// <summary>
	/// Prefix and suffix placed around the target count, one pair per achievement index.
	/// </summary>
	private string[][] AchiNeedText = new string[][]{new string[]{"消灭", "名敌军"}, 
		new string[]{"使用", "次医疗箱"}, new string[]{"投掷", "颗手雷"}, new string[]{"发射", "枚火箭弹"}, 
		new string[]{"进行", "次升级"}, new string[]{"完成", "场战斗"}, new string[]{"完成第", "关"}, 
		new string[]{"完成第", "张地图"}
	};

	private string[] achiLevKey = new string[]{"achiLev_0","achiLev_1","achiLev_2","achiLev_3","achiLev_4","achiLev_5","achiLev_6","achiLev_7"};
	private int[] achiLev = new int[8];
	private string[] achiDateKey = new string[]{"achiDate_0","achiDate_1","achiDate_2","achiDate_3","achiDate_4","achiDate_5","achiDate_6","achiDate_7"};
	private int[] achiDate = new int[8];

	private string goldKey0 = "gold_0";
	private string goldKey1 = "gold_1";
	private string diamandKey0 = "diamand_0";
	private string diamandKey1 = "diamand_1";
	
	/// <summary>
	/// Reward kind per achievement, 0 for gold and 1 for diamonds, paired by index with the amount
	/// in giveNum.
	/// </summary>
	private int[] giveType = new int[]{0,1,0,1,0,1,0,1};
	private int[] giveNum = new int[]{500,5,500,5,750,8,750,30};

	private GameObject[] needNumText = new GameObject[8];
	private GameObject[] getButton = new GameObject[8];
	private GameObject[] haveNumText = new GameObject[8];
	/// <summary>
	/// Claimable counts for achievements 0–3 (slot 0) and 4–7 (slot 1), chosen by i/4.
	/// </summary>
	private int[] achiCanNum = new int[2];
	// Use this for initialization
	void Start () {
		for (int i = 0; i < 8; i++) {
			achiLev[i] = PlayerPrefs.GetInt (achiLevKey [i], 0);
			achiDate[i] = PlayerPrefs.GetInt (achiDateKey [i], 0);
			needNumText[i] = GameObject.Find("Need_"+i).gameObject;
			getButton[i] = GameObject.Find("GiveButton_"+i).gameObject;
			haveNumText[i] = GameObject.Find("Have_"+i).gameObject;
			// Target grows with the claimed level: indexes 0–3 double from 10 (level 2 needs 40),
			// 4–5 step by 5 (level 2 needs 15), and 6–7 step by 1.
			int needNum = 1;
			if(i < 4){
				needNum = GetNum(10, achiLev[i]);
			}else if(i < 6){
				needNum = 5 * (achiLev[i]+1);
			}else{
				needNum = achiLev[i] + 1;
			}
			needNumText[i].GetComponent<Text>().text = AchiNeedText[i][0] + needNum + AchiNeedText[i][1];
			haveNumText[i].GetComponent<Text>().text = achiDate[i] + "/" + needNum;
			
			// Zero scale hides an object while leaving it in the scene.
			if(achiDate[i]<needNum){
				getButton[i].transform.localScale = new Vector3(0, 0, 1);
			}else{
				haveNumText[i].transform.parent.localScale = new Vector3(0, 0, 1);
				achiCanNum[i/4] = achiCanNum[i/4]+1;
			}
		}
		AchiTextView (0);
		AchiTextView (1);
	}

	public void getAchi (int i){
		achiLev [i] = achiLev [i] + 1;
		PlayerPrefs.SetInt (achiLevKey [i], achiLev [i]);

		int needNum = 1;
		if(i < 4){
			needNum = GetNum(10, achiLev[i]);
		}else if(i < 6){
			needNum = 5 * (achiLev[i]+1);
		}else{
			needNum = achiLev[i] + 1;
		}
		needNumText[i].GetComponent<Text>().text = AchiNeedText[i][0] + needNum + AchiNeedText[i][1];
		haveNumText[i].GetComponent<Text>().text = achiDate[i] + "/" + needNum;

		// The button hides and the group count drops only when the raised target is out of reach;
		// if progress already meets the new target, the achievement stays claimable.
		if(achiDate[i]<needNum){
			getButton[i].transform.localScale = new Vector3(0, 0, 1);
			haveNumText[i].transform.parent.localScale = new Vector3(1, 1, 1);
			achiCanNum[i/4] = achiCanNum[i/4]-1;
			AchiTextView(i/4);
		}

		if(giveType[i]==0){
			// The amount is split across two keys whose sum grows by giveNum, e.g. 500 adds 212 to
			// gold_0 and 288 to gold_1.
			PlayerPrefs.SetInt(goldKey0, PlayerPrefs.GetInt(goldKey0, 0)+giveNum[i]-288);
			PlayerPrefs.SetInt(goldKey1, PlayerPrefs.GetInt(goldKey1, 0)+288);
			CreateGiveView(0, giveNum[i]);
		}else if(giveType[i]==1){
			PlayerPrefs.SetInt(diamandKey0, PlayerPrefs.GetInt(diamandKey0, 0)+giveNum[i]-3);
			PlayerPrefs.SetInt(diamandKey1, PlayerPrefs.GetInt(diamandKey1, 0)+3);
			CreateGiveView(5, giveNum[i]);
		}
	}

	/// <summary>
	/// Returns num × 2^lev by repeated doubling; lev 0 or less returns num, and with num 10 from
	/// lev 28 up the unchecked int product wraps.
	/// </summary>
	private int GetNum(int num, int lev){
		int need = 1;
		for (int j = 0; j < lev; j++) {
			need = need*2;
		}
		return num*need;
	}

	private void CreateGiveView(int i, int n) {
		// Reparenting keeps the world position, so local position and scale are reset afterwards
		// to place the popup at the Canvas origin.
		obj = Instantiate(objGiveView);
		obj.transform.parent = GameObject.Find ("Canvas").transform;
		obj.transform.localPosition = new Vector3(0, 0, 0);
		obj.transform.localScale = new Vector3(1, 1, 1);
		obj.GetComponent<GiveView>().SetType(i);
		obj.GetComponent<GiveView>().SetNum(n);
	}

	private void AchiTextView(int i){
		if (achiCanNum [i] > 0) {
			achiText[i].GetComponent<Text>().text = string.Empty + achiCanNum [i];
			achiText[i].transform.parent.localScale = new Vector3(1, 1, 1);
		}else{
			achiText[i].transform.parent.localScale = new Vector3(0, 0, 1);
		}
	}

	// Update is called once per frame
	void Update () {
	
	}
}
