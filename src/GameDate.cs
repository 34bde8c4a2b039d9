/*
 * Runs one level's start and end from the camera object. Awake reads the chosen hero's stored
 * stats from PlayerPrefs, derives hit points and attack, writes them back under shared keys, and
 * zeroes the per-level counters. Start then reports the level start to the Android activity.
 * GameOk or GameOver, which the health bar calls on death, sets one of two flags, and FixedUpdate
 * plays a tick-counted ending: a camera zoom, the player animation, and at tick 120 either the
 * reward and unlock bookkeeping or the game-over layer and music. ReBorn spends diamonds to undo a
 * game over and resume play.
 */
using UnityEngine;
using UnityEngine.UI;

public class GameDate : MonoBehaviour {
	//主角
	private int heroHp;				//主角生命值
	private int heroHpMax;			//主角生命值最大值
	private int heroApp;			//主角攻击力
	private int heroId;
	private PlayerControl playerControl;		//主角控制
	//游戏数据
	private bool gameOver;			//游戏结束
	private bool gameOk;		//游戏胜利
	private OpenLayer openLayer;			//Layer管理
	/// <summary>
	/// The win path pairs index i of this array with index i of fireNumKey.
	/// </summary>
	private string[] equipNumKey = {"equipNum_0", "equipNum_1", "equipNum_2", "equipNum_3"};		//装备数
	private string[] fireNumKey = {"fireNum_0", "fireNum_1", "fireNum_2", "fireNum_3"};		//子弹数
	private string heroHpKey = "hero_Hp";			//主角生命值
	private string heroAppKey = "hero_App";			//主角攻击力
	private string heroIdKey = "hero_Id";			//主角Id
	//主角数据
	private string[][] heroDateKey = {
		new string[]{"hero_0_Ap", "hero_0_Dp", "hero_0_Sp"}, 
		new string[]{"hero_1_Ap", "hero_1_Dp", "hero_1_Sp"}, 
		new string[]{"hero_2_Ap", "hero_2_Dp", "hero_2_Sp"}, 
		new string[]{"hero_3_Ap", "hero_3_Dp", "hero_3_Sp"}
	};
	private CreateUIObj createUIObj;		//创建对象管理
	private GameObject gameOkPanel;
	private int timeUpDate;
	//任务数据
	private string targerNumNeedKey = "targer_Num_Need";	//需要收集的任务目标数量
	private int targerNumNeed;
	private string targerNumKey = "targer_Num";			//存储当前的任务目标数量
	private int targerNum;
	private string getBoxNumNeedKey = "getBox_Num_Need";	//需要获取的宝箱数
	private int getBoxNumNeed;
	private string getBoxNumKey = "getBox_Num_";
	private int getBoxNum;
	private string mapIdKey = "map_Id";
	private int mapId;
	private string missIdKey = "miss_Id";
	private int missId;
	/// <summary>
	/// Indexed [mapId][missId], six maps of seven missions each. In the win path a stored -1 marks
	/// a locked mission, 0 an open mission not yet cleared, and 1 to 3 the best star count.
	/// </summary>
	private string[][] missDateKey = {
		new string[]{"missDate_0_0", "missDate_0_1", "missDate_0_2", "missDate_0_3", "missDate_0_4", "missDate_0_5", "missDate_0_6"}, 
		new string[]{"missDate_1_0", "missDate_1_1", "missDate_1_2", "missDate_1_3", "missDate_1_4", "missDate_1_5", "missDate_1_6"}, 
		new string[]{"missDate_2_0", "missDate_2_1", "missDate_2_2", "missDate_2_3", "missDate_2_4", "missDate_2_5", "missDate_2_6"}, 
		new string[]{"missDate_3_0", "missDate_3_1", "missDate_3_2", "missDate_3_3", "missDate_3_4", "missDate_3_5", "missDate_3_6"}, 
		new string[]{"missDate_4_0", "missDate_4_1", "missDate_4_2", "missDate_4_3", "missDate_4_4", "missDate_4_5", "missDate_4_6"}, 
		new string[]{"missDate_5_0", "missDate_5_1", "missDate_5_2", "missDate_5_3", "missDate_5_4", "missDate_5_5", "missDate_5_6"}
	};
	private string mapCanKey = "mapCan";			//存储好友挑战地图
	private int mapCan;
	//金币 钻石
	private string goldKey0 = "gold_0";
	private string goldKey1 = "gold_1";
	private string diamandKey0 = "diamand_0";
	private string diamandKey1 = "diamand_1";
	private string gameCoinKey = "gameCoin";
	private string guideStepKey = "guideStep";

