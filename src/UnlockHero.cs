/*
 * On click, calls OpenHero on the HeroDate of the object named equipBoard_ plus the stored hero
 * id, then destroys destroyObj. The board is looked up once in Start, so it follows the id stored
 * at that time.
 */
using UnityEngine;
using UnityEngine.EventSystems;

public class UnlockHero : MonoBehaviour ,IPointerClickHandler{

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
		heroId = PlayerPrefs.GetInt(heroIdKey, 0);
		equipBoard.GetComponent<HeroDate>().OpenHero();
		Destroy(destroyObj);
	}
}
