/*
 * On first launch, while the "gameNumId_13" flag is still 0, writes a full set of default save
 * values into PlayerPrefs and then sets the flag so later launches keep the stored values. The
 * defaults cover heroes, equipment, currency, stamina and its regen timestamp, sign-in, missions,
 * achievements and a few settings. Each key array is parallel to its value array: index i of the
 * key array names the slot for index i of the value array. Every launch resets signOk, then
 * FixedUpdate counts three seconds and loads "CoverScene".
 */
using UnityEngine;
using System;
using UnityEngine.UI;

public class LogoGameDate : MonoBehaviour {
	/// <summary>
	/// Accumulates Time.deltaTime in FixedUpdate until it reaches 3, then the next scene is loaded.
	/// </summary>
	float times;//计时
	
	
	int mapCan=0;//可开发关卡ID
	
	//hero 
	string heroIdKey="hero_Id";//初始id
	/// <summary>
	/// Written to hero_Id on first launch; it matches the only hero that heroOpen unlocks at start
	/// (index 2).
	/// </summary>
	int heroId=2;
	
	string[] heroOpenKey={"heroOpen_0","heroOpen_1","heroOpen_2","heroOpen_3"};//各个角色的初始解锁
	int [] heroOpen={0,0,1,0};
	
	string[][] heroDateKey={
		new string [3]{"hero_0_Ap","hero_0_Dp","hero_0_Sp"},
		new string[3]{"hero_1_Ap","hero_1_Dp","hero_1_Sp"},
		new string[3]{"hero_2_Ap","hero_2_Dp","hero_2_Sp"},
		new string[3]{"hero_3_Ap","hero_3_Dp","hero_3_Sp"}
	};
	/// <summary>
	/// One row per hero, with columns in the Ap, Dp, Sp order of heroDateKey; for example hero 1
	/// stores hero_1_Ap=14, hero_1_Dp=13, hero_1_Sp=13.
	/// </summary>
	int[][] heroDate={
		new int[3]{20,20,20},
		new int[3]{14,13,13},
		new int[3]{10,10,10},
		new int[3]{18,18,14}
	};
	string[][] heroSkillKey={
		new string [4]{"heroSkill_0_0","heroSkill_0_1","heroSkill_0_2","heroSkill_0_3"},
		new string [4]{"heroSkill_1_0","heroSkill_1_1","heroSkill_1_2","heroSkill_1_3"},
		new string [4]{"heroSkill_2_0","heroSkill_2_1","heroSkill_2_2","heroSkill_2_3"},
		new string [4]{"heroSkill_3_0","heroSkill_3_1","heroSkill_3_2","heroSkill_3_3"}
	};
	/// <summary>
	/// One row per hero with four skill slots, paired with heroSkillKey by the same [hero][slot]
	/// indices.
	/// </summary>
	int[][] heroSkill={
		new int[4]{2,1,1,1},
		new int[4]{0,1,0,1},
		new int[4]{0,0,0,0},
		new int[4]{2,2,2,0}
	};
	
	//装备等级
	string[] equipLevKey={"equipLev_0","equipLev_1","equipLev_2","equipLev_3","equipLev_4"};
	//装备数量,其中0为武器
	string[] equipNumKey={"equipNum_0","equipNum_1","equipNum_2","equipNum_3","equipNum_4"};
	
	//金币，钻石数量金币
	string goldKey0="gold_0";
	string goldKey1="gold_1";
	string diamandKey0="diamand_0";
	string diamandKey1="diamand_1";
	//初始数值
	int goldNum0=855;
	int goldNum1=645;
	int diamandNum0=2;
	int diamandNum1=3;
	
	//体力
	string foodKey="food";
	/// <summary>
	/// Starting stamina; foodKeyNum1 is the stored maximum, and Awake compares the two before
	/// stamping the regen time.
	/// </summary>
	int foodKeyNum0=30;
	string foodMaxKey="foodMax";
	int foodKeyNum1=60;
	
