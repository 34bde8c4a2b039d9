/*
 * Keeps the chosen hero and follows it. Start destroys the player_0–3 objects that don't match
 * hero_Id, retags the kept one as Player and moves it to heroBorn. FixedUpdate holds the camera 13
 * up and 12 behind on z unless setPause(true) is in effect.
 */
using UnityEngine;

public class CameraMove : MonoBehaviour {


	private Transform player;//一直攻击跟随主角
	private int heroId;
	private bool pause = false;

	public GameObject heroBorn;

	// Use this for initialization
	void Start () {

		heroId = PlayerPrefs.GetInt ("hero_Id", 0);
		print ("英雄ID " + heroId);
		for (int i = 0; i < 4; i++) {
			if(heroId != i){
				Destroy(GameObject.FindGameObjectWithTag("player_"+i));
			}
		}
		player = GameObject.FindGameObjectWithTag("player_"+heroId).transform;
		
		player.tag = "Player";
		player.position = heroBorn.transform.position;
	}
	
	// Update is called once per frame
	void FixedUpdate () {
		if (!pause) {
			transform.position = new Vector3 (player.position.x, 13, player.position.z - 12);
		}
	}

	public void setPause(bool b){
		pause = b;
	}
}
