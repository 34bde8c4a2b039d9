/*
 * On click, calls LevelUpFull on the EquipDate of the object named e_ plus the equip id stored
 * when Start ran, then destroys destroyObj.
 */
using UnityEngine;
using UnityEngine.EventSystems;

public class UpFullEquip : MonoBehaviour ,IPointerClickHandler{

	private int chooseId;
	private GameObject equipBoard;
	private string equipKey = "equip_Id";
	public GameObject destroyObj;

	// Use this for initialization
	void Start () {
		chooseId = PlayerPrefs.GetInt(equipKey, 0);
		equipBoard = GameObject.Find("e_" + chooseId);
	}

	public void OnPointerClick(PointerEventData eventData){
		equipBoard.GetComponent<EquipDate>().LevelUpFull();
		Destroy(destroyObj);
	}

	// Update is called once per frame
	void Update () {
	
	}
}
