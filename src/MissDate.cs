/*
 * Shows the current mission's name, progress counter and a five-minute countdown on UI Text
 * objects. Awake reads the map and mission ids and arms the timer, and the first FixedUpdate runs
 * LateStart once to read goal and progress counts and choose labels by mission id. Each fixed step
 * then increments timeUpdate. Every 10th step reloads progress from PlayerPrefs, and every 50th
 * step removes one second. At zero the timer stops and GameDate.GameOver is called on the main
 * camera. ReBorn rearms the timer.
 */
using UnityEngine;
using UnityEngine.UI;

public class MissDate : MonoBehaviour {
	/// <summary>
	/// Counts FixedUpdate calls; at Unity's default 0.02 s fixed step, 50 counts make one second.
	/// </summary>
	int timeUpdate;//时间计数
	/// <summary>
	/// Stays true until LateStart has run once from FixedUpdate.
	/// </summary>
	bool startBool;//开始记数
	
	//游戏变量
	int mapId;
	int missId;
	int targerNumNeed;
	int targerNum;
	int getBoxNumNeed;
	int getBoxNum;
	
	int timeMinute;//时长分
	int timeSceond;//时长秒
	bool timeOk;

	public GameObject missNameText;//任务名物体
	public GameObject missNameDate;//任务数值物体
	
	public GameObject missTimeDate;//倒计时物体
	
	public GameObject missText;
	
	string mapIdKey="map_Id";
	string missIdKey="miss_Id";
	string targerNumNeedKey="targer_Num_Need";
	string targerNumKey="targer_Num";
	string getBoxNumNeedKey="getBox_Num_Need";
	string getBoxNumKey="getBox_Num_";
	
	void Awake () {
		timeUpdate=0;
		startBool=true;
		mapId=PlayerPrefs.GetInt(mapIdKey,0);
		missId=PlayerPrefs.GetInt(missIdKey,0);
		
		timeMinute=5;
		timeSceond=0;
		timeOk=true;
	}
	
	void Start () {
	}
	
	/// <summary>
	/// Resets the timer to 5:00 even after it has expired; the label reads "5:00" because the 0
	/// seconds get the padding zero.
	/// </summary>
	public void ReBorn()//空投之后的时间恢复
	{
		timeMinute=5;
		timeSceond=0;
		timeOk=true;
		missTimeDate.GetComponent<Text>().text=""+timeMinute+":0"+timeSceond;
	}
	