	//体力自然恢复
	string timeDayLastKey="timeDayLast";
	string timeHourLastKey="timeHourLast";
	string timeMinuteLastKey="timeMinuteLast";
	string timeSecondLastKey="timeSecondsLast";
	
	//签到信息
	string signIfKey="signIf";
	string daysSignKey="daysSign";
	string signDayLastKey="signDayLast";
	
	//任务表
	string[][] missDateKey={
		new string[7]{"missDate_0_0","missDate_0_1","missDate_0_2","missDate_0_3","missDate_0_4","missDate_0_5","missDate_0_6"},
		new string[7]{"missDate_1_0","missDate_1_1","missDate_1_2","missDate_1_3","missDate_1_4","missDate_1_5","missDate_1_6"},
		new string[7]{"missDate_2_0","missDate_2_1","missDate_2_2","missDate_2_3","missDate_2_4","missDate_2_5","missDate_2_6"},
		new string[7]{"missDate_3_0","missDate_3_1","missDate_3_2","missDate_3_3","missDate_3_4","missDate_3_5","missDate_3_6"},
		new string[7]{"missDate_4_0","missDate_4_1","missDate_4_2","missDate_4_3","missDate_4_4","missDate_4_5","missDate_4_6"},
		new string[7]{"missDate_5_0","missDate_5_1","missDate_5_2","missDate_5_3","missDate_5_4","missDate_5_5","missDate_5_6"}
		};
	/// <summary>
	/// A 6-by-7 mission table stored cell by cell; only missDate_0_0 starts at 0 and every other
	/// cell starts at -1.
	/// </summary>
	int[][] missDate={
		new int[7]{0,-1,-1,-1,-1,-1,-1},
		new int[7]{-1,-1,-1,-1,-1,-1,-1},
		new int[7]{-1,-1,-1,-1,-1,-1,-1},
		new int[7]{-1,-1,-1,-1,-1,-1,-1},
		new int[7]{-1,-1,-1,-1,-1,-1,-1},
		new int[7]{-1,-1,-1,-1,-1,-1,-1}
		};
	string[] rihoGetKey={"rihoGet_0","rihoGet_1","rihoGet_2","rihoGet_3","rihoGet_4","rihoGet_5","rihoGet_6"};
	
	//可开发关卡
	string mapCanKey="mapCan";
	
	//成就表
	string[] achiLevKey={"achiLev_0","achiLev_1","achiLev_2","achiLev_3","achiLev_4","achiLev_5","achiLev_6","achiLev_7"};
	int[] achiLev={0,0,0,0,0,0,0,0};
	string[] achiDateKey={"achiDate_0","achiDate_1","achiDate_2","achiDate_3","achiDate_4","achiDate_5","achiDate_6","achiDate_7"};
	int [] achiDate={0,0,0,0,0,0,0,0};
	string achiDayLastKey="achiDayLast";
	
	string loadTextIdKey="loadTextId";
	string simTypeKey="simType";
	string gameCoinKey="gameCoin";
	string guideStepKey="guideStep";
	string payTypeKey="payType";
	
	string signOkKey="signOk";
	
