/*
 * Fills a shop item's labels at Start. The amount gets a gold or diamond word chosen by buyType,
 * and the price gets a currency word, with both numbers set in the Inspector.
 */
using UnityEngine;
using UnityEngine.EventSystems;
using UnityEngine.UI;

public class BuyRes : MonoBehaviour {
	public enum BuyType{gold,diamond};
	public BuyType buyType;
	public int buyNum;
	public int postNum;
	public GameObject buyNumText;
	public GameObject postNumText;

	// Use this for initialization
	void Start () {
		switch(buyType){
		case BuyType.gold:
			buyNumText.GetComponent<Text>().text=buyNum+"金币";
			break;
		case BuyType.diamond:
			buyNumText.GetComponent<Text>().text=buyNum+"钻石";
			break;
		}
		 postNumText.GetComponent<Text>().text=postNum+"元";
	}
	
	// Update is called once per frame
	void Update () {
	
	}
}
