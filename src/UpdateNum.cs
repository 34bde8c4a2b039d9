/*
 * Shows one stored amount, chosen by type, in the attached Text; most types reread it every 25
 * physics steps, and gold and diamond each sum two keys. Food also regenerates. Every 250 steps,
 * while food is below its maximum, one unit is added per 300 seconds since a saved start time,
 * which then moves forward by the seconds used. At the maximum the start time follows the clock.
 */
using UnityEngine;
using UnityEngine.UI;

public class UpdateNum : MonoBehaviour {

	public enum Type{gold,diamond,food,equip_0,equip_1,equip_2,equip_3};
	public Type type;

	private string goldKey0 = "gold_0";
	private string goldKey1 = "gold_1";
	private string diamandKey0 = "diamand_0";
	private string diamandKey1 = "diamand_1";
	private string foodKey = "food";
	private string foodMaxKey = "foodMax";
	private string[] equipNumKey = {"equipNum_0", "equipNum_1", "equipNum_2", "equipNum_3", "equipNum_4"};

	private string timeDayLastKey = "timeDayLast";
	private string timeHourLastKey = "timeHourLast";
	private string timeMinuteLastKey = "timeMinuteLast";
	private string timeSecondLastKey = "timeSecondsLast";

	/// <summary>
	/// Start time of food regeneration as day of year, hour, minute and second, matching the four
	/// time keys.
	/// </summary>
	private int[] time = new int[4];
	private int timeUpdate = 0, timeSecondOfYear;
	private int nowSecondOfYear;

	// Use this for initialization
	void Start () {
		switch(type){
			case Type.gold:
			GetComponent<Text>().text = "" + (PlayerPrefs.GetInt(goldKey0,0) + PlayerPrefs.GetInt(goldKey1,0));
			break;
			case Type.diamond:
			GetComponent<Text>().text = "" + (PlayerPrefs.GetInt(diamandKey0,0) + PlayerPrefs.GetInt(diamandKey1,0));
			break;
			case Type.food:
			GetComponent<Text>().text = "" + PlayerPrefs.GetInt(foodKey, 0) + "/" + PlayerPrefs.GetInt(foodMaxKey,0);

			// The saved start time is loaded only here; FixedUpdate works on this copy and writes
			// it back.
			time[0] = PlayerPrefs.GetInt(timeDayLastKey, 0);
			time[1] = PlayerPrefs.GetInt(timeHourLastKey, 0);
			time[2] = PlayerPrefs.GetInt(timeMinuteLastKey, 0);
			time[3] = PlayerPrefs.GetInt(timeSecondLastKey, 0);

			Debug.Log("之前的起始时间 " + time[0] + " " + time[1] + " " + time[2] + " " + time[3]);
			break;
			case Type.equip_0:
			if(PlayerPrefs.GetInt(equipNumKey[0],0) >= 100000){
				GetComponent<Text>().text = "无限";
			}else{
				GetComponent<Text>().text = "" + PlayerPrefs.GetInt(equipNumKey[0],0);
			}
			break;
			case Type.equip_1:
			GetComponent<Text>().text = "" + PlayerPrefs.GetInt(equipNumKey[1],0);
			break;
			case Type.equip_2:
			GetComponent<Text>().text = "" + PlayerPrefs.GetInt(equipNumKey[2],0);
			break;
			case Type.equip_3:
			GetComponent<Text>().text = "" + PlayerPrefs.GetInt(equipNumKey[3],0);
			break;
		}
	}
	