	public GameObject musicGameOver;
	public GameObject objCreateBuyDia;
	public GameObject objParent;

	void Awake (){
		Debug.Log ("游戏开始");
		PlayerPrefs.SetInt ("gamePauseIf", 0);
		// The hero id picks both the player object, found by a tag such as player_2, and the row
		// of heroDateKey, so it must be 0 to 3.
		heroId = PlayerPrefs.GetInt (heroIdKey, 0);
		playerControl = GameObject.FindGameObjectWithTag ("player_" + heroId).GetComponent<PlayerControl> ();
		int _Dp = PlayerPrefs.GetInt (heroDateKey [heroId] [1], 0);
		int _Ap = PlayerPrefs.GetInt (heroDateKey [heroId] [0], 0);

		// Hit points grow with the square of the Dp stat: Dp 10 gives 10*10*0.5+250 = 300. The
		// value is saved under hero_Hp, which the health bar's Start reads as its maximum, so this
		// step must run first.
		heroHp = (int)(_Dp * _Dp * 0.5f + 250f);			//主角生命值
		PlayerPrefs.SetInt (heroHpKey, heroHp);
		heroHpMax = heroHp;

		// Attack grows the same way: Ap 10 gives 100*0.05+25 = 30.
		heroApp = (int)(_Ap * _Ap * 0.05f + 25f);			//主角攻击力
		PlayerPrefs.SetInt (heroAppKey, heroApp);
		
		gameOver = false;				//游戏结束为false
		gameOk = false;			//游戏成功为false

		openLayer = GetComponent<OpenLayer> ();
		openLayer.timePauseNeed = true;			//时间暂停需要
		
		createUIObj = GetComponent<CreateUIObj>();			//创建对象

		// The mission counters are zeroed both in fields and in PlayerPrefs, so values left from
		// the previous level are overwritten.
		targerNumNeed = 0;			//需要收集的任务目标数量
		PlayerPrefs.SetInt (targerNumNeedKey, targerNumNeed);

		targerNum = 0;				//存储当前的任务目标数量
		PlayerPrefs.SetInt (targerNumKey, targerNum);

		getBoxNumNeed = 0;			//需要获取的宝箱数
		PlayerPrefs.SetInt (getBoxNumNeedKey, getBoxNumNeed);

		getBoxNum = 0;
		PlayerPrefs.SetInt (getBoxNumKey, getBoxNum);

		mapId = PlayerPrefs.GetInt (mapIdKey, 0);
		missId = PlayerPrefs.GetInt (missIdKey, 0);
		// gameCoin is added to the win reward at tick 120, so it starts each level at zero.
		PlayerPrefs.SetInt (gameCoinKey, 0);
	}

	void Start (){
		timeUpDate = 0;
		JniThis (0);
	}

	/// <summary>
	/// Calls the current Android activity through Unity's Java bridge. 0 sends beginMiss and 1
	/// sends completedMiss, each with the flat mission index mapId*7+missId, so map 1, mission 2
	/// gives 9. Any other value does nothing.
	/// </summary>
	private void JniThis(int i){
		Debug.Log ("JniThis " + i);
		if (i == 0) {
			using (AndroidJavaClass jc = new AndroidJavaClass("com.unity3d.player.UnityPlayer"))
			{
				using (AndroidJavaObject jo = jc.GetStatic<AndroidJavaObject>("currentActivity"))
				{
					jo.Call("beginMiss",mapId * 7 + missId);
				}
			}
		} else if (i == 1) {
			using (AndroidJavaClass jc = new AndroidJavaClass("com.unity3d.player.UnityPlayer"))
			{
				using (AndroidJavaObject jo = jc.GetStatic<AndroidJavaObject>("currentActivity"))
				{
					jo.Call("completedMiss",mapId * 7 + missId);
				}
			}
		}
	}

