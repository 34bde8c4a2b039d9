/*
 * When clicked with a saved food value under 6, instantiates objCreate under objParent. Over the
 * next 10 physics steps it grows the new object's child named Board from zero to full scale.
 */
using UnityEngine;
using UnityEngine.EventSystems;

public class NeedBuyFood : MonoBehaviour,IPointerClickHandler
{
	public GameObject objCreate;
	public GameObject objParent;
	private string foodKey="food";
	private Transform board;
	private float s;
	private int timeUpdate=-1;
	private GameObject obj;
	public void OnPointerClick (PointerEventData eventData)
	{
		Debug.Log("体力不足");
		int foodNow = PlayerPrefs.GetInt(foodKey, 0);
		if (foodNow < 6) {
			obj = Instantiate(objCreate);
			obj.transform.parent = objParent.transform;
			obj.transform.localPosition = new Vector3 (0, 0, 0);
			obj.transform.localScale = new Vector3 (1, 1, 1);
			board = obj.transform.Find ("Board");
			board.localScale = new Vector3 (0, 0, 1);
			timeUpdate = 0;
		}
	}

	// Use this for initialization
	void Start ()
	{
	}
	
	void FixedUpdate () {
		if(timeUpdate>=0){
			timeUpdate++;
			// s rises by 0.1 per step, so Board reaches scale 1 on step 10. The animation stops
			// there and s resets for the next click.
			s+=0.1f;
			board.localScale=new Vector3(s,s,1);
			if(timeUpdate==10){
				timeUpdate=-1;
				s=0;
			}
		}
	}
}