	void Awake() {
		// GetInt returns the default 0 when the key is absent, so only a fresh save enters this
		// block; the flag is set first so the block never runs again.
		if(PlayerPrefs.GetInt("gameNumId_13",0)==0)
		{
			PlayerPrefs.SetInt("gameNumId_13",1);
			
			PlayerPrefs.SetInt(heroIdKey,heroId);
			for(int i=0;i<4;i++)
			{
				PlayerPrefs.SetInt(heroOpenKey[i],heroOpen[i]);
			}
					
			for(int i=0;i<4;i++)
			{
				for(int j=0;j<3;j++)
				{
					PlayerPrefs.SetInt(heroDateKey[i][j],heroDate[i][j]);
				}
			}
					
			for(int i=0;i<4;i++)
			{
				for(int j=0;j<4;j++)
				{
					PlayerPrefs.SetInt(heroSkillKey[i][j],heroSkill[i][j]);
				}
			}
			
			for(int i=0;i<5;i++)
			{
				PlayerPrefs.SetInt(equipLevKey[i],1);
				PlayerPrefs.SetInt(equipNumKey[i],0);
			}
			// Must follow the loop, which set every count to 0; this overwrites only the weapon's
			// count, giving 500 rounds.
			PlayerPrefs.SetInt(equipNumKey[0],500);//武器初始500子弹
			
			for(int i=0;i<7;i++)
			{
				PlayerPrefs.SetInt(rihoGetKey[i],0);
			}
			// Runs after the loop has set all seven rihoGet keys to 0, so only index 6 ends at -1.
			PlayerPrefs.SetInt("rihoGet_6",-1);
			
			PlayerPrefs.SetInt(goldKey0,goldNum0);
			PlayerPrefs.SetInt(goldKey1,goldNum1);
			PlayerPrefs.SetInt(diamandKey0,diamandNum0);
			PlayerPrefs.SetInt(diamandKey1,diamandNum1);
			
			PlayerPrefs.SetInt(foodKey,foodKeyNum0);
			PlayerPrefs.SetInt(foodMaxKey,foodKeyNum1);
			
			PlayerPrefs.SetInt(signIfKey,0);
			PlayerPrefs.SetInt(daysSignKey,0);
			// Stores yesterday's day-of-year; for example, on day 100 it writes 99.
			PlayerPrefs.SetInt(signDayLastKey,System.DateTime.Now.DayOfYear-1);
			
			// With the defaults 30 < 60 this is true, so the current time is stored as separate
			// day-of-year, hour, minute and second keys.
			if(foodKeyNum0<foodKeyNum1){
				PlayerPrefs.SetInt(timeDayLastKey,System.DateTime.Now.DayOfYear);
				PlayerPrefs.SetInt(timeHourLastKey,System.DateTime.Now.Hour);
				PlayerPrefs.SetInt(timeMinuteLastKey,System.DateTime.Now.Minute);
				PlayerPrefs.SetInt(timeSecondLastKey,System.DateTime.Now.Second);
			}
			
			for(int i=0;i<6;i++)
			{
				for(int j=0;j<7;j++)
				{
					PlayerPrefs.SetInt(missDateKey[i][j],missDate[i][j]);
				}
			}
			
			
			PlayerPrefs.SetInt(mapCanKey,mapCan);
			
			for(int i=0;i<8;i++)
			{
				PlayerPrefs.SetInt(achiLevKey[i],achiLev[i]);
				PlayerPrefs.SetInt(achiDateKey[i],achiDate[i]);
			}	
			PlayerPrefs.SetInt(achiDayLastKey,0);
			
			
			PlayerPrefs.SetInt(loadTextIdKey,0);
			PlayerPrefs.SetInt(simTypeKey,0);
			PlayerPrefs.SetInt(gameCoinKey,0);
			PlayerPrefs.SetInt(guideStepKey,0);
			PlayerPrefs.SetInt(payTypeKey,0);
		}
		// Outside the first-launch block, so signOk is reset to 0 on every launch.
		PlayerPrefs.SetInt(signOkKey,0);
		times=0;
		
	}
	void Start () {
	}
	
	
	/// <summary>
	/// The string is parsed as a whole number, so "1" gives full volume and "0" mutes; int.Parse
	/// throws on non-numeric text.
	/// </summary>
	void SetAudioVolume(string s)//设置游戏音效大小
	{
		AudioListener.volume = int.Parse(s);
	}
	/// <summary>
	/// Stores the parsed value, expected to be 1 or 0, under simType.
	/// </summary>
	void SetSimType(string s)//设置自动瞄准攻击 1 0
	{
		PlayerPrefs.SetInt(simTypeKey, int.Parse(s));
	}
	
	void FixedUpdate () {
		if(times<3)
		{
			times+=Time.deltaTime;
		}
		else
		{
			times=0;
			Application.LoadLevel("CoverScene");
		}
	}
}
