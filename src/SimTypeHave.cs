using UnityEngine;

/// <summary>
/// Hides this object by scaling it to zero whenever the stored simType is not 0.
/// </summary>
public class SimTypeHave : MonoBehaviour {

	private int simType;
	private string simTypeKey = "simType";

	// Use this for initialization
	void Start () {
		simType = PlayerPrefs.GetInt(simTypeKey,0);
		if(simType != 0){
			this.transform.localScale = new Vector3(0,0,0);
		}
	}
	
	// Update is called once per frame
	void Update () {
	
	}
}
