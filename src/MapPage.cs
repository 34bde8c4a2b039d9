using UnityEngine;

public class MapPage : MonoBehaviour {
	/// <summary>
	/// The page this.
	/// </summary>
	public GameObject pageThis;
	private int mapId;
	private string mapIdKey="map_Id";
	void Awake(){
		mapId=PlayerPrefs.GetInt(mapIdKey,0);
		setMapPage(mapId);
	}
	/// <summary>
	/// Start this instance.
	/// </summary>
	void Start () {
	
	}
	
	/// <summary>
	/// Update this instance.
	/// </summary>
	void Update () {
	
	}
	/// <summary>
	/// Sets the map page.
	/// </summary>
	/// <param name="i">The index.</param>
	public void setMapPage(int i){
		// Moves the page marker 60 units per map, e.g. map 2 sits at x = 120.
		pageThis.transform.localPosition=new Vector3((i*60),0,0);
	}
}