	void FixedUpdate () {
		timeUpdate++;
		// Food has no case here; its label is refreshed in the 250-step check below.
		if(timeUpdate%25 == 0){
			switch(type){
				case Type.gold:
				GetComponent<Text>().text = "" + (PlayerPrefs.GetInt(goldKey0,0) + PlayerPrefs.GetInt(goldKey1,0));
				break;
				case Type.diamond:
				GetComponent<Text>().text = "" + (PlayerPrefs.GetInt(diamandKey0,0) + PlayerPrefs.GetInt(diamandKey1,0));
				break;
				case Type.equip_0:
				if(PlayerPrefs.GetInt(equipNumKey[0],0) >= 100000){
					GetComponent<Text>().text = "无限";
				}else{
					GetComponent<Text>().text = "" + PlayerPrefs.GetInt(equipNumKey[0],0);
				}
				break;
				case Type.equip_1:
				GetComponent<Text>().text = "" + PlayerPrefs.GetInt(equipNumKey[1],0);
				break;
				case Type.equip_2:
				GetComponent<Text>().text = "" + PlayerPrefs.GetInt(equipNumKey[2],0);
				break;
				case Type.equip_3:
				GetComponent<Text>().text = "" + PlayerPrefs.GetInt(equipNumKey[3],0);
				break;
			}
		}

		// The remainder 1 first matches on step 1, so regeneration is checked at once and then
		// every 250 steps.
		if((timeUpdate%250 == 1) && (type == Type.food)){
			if(PlayerPrefs.GetInt(foodKey, 0) < PlayerPrefs.GetInt(foodMaxKey,0)){
				// For example, day 10 at 08:05:00 becomes 10*86400 + 8*3600 + 5*60 = 893100
				// seconds.
				timeSecondOfYear = time[0] * 24*60*60 + time[1] * 60*60 + time[2] * 60 + time[3];
				nowSecondOfYear = System.DateTime.Now.DayOfYear * 24*60*60 + System.DateTime.Now.Hour * 60*60 + System.DateTime.Now.Minute * 60 + System.DateTime.Now.Second;
				// Only the day of the year is kept, so a start time later than now lies in the year
				// before: the days of that year are added to now.
				if(nowSecondOfYear < timeSecondOfYear){
					// Going back DayOfYear days lands on the last day of the previous year, whose
					// DayOfYear is 365 or 366.
					nowSecondOfYear += System.DateTime.Now.AddDays(-System.DateTime.Now.DayOfYear).DayOfYear * 24*60*60;
				}

				Debug.Log("时间差 " + (nowSecondOfYear - timeSecondOfYear) );
				// One unit per full 300 seconds; for example, 1000 seconds gives 3 units and
				// leaves 100 seconds toward the next.
				int _num = (nowSecondOfYear - timeSecondOfYear) / 300;
				if(_num > 0 ){
					int _food = PlayerPrefs.GetInt(foodKey, 0);
					int _maxFood = PlayerPrefs.GetInt(foodMaxKey, 0);
					_food += _num;
					if(_food < _maxFood){
						// Only whole periods are added, so leftover seconds still count toward the
						// next unit; 3 units move the start 900 seconds.
						timeSecondOfYear += _num * 300;
						Debug.Log("之前的起始时间 " + time[0] + " " + time[1] + " " + time[2] + " " + time[3]);
						time[0] = timeSecondOfYear / (24*60*60);
						time[1] = (timeSecondOfYear % (24*60*60)) / (60*60);
						time[2] = (timeSecondOfYear % (60*60)) / 60;
						time[3] = timeSecondOfYear % 60;
						
						Debug.Log("新的起始时间 " + time[0] + " " + time[1] + " " + time[2] + " " + time[3]);
					}else{
						// Reaching the maximum clamps food and keeps the old start time; the next
						// check, now at the maximum, sets it to the clock.
						_food = _maxFood;
					}

					PlayerPrefs.SetInt(foodKey, _food);
					PlayerPrefs.SetInt(timeDayLastKey, time[0]);
					PlayerPrefs.SetInt(timeHourLastKey, time[1]);
					PlayerPrefs.SetInt(timeMinuteLastKey, time[2]);
					PlayerPrefs.SetInt(timeSecondLastKey, time[3]);
				}
			}else{
				// At or above the maximum, the start time is moved to now at each check, so time
				// spent full does not later turn into food.
				time[0] = System.DateTime.Now.DayOfYear;
				time[1] = System.DateTime.Now.Hour;
				time[2] = System.DateTime.Now.Minute;
				time[3] = System.DateTime.Now.Second;
				PlayerPrefs.SetInt(timeDayLastKey, time[0]);
				PlayerPrefs.SetInt(timeHourLastKey, time[1]);
				PlayerPrefs.SetInt(timeMinuteLastKey, time[2]);
				PlayerPrefs.SetInt(timeSecondLastKey, time[3]);
			}

			GetComponent<Text>().text = "" + PlayerPrefs.GetInt(foodKey, 0) + "/" + PlayerPrefs.GetInt(foodMaxKey,0);
		}

	}

	/// <summary>
	/// Deducts i from the stored food and refreshes the label when at least i is stored, returning
	/// true; otherwise it changes nothing and returns false.
	/// </summary>
	private bool UseFood(int i){
		int _food = PlayerPrefs.GetInt(foodKey, 0);
		int _maxFood = PlayerPrefs.GetInt(foodMaxKey, 0);
		if(_food >= i){
			if(_food == _maxFood){//扣除物品的时候如果物品已经达到上限就重新计算时间
				time[0] = System.DateTime.Now.DayOfYear;
				time[1] = System.DateTime.Now.Hour;
				time[2] = System.DateTime.Now.Minute;
				time[3] = System.DateTime.Now.Second;
				PlayerPrefs.SetInt(timeDayLastKey, time[0]);
				PlayerPrefs.SetInt(timeHourLastKey, time[1]);
				PlayerPrefs.SetInt(timeMinuteLastKey, time[2]);
				PlayerPrefs.SetInt(timeSecondLastKey, time[3]);
			}
			_food -= i;
			PlayerPrefs.SetInt(foodKey, _food);
			GetComponent<Text>().text = "" + PlayerPrefs.GetInt(foodKey, 0) + "/" + PlayerPrefs.GetInt(foodMaxKey,0);
			return true;
		}else{
			return false;
		}
	}
}
