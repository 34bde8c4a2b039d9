using UnityEngine;

public class MapLuck : MonoBehaviour {
	private string mapCanKey="mapCan";
	private int mapCan;
	public int mapId;
	
	/// <summary>
	/// Start this instance.
	/// </summary>
	void Start () {
		mapCan=PlayerPrefs.GetInt(mapCanKey,0);
		// Maps up to the unlocked index hide their lock by scaling it to zero.
		if(mapId<=mapCan){
			transform.localScale=new Vector3(0,0,0);
		}
	}
	
	/// <summary>
	/// Update this instance.
	/// </summary>
	void Update () {
	
	}
}
