/*
 * When pack rihoId is already owned, moves this object to the buy button's position and shrinks
 * the button to zero scale, so this object takes the button's place.
 */
using UnityEngine;

public class RihoGetBeen : MonoBehaviour {
	public GameObject buyButton;
	private string[] rihoGetKey=new string[]{"rihoGet_0","rihoGet_1","rihoGet_2","rihoGet_3","rihoGet_4","rihoGet_5","rihoGet_6"};
	public int rihoId;
	
	/// <summary>
	/// Start this instance.
	/// </summary>
	void Start () {
		// rihoId must be 0 to 6. A missing key reads 0 and leaves the buy button showing.
		if(PlayerPrefs.GetInt(rihoGetKey[rihoId],0)>0){
			transform.localPosition=buyButton.transform.localPosition;
			buyButton.transform.localScale=new Vector3(0,0,0);
		}
	}
	
	/// <summary>
	/// Update this instance.
	/// </summary>
	void Update () {
	
	}
}
