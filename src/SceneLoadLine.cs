/*
 * Fills a loading bar over about fifty physics steps and then opens the scene chosen by the stored
 * toScene value. A value of 0 opens the game scene named from the stored map and mission ids, and
 * 1 opens MapScene. Each start also shows the next loading tip in turn.
 */
using UnityEngine;
using UnityEngine.UI;

public class SceneLoadLine : MonoBehaviour {

	private int toSceneId = 0;
	private string toSceneKey = "toScene";
	private int mapId;
	private string mapIdKey = "map_Id";
	private int missId;
	private string missIdKey = "miss_Id";
	private int[] missN = {0,1,2,2,3,1,4};
	private float loadNum = 0;
	public GameObject loadText;
	private int loadTextId = 0;
	private string loadTextIdKey = "loadTextId";
	private string[] loadTextS = {
					"游戏加载中，不消耗流量",
					"wuli的小师妹，记得升级武器等级呦",
					"wuli的周星星同学，记得升级人物装备呦",
					"每天登录都有奖励，周星星童鞋在等你啊",
					"看看排行榜？亲，战斗力很关键啊",
					"是不是战斗力不够啊？就这么轻易的挂掉落了"
					};

	// Use this for initialization
	void Start () {
		toSceneId = PlayerPrefs.GetInt(toSceneKey, 0);
		// Starting at 0.02 and adding 0.02 per step, fillAmount comes to about 1 after 49 steps.
		loadNum = 0.02f;
		Time.timeScale = 1;

		loadTextId = PlayerPrefs.GetInt(loadTextIdKey, 0);
		// The tip counter saved in PlayerPrefs grows by one on each load, and the modulo cycles it
		// through the six tips.
		loadText.GetComponent<Text>().text = loadTextS[loadTextId % loadTextS.Length];
		loadTextId++;
		PlayerPrefs.SetInt(loadTextIdKey,loadTextId);
	}
	
	void FixedUpdate () {
		loadNum += 0.02f;
		this.gameObject.GetComponent<Image>().fillAmount = loadNum;

		if(loadNum >= 1){
			if(toSceneId == 0){
				mapId = PlayerPrefs.GetInt(mapIdKey, 0);
				missId = PlayerPrefs.GetInt(missIdKey, 0);
				Application.LoadLevel("GameScene_" + (mapId%3) + "_" + missN[missId]);
			}else if(toSceneId == 1){
				Application.LoadLevel("MapScene");
			}
		}
	}
}
