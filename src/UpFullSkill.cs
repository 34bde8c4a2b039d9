/*
 * On click, calls LevelUpFull on the HeroDate of the object named equipBoard_ plus the hero id
 * stored when Start ran, then destroys destroyObj.
 */
using UnityEngine;
using UnityEngine.EventSystems;

public class UpFullSkill : MonoBehaviour ,IPointerClickHandler{

	private int heroId;
	private GameObject equipBoard;
	private string heroIdKey = "hero_Id";
	public GameObject destroyObj;

	// Use this for initialization
	void Start () {
		heroId = PlayerPrefs.GetInt(heroIdKey, 0);
		equipBoard = GameObject.Find("equipBoard_" + heroId);
	}
	
	// Update is called once per frame
	void Update () {
	
	}

	public void OnPointerClick(PointerEventData eventData){
		equipBoard.GetComponent<HeroDate>().LevelUpFull();
		Destroy(destroyObj);
	}
}
