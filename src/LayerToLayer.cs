/*
 * A click snaps inLayer to face right. Then, each physics step, outLayer turns toward facing left
 * and inLayer back to identity, at up to 6 degrees per step, until inLayer's angles reach zero.
 * When chooseMiss is set, the click also saves mapId and missId to PlayerPrefs, where MapMove and
 * LoadRes read them under the same keys.
 */
using UnityEngine;
using UnityEngine.EventSystems;

public class LayerToLayer : MonoBehaviour, IPointerClickHandler{
	public Transform outLayer;
	public Transform inLayer;
	private bool go;
	/// <summary>
	/// 是否的关卡选择的界面控制
	/// </summary>
	public bool chooseMiss;
	public int mapId;
	public int missId;
	private string mapIdKey="map_Id";
	private string missIdKey="miss_Id";

	/// <summary>
	/// Start this instance.
	/// </summary>
	void Start () {
		go=false;
	}
	
	/// <summary>
	/// Fixeds the update.
	/// </summary>
	void FixedUpdate () {
		
		if(go){
			outLayer.rotation=Quaternion.RotateTowards(outLayer.rotation,Quaternion.LookRotation(Vector3.left),6);	
			inLayer.rotation=Quaternion.RotateTowards(inLayer.rotation,Quaternion.identity,6);
			if(inLayer.rotation.eulerAngles==Vector3.zero){
				go=false;
				Debug.Log("go=false");
			}
		}
	}
	
	/// <summary>
	/// 点击时的响应
	/// </summary>
	/// <param name="eventData">Event data.</param>
	public void OnPointerClick(PointerEventData eventData){
		// The 360-degree limit makes this an immediate snap of 90 degrees about y, which
		// FixedUpdate undoes in 15 steps of 6 degrees.
		inLayer.rotation=Quaternion.RotateTowards(inLayer.rotation,Quaternion.LookRotation(Vector3.right),360);
		go=true;
		if(chooseMiss){
			PlayerPrefs.SetInt(mapIdKey,mapId);
			PlayerPrefs.SetInt(missIdKey,missId);
			// The values are read back here only to log what was stored.
			var m=PlayerPrefs.GetInt(mapIdKey,0);
			var k=PlayerPrefs.GetInt(missIdKey,0);
			Debug.Log("map "+m+",miss "+k);
		}
		
	}
	public void exitGame(){
	 	Application.Quit();
	}
}
