/*
 * Draws a minimap of NPCs, mission props and a flag around the player. Start gathers NPCs by the
 * tags NPC_0 to NPC_6, props when missId is 2 and the flag when missId is 4. FixedUpdate then
 * builds the signs in stages: one NPC group per tick from 30 to 36, props and flag on tick 40,
 * showing them on tick 45. From tick 47 it repeats every 50 ticks, moving each sign to its
 * target's x and z offset from the player and hiding targets whose HP is gone.
 */
using UnityEngine;
using UnityEngine.UI;

public class Radar : MonoBehaviour {
	public GameObject radarParent, npcSign, playerSign;
	/// <summary>
	/// Holds seven groups; Start replaces each array with the objects found for that group's tag.
	/// </summary>
	private GameObject[][] npcs = new GameObject[][] {new GameObject[20],new GameObject[20],new GameObject[20],new GameObject[20],new GameObject[20],new GameObject[20],new GameObject[20]};
	private GameObject player;
	private int[] npcArraysLength = new int[7];
	private int  propArraysLength;
	/// <summary>
	/// State per NPC: 0 is gone and hidden, 1 is alive, 2 is alive and running with its sign zoomed
	/// in.
	/// </summary>
	private int[][] npcAllType = new int[][] {new int[20],new int[20],new int[20],new int[20],new int[20],new int[20],new int[20]};
	private float[] playerXY = new float[2];
	private float[] npcXY = new float[2];
	private GameObject[][] signs = new GameObject[][] {new GameObject[20],new GameObject[20],new GameObject[20],new GameObject[20],new GameObject[20],new GameObject[20],new GameObject[20]};
	private GameObject[] propSigns = new GameObject[20];
	private GameObject[] props = new GameObject[20];
	private int[] propAllType = new int[20];
	string mapIdKey = "map_Id";
	string missIdKey = "miss_Id";
	private GameObject flagSign;
	private GameObject flag;
	private int mapId;
	private int missId;
	private int npcAllNum;
	private int timeUpdate;

	void Awake(){
		int heroId = PlayerPrefs.GetInt("hero_Id",0);
		// Found in Awake from the tag player_ plus the saved hero_Id, before Start and FixedUpdate
		// use it.
		player = GameObject.FindGameObjectWithTag("player_" + heroId);
	}
	
