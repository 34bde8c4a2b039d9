/*
 * An arrow button that slides the map strip one page of 1280 units left or right. Awake starts on
 * the furthest unlocked map (mapCan clamped to 0–5) and publishes it as map_Id. Each click reads
 * map_Id, steps it, stores it back and sets a target x of -mapId*1280. FixedUpdate then approaches
 * that target at 80 units per step, moving mapsPanel and mapsFrontPanel together. Both arrows
 * share map_Id, so the arrow clicked last owns the slide.
 */
using UnityEngine;
using UnityEngine.EventSystems;

public class MapMove : MonoBehaviour, IPointerClickHandler{
	public enum Forword{left,right};
	public Forword forword;
	public GameObject mapsPanel;
	public GameObject mapsFrontPanel;
	public GameObject mapPagePanel;
	private float moveSp=80;
	private int mapId;
	private int mapCan;
	private bool go;
	private float xNow;
	private float xTarger;
	private string mapIdKey="map_Id";
	private string mapCanKey="mapCan";
	void Awake(){
		mapCan=PlayerPrefs.GetInt(mapCanKey,0);
		mapCan=Mathf.Clamp(mapCan,0,5);
		mapId=mapCan;
		Debug.Log("mapCan "+mapCan);
		// Example: mapCan 2 starts both panels at x -2560.
		xNow=-mapId*1280;
		xTarger=xNow;
		PlayerPrefs.SetInt(mapIdKey,mapId);
	}
	/// <summary>
	/// Start this instance.
	/// </summary>
	void Start () {
		mapsPanel.transform.localPosition=new Vector3(xNow,0,0);
		mapsFrontPanel.transform.localPosition=new Vector3(xNow,0,0);
	}
	
	/// <summary>
	/// Fixeds the update.
	/// </summary>
	void FixedUpdate () {
		// The other arrow has since changed the saved map, so its slide takes over from this one.
		if(mapId!=PlayerPrefs.GetInt(mapIdKey,0)){
			go=false;
		}
		if(go){
			// Steps that pass the target are clamped to it; a full page takes 1280/80 = 16 steps.
			if(xNow>xTarger){
				xNow-=moveSp;
				if(xNow<xTarger){
					xNow=xTarger;
					go=false;
				}
			}
			else if(xNow<xTarger){
				xNow+=moveSp;
				if(xNow>xTarger){
					xNow=xTarger;
					go=false;
				}
			}
			else{
				go=false;
			}
			mapsPanel.transform.localPosition=new Vector3(xNow,0,0);
			mapsFrontPanel.transform.localPosition=new Vector3(xNow,0,0);
		}
	}
	
	/// <summary>
	/// 点击响应
	/// </summary>
	/// <param name="eventData">Event data.</param>
	public void OnPointerClick(PointerEventData eventData) {
	  switch(forword){
		  case Forword.left:
			mapId=PlayerPrefs.GetInt(mapIdKey,0);
			if(mapId>0){
				mapId--;
				setMapPage(mapId);
				PlayerPrefs.SetInt(mapIdKey,mapId);
				go=true;
				// The slide starts from the panel's actual position, so a click during a slide
				// continues from wherever the panel stopped.
				xNow=mapsPanel.transform.localPosition.x;
				xTarger=-mapId*1280;
			}
			break;
		  case Forword.right:
			mapId=PlayerPrefs.GetInt(mapIdKey,0);
			// The upper bound of 5 gives six pages, 0 to 5.
			if(mapId<5){
				mapId++;
				setMapPage(mapId);
				PlayerPrefs.SetInt(mapIdKey,mapId);
				go=true;
				xNow=mapsPanel.transform.localPosition.x;
				xTarger=-mapId*1280;
			}
			break;
	  }
	}
	/// <summary>
	/// 根据mapid改变页面缺点图片
	/// </summary>
	/// <param name="i">The index.</param>
	private void setMapPage(int i){
		// mapPagePanel must carry a MapPage component, which moves its marker to x = i*60.
		mapPagePanel.GetComponent<MapPage>().setMapPage(i);
	}
}