	void LateStart ()//游戏开始读玩家的既往游戏数据
	{
	
		targerNumNeed=PlayerPrefs.GetInt(targerNumNeedKey,0);
		targerNum=PlayerPrefs.GetInt(targerNumKey,0);
		
		getBoxNumNeed=PlayerPrefs.GetInt(getBoxNumNeedKey,0);
		getBoxNum=PlayerPrefs.GetInt(getBoxNumKey,0);
		// Missions 0, 4 and 6 have no counter, mission 2 counts boxes, and missions 1, 3 and 5
		// count kills; any other id leaves the texts unchanged.
		switch(missId)
		{
		case 0://占领阵地
			missNameText.GetComponent<Text>().text="占领阵地";
			missNameDate.GetComponent<Text>().text=" ";
			missText.GetComponent<Text>().text="攻占位于地图中央的敌军指挥部";
			break;
		case 6://消灭头目
			missNameText.GetComponent<Text>().text="消灭头目";
			missNameDate.GetComponent<Text>().text=" ";
			missText.GetComponent<Text>().text="找到并消灭敌军头目";
			break;
			
		case 4://抵达旗帜
			missNameText.GetComponent<Text>().text="抵达旗帜";
			missNameDate.GetComponent<Text>().text=" ";
			missText.GetComponent<Text>().text="抵达红旗所在的位置";
			break;
		case 2:
			// The box type comes from mapId % 3; for example, map 4 gives 1, so grenade boxes are
			// shown.
			if(mapId%3==0)
			{
				missNameText.GetComponent<Text>().text="收集医疗箱";
				missText.GetComponent<Text>().text="收集场景内的所有医疗箱";
			}
			else if(mapId%3==1)
			{
				missNameText.GetComponent<Text>().text="收集手雷箱";
				missText.GetComponent<Text>().text="收集场景内的所有手雷箱";
			}
			else if(mapId%3==2)
			{
				missNameText.GetComponent<Text>().text="收集火箭箱";
				missText.GetComponent<Text>().text="收集场景内的所有火箭箱";
			}
			missNameText.GetComponent<Text>().fontSize=28;
			missNameDate.GetComponent<Text>().text=""+getBoxNum+"/"+getBoxNumNeed;
			break;
		case 1:
		case 3:
		case 5:
			missNameText.GetComponent<Text>().text="消灭目标";
			missNameDate.GetComponent<Text>().text=""+targerNum+"/"+targerNumNeed;
			missText.GetComponent<Text>().text="消灭场景内的所有敌军";
			break;
		default :
			break;
		}
		// Pads single-digit seconds; for example, 4 minutes and 7 seconds shows "4:07".
		if(timeSceond<10)
		{
			missTimeDate.GetComponent<Text>().text=""+timeMinute+":0"+timeSceond;
		}
		else
		{
			missTimeDate.GetComponent<Text>().text=""+timeMinute+":"+timeSceond;
		}
	}
	void FixedUpdate () {
		if(startBool==true)
		{
			startBool=false;
			LateStart();
		}
		
		timeUpdate++;
		// Rereads progress every 10 steps so that changes other code writes to these keys appear
		// on screen.
		if(timeUpdate%10==0)
		{
			switch(missId)
			{
			case 2:
				getBoxNum=PlayerPrefs.GetInt(getBoxNumKey,0);
				missNameDate.GetComponent<Text>().text=""+getBoxNum+"/"+getBoxNumNeed;
				break;
			case 1:
			case 3:
			case 5:
				targerNum=PlayerPrefs.GetInt(targerNumKey,0);
				missNameDate.GetComponent<Text>().text=""+targerNum+"/"+targerNumNeed;
				break;
			}
		}
		//时间倒计时
		if(timeOk==true)
		{
			
			// One second per 50 steps. At 1:00 the seconds wrap to 59 and the minutes drop to 0,
			// giving "0:59". At 0:00 the minutes would go to -1, so both are clamped to 0, timeOk
			// turns false and GameOver is called after "0:00" is shown.
			if(timeUpdate%50==0)
			{
				timeSceond-=1;
				if(timeSceond<0)
				{
					timeSceond=59;
					timeMinute-=1;
					if(timeMinute<0)
					{
						timeMinute=0;
						timeSceond=0;
						timeOk=false;
					}
				}
				if(timeSceond<10)
				{
					missTimeDate.GetComponent<Text>().text=""+timeMinute+":0"+timeSceond;
				}
				else
				{
					missTimeDate.GetComponent<Text>().text=""+timeMinute+":"+timeSceond;
				}
				if(timeOk==false)
				{
					GameObject.FindGameObjectWithTag("MainCamera").GetComponent<GameDate>().GameOver();
				}
			}
			
			// While the seconds are a multiple of 20 (5:00, 4:40, 4:20 and so on), this object
			// pulses. There are 16 growing steps and 16 shrinking steps of 0.02 in each 50-step
			// second, so the scale returns to its starting value at the end of that second.
			if(timeSceond%20==0)
			{
				if((timeUpdate%50>0&&timeUpdate%50<5)||
					(timeUpdate%50>10&&timeUpdate%50<15)||
					(timeUpdate%50>30&&timeUpdate%50<35)||
					(timeUpdate%50>40&&timeUpdate%50<45))
				{
					transform.localScale=new Vector3(transform.localScale.x+0.02f,transform.localScale.y+0.02f,1);
				}
				else if((timeUpdate%50>5&&timeUpdate%50<10)||
					(timeUpdate%50>15&&timeUpdate%50<20)||
					(timeUpdate%50>35&&timeUpdate%50<40)||
					(timeUpdate%50>45&&timeUpdate%50<50))
				{
					transform.localScale=new Vector3(transform.localScale.x-0.02f,transform.localScale.y-0.02f,1);
				}
			}
			
		}
	}
}