	void Start () {
		for (int i = 0; i < 7; i++) {
			npcs[i] = GameObject.FindGameObjectsWithTag("NPC_" + i);
			npcArraysLength[i] = npcs[i].Length;
			npcAllType[i] = new int[npcArraysLength[i]];
			signs[i] = new GameObject[npcArraysLength[i]];
		}
		for (int i = 0; i < 7; i++) {
			npcAllNum += npcArraysLength[i];
			for (int j = 0; j < npcArraysLength[i]; j++){
				npcAllType[i][j] = 1;
			}
		}

		mapId = PlayerPrefs.GetInt(mapIdKey,0);
		missId = PlayerPrefs.GetInt(missIdKey,0);
		if(missId == 2){
			// mapId 4 gives the tag Prop_2. When missId is not 2, propArraysLength stays 0 and
			// every prop loop does nothing.
			props = GameObject.FindGameObjectsWithTag("Prop_" + (mapId % 3 + 1));
			propArraysLength = props.Length;
			propAllType = new int[propArraysLength];
			propSigns = new GameObject[propArraysLength];
			for (int i = 0; i < propArraysLength; i++){
				propAllType[i] = 1;
			}
		}
		if(missId == 4){
			flag = GameObject.FindGameObjectWithTag("Flag");
		}
	}
 
//小雷达
	void FixedUpdate () {
		timeUpdate++;
		if(timeUpdate%2 == 0){
			// Copies the negated player yaw onto the flat radar sign every second tick.
			playerSign.transform.eulerAngles = new Vector3(0,0,-player.transform.eulerAngles.y);
		}
		if (timeUpdate >= 30 && timeUpdate <= 36) {
			// Tick 30 builds group 0 and tick 36 builds group 6, one group per tick.
			int type = timeUpdate - 30;
			int col = npcArraysLength[type];
			for (int j = 0; j < col; j++) {
				signs[type][j] = Instantiate(npcSign);
				signs[type][j].transform.parent = radarParent.transform;
				signs[type][j].transform.localScale = new Vector3(1,1,1);
				signs[type][j].GetComponent<NpcSignControl>().SetColor(Color.red);
				signs[type][j].GetComponent<NpcSignControl>().SetRingColor(Color.red);
				// Signs stay hidden until tick 45 enables them.
				signs[type][j].GetComponent<Image>().enabled = false;
			}
		}else if (timeUpdate == 40) {
			for (int i = 0; i < propArraysLength; i++) {
				propSigns[i] = Instantiate(npcSign);
				propSigns[i].transform.parent = radarParent.transform;
				propSigns[i].transform.localScale = new Vector3(1,1,1);
				propSigns[i].GetComponent<NpcSignControl>().SetColor(Color.green);
				propSigns[i].GetComponent<NpcSignControl>().SetRingColor(Color.green);
				propSigns[i].GetComponent<Image>().enabled = false;
			}
			if(missId == 4){
				flagSign = Instantiate(npcSign);
				flagSign.transform.parent = radarParent.transform;
				flagSign.transform.localScale = new Vector3(1,1,1);
				flagSign.GetComponent<NpcSignControl>().SetColor(Color.green);
				flagSign.GetComponent<NpcSignControl>().SetRingColor(Color.green);
				flagSign.GetComponent<Image>().enabled = false;
			}
		} else if (timeUpdate == 45) {
			for (int i = 0; i < 7; i++) {
				for (int j = 0; j < npcArraysLength[i]; j++) {
					if (npcAllType[i][j] >= 1) {
						signs[i][j].GetComponent<Image>().enabled = true;
					}
				}	
			}
			for (int i = 0; i < propArraysLength; i++) {
				propSigns[i].GetComponent<Image>().enabled = true;
				propSigns[i].GetComponent<NpcSignControl>().SetZoomIn(true);
			}
			if(missId == 4){
				flagSign.GetComponent<Image>().enabled = true;
				flagSign.GetComponent<NpcSignControl>().SetZoomIn(true);
			}
		} else if (timeUpdate%50 == 47) {
			playerXY[0] = player.transform.position.x;
			playerXY[1] = player.transform.position.z;
			
			for (int i = 0; i < 7; i++) {
				for (int j = 0; j < npcArraysLength[i]; j++) {
					if (npcAllType[i][j] >= 1) {
						// Once dead, an NPC is set to state 0 and is skipped in every later pass.
						if (npcs[i][j].GetComponent<NpcControl>().GetHpHave() == false) {
							npcAllType[i][j] = 0;
							signs[i][j].GetComponent<NpcSignControl>().SetZoomIn(false);
							signs[i][j].GetComponent<Image>().enabled = false;
						} else {
							// Zoom changes only on a switch between idle and running.
							if (npcAllType[i][j] == 1 && npcs[i][j].GetComponent<NpcControl>().GetRunning() == true) {
								npcAllType[i][j] = 2;
								signs[i][j].GetComponent<NpcSignControl>().SetZoomIn(true);
							} else if (npcAllType[i][j] == 2 && npcs[i][j].GetComponent<NpcControl>().GetRunning() == false) {
								npcAllType[i][j] = 1;
								signs[i][j].GetComponent<NpcSignControl>().SetZoomIn(false);
							}
							npcXY[0] = npcs[i][j].transform.position.x;
							npcXY[1] = npcs[i][j].transform.position.z;
							// The unscaled world offset in x and z becomes the sign's local x and
							// y, so one world unit is one local unit on the radar.
							signs[i][j].transform.localPosition = new Vector3((npcXY[0] - playerXY[0]), (npcXY[1] - playerXY[1]));
						}
					}
				}
			}
			for (int i = 0; i < propArraysLength; i++){
				if(propAllType[i] >= 1){
					if (props[i].GetComponent<PropControl>().getHpHave() == false) {
						propSigns[i].GetComponent<NpcSignControl>().SetZoomIn(false);
						propSigns[i].GetComponent<Image>().enabled = false;
						propAllType[i] = 0;
					} else {
						npcXY[0] = props[i].transform.position.x;
						npcXY[1] = props[i].transform.position.z;
						propSigns[i].transform.localPosition = new Vector3((npcXY[0] - playerXY[0]), (npcXY[1] - playerXY[1]));
					}
				}
			}
			// The flag sign is only moved, never hidden.
			if(missId == 4){
				npcXY[0] = flag.transform.position.x;
				npcXY[1] = flag.transform.position.z;
				flagSign.transform.localPosition = new Vector3((npcXY[0] - playerXY[0]), (npcXY[1] - playerXY[1]));
			}
		}
	}
}
