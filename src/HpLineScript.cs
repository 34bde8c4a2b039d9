/*
 * Drives the health bar. AddHp changes the stored hit points and sets a target fill, and
 * FixedUpdate moves the shown fill toward that target: it rises at a rate set by the equipLev_1
 * level and falls by 0.015 per tick. It also flashes a blood image after damage, plays a
 * low-health voice once, and calls GameDate.GameOver at zero.
 */
using UnityEngine;
using UnityEngine.UI;

public class HpLineScript : MonoBehaviour {
	private float addHpSp;
	public GameObject CameraGameDate;
	private GameDate gameDate;
	private string[] equipLevKey = {"equipLev_0", "equipLev_1", "equipLev_2", "equipLev_3"};
	private int heroHpMax;
	private int heroHp;
	private string heroHpKey = "hero_Hp";
	private float hpX;
	private float hpXTemp;
	private int timeUpdate = 100;
	private bool lowHpSpoken;
	
	public GameObject BloodImage;
	
	void Awake () {
		gameDate = CameraGameDate.GetComponent<GameDate>();
	}
	void Start () {
		// hero_Hp was written by GameDate.Awake, so here it serves as the maximum.
		heroHpMax = PlayerPrefs.GetInt (heroHpKey, 0);
		heroHp = heroHpMax;
		Debug.Log ("生命最大值 " + heroHpMax);

		hpX = 1f;
		hpXTemp = 1f;

		//回复速度
		int _equipLev = PlayerPrefs.GetInt (equipLevKey [1], 0);
		// Level 4 gives 0.005 + 0.002 = 0.007 fill per tick.
		addHpSp = 0.005f + 0.0005f * _equipLev;
	}

	void FixedUpdate (){
		if (hpXTemp > hpX) {
			hpX += addHpSp;
			if(hpX > hpXTemp){
				hpX = hpXTemp;
			}
			SetHp(hpX);
		} else if (hpXTemp < hpX) {
			hpX -= 0.015f;
			if(hpX < hpXTemp){
				hpX = hpXTemp;
			}
			SetHp(hpX);
		}

		// Damage restarts timeUpdate at 0: the image shows at ticks 1 and 41 and hides at 21 and
		// 61. A new flash can only start once the count passes 100.
		timeUpdate ++;
		if (timeUpdate == 1) {
			BloodImage.SetActive (true);
		} else if (timeUpdate == 21) {
			BloodImage.SetActive (false);
		}else if (timeUpdate == 41) {
			BloodImage.SetActive (true);
		}else if (timeUpdate == 61) {
			BloodImage.SetActive (false);
		}
	}
	private void SetHp(float f){
		gameObject.GetComponent<Image> ().fillAmount = f;
	}
	//掉血
	public void Hit(int i){
		AddHp (-i);
	}

	//减少或增加生命值
	public void AddHp(int i){
		heroHp = heroHp + i;
		if (heroHp <= 0) {
			gameDate.GameOver();
		}
		heroHp = Mathf.Clamp(heroHp, 0, heroHpMax);
		PlayerPrefs.SetInt (heroHpKey, heroHp);

		float _x = heroHp;
		hpXTemp = _x / heroHpMax;
		hpXTemp = Mathf.Clamp01 (hpXTemp);
		
		//hp < 30%时 说话
		if (!lowHpSpoken && hpXTemp < 0.3f) {
			lowHpSpoken = true;
			GameObject _voice = GameObject.Find ("Voice");
			_voice.GetComponentInChildren<PlayerSpeak> ().Speak (4);
		}

		if (i < 0) {
			if(timeUpdate > 100){
				timeUpdate = 0;
			}
		}
	}
	//增加或减少生命值 float
	public void AddHp(float i){
		// Adds a fraction of the maximum, cut to hundredths: with a maximum of 300, an input of
		// 0.25 adds 75.
		heroHp += heroHpMax * (int)(i * 100) / 100;
		heroHp = Mathf.Clamp(heroHp, 0, heroHpMax);
		PlayerPrefs.SetInt (heroHpKey, heroHp);

		hpXTemp = hpXTemp + i;
		hpXTemp = Mathf.Clamp01 (hpXTemp);
		// The low-health voice re-arms only once the bar is above 60%.
		if (lowHpSpoken) {
			if(hpXTemp > 0.6f){
				lowHpSpoken = false;
			}
		}
	}
}