	/// <summary>
	/// The ending is timed in fixed ticks. Ticks 1 to 30 narrow the field of view by 1 each, tick 1
	/// sets the player's end animation, tick 2 plays the win or loss on the player and sets
	/// gamePauseIf, and later ticks show results. timeUpDate only counts while a flag is set, and
	/// ReBorn resets it.
	/// </summary>
	void FixedUpdate(){
		//游戏结束控制
		if (gameOk) {
			timeUpDate++;

			if(timeUpDate <= 30){
				GetComponent<Camera>().fieldOfView -= 1;
			}
			if(timeUpDate == 1){
				playerControl.SetAnimater(0);
				playerControl.SetAnimaterGameOk(true);
				playerControl.SetAnimaterRun(false);
				playerControl.gameOkOrOver = true;
			}else if(timeUpDate == 2){
				playerControl.GameOk();
				PlayerPrefs.SetInt ("gamePauseIf", 1);
			}else if(timeUpDate == 120){
				//音乐
				GameObject Music = GameObject.FindGameObjectWithTag("GameMusic");
				Destroy(Music);
				//开始UI
				createUIObj.create();
				gameOkPanel = createUIObj.GetObj ();

				// Stars come from the health left. With a maximum of 300, under 100 gives 1 star,
				// under 200 (integer 300*2/3) gives 2, and anything else gives 3. SetStartNum is
				// only called for 1 or 2 because it works by hiding stars.
				heroHp = PlayerPrefs.GetInt(heroHpKey, 0);
				int _startNum = 0;
				if(heroHp < heroHpMax/3){
					gameOkPanel.GetComponent<GameOk>().SetStartNum(1);
					_startNum = 1;
				}else if(heroHp < heroHpMax * 2/3){
					gameOkPanel.GetComponent<GameOk>().SetStartNum(2);
					_startNum = 2;
				}else{
					_startNum = 3;
				}
				
				// The value stored before this win decides first clear. 0 means never cleared: the
				// gold reward doubles and the next mission opens. After mission 6 it is instead
				// the next map's first mission that opens, and mapCan rises by one, capped at 5.
				int _missTempStartNum = PlayerPrefs.GetInt(missDateKey[mapId][missId], 0);
				int _firstClearRate = 1;
				
				if(_missTempStartNum == 0){
					//初次成功
					_firstClearRate = 2;
					if(missId == 6){
						//此关最后一关 通往下一张地图
						mapCan = PlayerPrefs.GetInt(mapCanKey, 0);
						mapCan ++;
						mapCan = Mathf.Clamp(mapCan, 0, 5);
						PlayerPrefs.SetInt(mapCanKey, mapCan);
						
						//8、解锁新地图 - 生存逃出去
						string _achiKey7 = "achiDate_7";
						PlayerPrefs.SetInt(_achiKey7, PlayerPrefs.GetInt(_achiKey7, 0)+1);
						// The last map has no next row, so only earlier maps open another.
						if(mapId + 1 < missDateKey.Length){
							PlayerPrefs.SetInt(missDateKey[mapId+1][0], 0);
						}
					}else if(PlayerPrefs.GetInt(missDateKey[mapId][missId+1], 0) == -1){
						//打开下一关
						PlayerPrefs.SetInt(missDateKey[mapId][missId+1], 0);
					}
					//7、首次清除 - 完成第一步
					string _achiKey6 = "achiDate_6";
					PlayerPrefs.SetInt(_achiKey6, PlayerPrefs.GetInt(_achiKey6, 0)+1);
					
					// Clearing the very first mission sets guideStep to 1.
					if(mapId == 0 && missId == 0){
						PlayerPrefs.SetInt(guideStepKey, 1);
					}
				}
				//6、完成关卡 - 一鸣惊人
				string _achiKey5 = "achiDate_5";
				PlayerPrefs.SetInt(_achiKey5, PlayerPrefs.GetInt(_achiKey5, 0)+1);
				
				// Only a better result overwrites the stored best stars.
				if(_startNum > _missTempStartNum){
					PlayerPrefs.SetInt(missDateKey[mapId][missId], _startNum);
				}
				
				// Reward = (mapId*25 + missId*5 + 25) * stars * first-clear factor + gameCoin. For
				// example, map 1, mission 2, 3 stars and a first clear give 60*3*2 = 360 plus
				// gameCoin.
				int _getGold = ((mapId * 25 + missId * 5 + 25) * _startNum * _firstClearRate) + PlayerPrefs.GetInt(gameCoinKey, 0);			//获得的奖励

				int _playerCoin0 = PlayerPrefs.GetInt(goldKey0, 0);
				int _playerCoin1 = PlayerPrefs.GetInt(goldKey1, 0);
				// The reward is split across two keys, 30 to gold_1 and the rest to gold_0, so
				// their sum grows by exactly _getGold.
				_playerCoin0 = _playerCoin0 + _getGold - 30;
				_playerCoin1 = _playerCoin1 + 30;
				PlayerPrefs.SetInt(goldKey0, _playerCoin0);
				PlayerPrefs.SetInt(goldKey1, _playerCoin1);
				
				gameOkPanel.GetComponent<GameOk>().setGoldNum(_getGold);
				
				// Each equipNum count is lowered to the matching fireNum count if it is higher,
				// and never raised.
				for(int i = 0; i < 4; i ++){
					int _fireNum = PlayerPrefs.GetInt(fireNumKey[i], 0);
					if(PlayerPrefs.GetInt(equipNumKey[i], 0) > _fireNum){
						PlayerPrefs.SetInt(equipNumKey[i], _fireNum);
					}
				}
			}else if(timeUpDate == 150){
				// Completion is reported to the Android activity 30 ticks after the results panel
				// appears.
				JniThis (1);
			}
		} else if (gameOver) {
			timeUpDate++;

			if(timeUpDate <= 30){
				GetComponent<Camera>().fieldOfView -= 1;
			}
			if(timeUpDate == 1){
				playerControl.SetAnimater(0);
				playerControl.SetAnimaterGameOk(true);
				playerControl.SetAnimaterRun(false);
				playerControl.gameOkOrOver = true;
			}else if(timeUpDate == 2){
				playerControl.GameOver();
				PlayerPrefs.SetInt ("gamePauseIf", 1);
			}else if(timeUpDate == 120){
				// On loss the level music is only stopped, not destroyed, so it remains for ReBorn
				// to play again.
				openLayer.OpenLayerById(2);
				GameObject Music = GameObject.FindGameObjectWithTag("GameMusic");
				Music.GetComponent<AudioSource>().Stop();
				GameObject m = Instantiate (musicGameOver);
				m.GetComponent<AudioSource>().Play();
			}
		}
	}
	//复生
	public void ReBorn(){
		// The check is on the combined count of both keys, at least 10. The cost is then taken as
		// 7 from diamand_0 and 3 from diamand_1. With fewer, a buy-diamonds dialog is shown
		// instead.
		int num = PlayerPrefs.GetInt(diamandKey0, 0) + PlayerPrefs.GetInt(diamandKey1, 0);
		if (num >= 10) {
			PlayerPrefs.SetInt(diamandKey0, PlayerPrefs.GetInt(diamandKey0, 0) - 7);
			PlayerPrefs.SetInt(diamandKey1, PlayerPrefs.GetInt(diamandKey1, 0) - 3);

			// Clearing timeUpDate and both flags stops the ending in FixedUpdate and lets GameOk
			// or GameOver fire again.
			timeUpDate = 0;
			playerControl.gameOkOrOver = false;
			playerControl.SetAnimaterGameOk(false);
			playerControl.SetAnimater(0);
			gameOver = false;
			gameOk = false;

			GameObject Music = GameObject.FindGameObjectWithTag("GameMusic");
			Music.GetComponent<AudioSource>().Play();

			GetComponent<Camera>().fieldOfView = 50;
			Time.timeScale = 1;
			CameraMove _cm = GetComponent<CameraMove>();
			_cm.setPause(false);

			// Layer 2, opened on loss, is hidden by scaling it to zero.
			openLayer.openLayers[2].localScale = new Vector3(0, 0, 1);
			GameObject _Hp_line = GameObject.Find("HpLine");
			// The float overload adds a fraction of the maximum, so 1f refills health completely.
			_Hp_line.GetComponent<HpLineScript>().AddHp(1f);
			//Miss
			GameObject _MissKuang = GameObject.Find("MissKuang");
			_MissKuang.GetComponent<MissDate>().ReBorn();
			//加3子弹
			PlayerPrefs.SetInt(equipNumKey[1], PlayerPrefs.GetInt(equipNumKey[1], 0)+3);
			PlayerPrefs.SetInt(fireNumKey[1], PlayerPrefs.GetInt(fireNumKey[1], 0)+3);
			
			GameObject fireNum1 = GameObject.Find ("fireNum1");
			fireNum1.GetComponent<Text>().text = "" + PlayerPrefs.GetInt (fireNumKey[1], 0);
			fireNum1.transform.parent.GetComponent<FireButton> ().setFireNum (PlayerPrefs.GetInt (fireNumKey[1], 0));
			PlayerPrefs.SetInt ("gamePauseIf", 0);
		} else {
			//钻石不够
			GameObject _display = GameObject.Instantiate(objCreateBuyDia);
			_display.transform.parent = objParent.transform;
			_display.transform.localPosition = new Vector3(0f, 90f, 0f);
			_display.transform.localScale = new Vector3(1f, 1f, 1f);
			
			Transform _UI = _display.transform.Find("Board");
			_UI.localScale = new Vector3(1f, 1f, 1f);
		}
	}
	
	//游戏胜利
	public void GameOk(){
		// Whichever of GameOk and GameOver is called first wins. Later calls to either are ignored
		// until ReBorn clears both flags.
		if (gameOver == false && gameOk == false) {
			gameOk = true;
			Debug.Log ("gameOk=true");
		}
	}
	//游戏结束
	public void GameOver(){
		if (gameOver == false && gameOk == false) {
			Debug.Log ("gameOver=true");
			gameOver = true;
		}
	}
}
