/*
 * Sets up one UI element once in Start, according to resType and the saved progress in
 * PlayerPrefs. The three mark types swap in sprite when the mission's score is at least 1.
 * hero_head and miss_name pick a sprite by the saved hero_Id or miss_Id index, and map_star dims
 * or hides the three star images by score. Nothing changes after Start.
 */
using UnityEngine;
using UnityEngine.UI;

public class LoadRes : MonoBehaviour {
	public enum ResType{mark_0,mark_1,mark_2,hero_head,miss_name,map_star};
	public ResType resType;
	public int mapId;
	public int missId;
	/// <summary>
	/// mark_0 sprite
	/// </summary>
	public Sprite sprite;
	public Sprite[] heroHeadSprite;
	public Sprite[] missNameSprite;
	public GameObject[] mapStar;
	/// <summary>
	/// Score keys for 6 maps of 7 missions each, indexed [mapId][missId]. mapId must be 0 to 5 and
	/// missId 0 to 6, or Start throws IndexOutOfRangeException.
	/// </summary>
	private string[][] missDateKey=new string[][]{new string[]{"missDate_0_0","missDate_0_1","missDate_0_2","missDate_0_3","missDate_0_4","missDate_0_5","missDate_0_6"},
			new string[]{"missDate_1_0","missDate_1_1","missDate_1_2","missDate_1_3","missDate_1_4","missDate_1_5","missDate_1_6"},
			new string[]{"missDate_2_0","missDate_2_1","missDate_2_2","missDate_2_3","missDate_2_4","missDate_2_5","missDate_2_6"},
			new string[]{"missDate_3_0","missDate_3_1","missDate_3_2","missDate_3_3","missDate_3_4","missDate_3_5","missDate_3_6"},
			new string[]{"missDate_4_0","missDate_4_1","missDate_4_2","missDate_4_3","missDate_4_4","missDate_4_5","missDate_4_6"},
			new string[]{"missDate_5_0","missDate_5_1","missDate_5_2","missDate_5_3","missDate_5_4","missDate_5_5","missDate_5_6"}};

	private string heroIdKey="hero_Id";
	private string missIdKey="miss_Id";

	/// <summary>
	/// Start this instance.
	/// </summary>
	void Start () {
	  switch(resType){
		  case  ResType.mark_0:
			// A missing key reads as 0, so an unplayed mission keeps the Image's current sprite.
			if(PlayerPrefs.GetInt(missDateKey[mapId][missId],0)>=1){
				gameObject.GetComponent<Image>().sprite=sprite;
			}
			break;
		  case  ResType.mark_1:
			if(PlayerPrefs.GetInt(missDateKey[mapId][missId],0)>=1){
				gameObject.GetComponent<Image>().sprite=sprite;
			}
			break;
		  case  ResType.mark_2:
			if(PlayerPrefs.GetInt(missDateKey[mapId][missId],0)>=1){
				gameObject.GetComponent<Image>().sprite=sprite;
			}
			break;
		  case  ResType.hero_head:
			// The saved index must lie within heroHeadSprite; with no saved value, element 0 is
			// shown.
			gameObject.GetComponent<Image>().sprite=heroHeadSprite[PlayerPrefs.GetInt(heroIdKey,0)];
			break;
		case  ResType.miss_name:
			// Overwrites the inspector missId with the mission saved by the level-select click, so
			// a saved 3 shows missNameSprite[3].
			missId=PlayerPrefs.GetInt(missIdKey,0);
			gameObject.GetComponent<Image>().sprite=missNameSprite[missId];
			break;
		case ResType.map_star:
			// Score 0 (unplayed) or -1 (locked) hides all three stars; 1 greys stars 2 and 3; 2
			// greys star 3; 3 or more leaves all lit.
			if((PlayerPrefs.GetInt(missDateKey[mapId][missId],0)<=0)){
				mapStar[0].GetComponent<RawImage>().color=new Color(1, 1, 1, 0);
				mapStar[1].GetComponent<RawImage>().color=new Color(1, 1, 1, 0);
				mapStar[2].GetComponent<RawImage>().color=new Color(1, 1, 1, 0);
			}
			else if(PlayerPrefs.GetInt(missDateKey[mapId][missId],0)==1){
				// Star 0 keeps the colour set on its RawImage; greyed stars use 0.33 grey at full
				// alpha.
				mapStar[1].GetComponent<RawImage>().color=new Color(0.33f, 0.33f, 0.33f, 1);
				mapStar[2].GetComponent<RawImage>().color=new Color(0.33f, 0.33f, 0.33f, 1);
			}
			else if(PlayerPrefs.GetInt(missDateKey[mapId][missId],0)==2){
				mapStar[2].GetComponent<RawImage>().color=new Color(0.33f, 0.33f, 0.33f, 1);
			}
			break;
	  }
	}
	
	/// <summary>
	/// Update this instance.
	/// </summary>
	void Update () {
	
	}
}
