/*
 * Loads a scene when the object is clicked, picked by the toScene value set on the component.
 * toLoadMap stores 1 and ToGame stores 0 under the toScene key before opening LoadScene; this is
 * the value SceneLoadLine reads to choose its next scene. A toMain button with chooseMiss set
 * first stores its own missId. toGame opens the game scene named from the stored map and mission
 * ids.
 */
using UnityEngine;
using UnityEngine.EventSystems;

public class SceneToScene : MonoBehaviour,IPointerClickHandler {

	public enum ToScene{toMap,toGame,toMain,toEquip,toCover,toLoadMap};//场景信号值
	public ToScene toScene;

	private int mapId;
	private string toSceneKey = "toScene";
	private string mapIdKey = "map_Id";

	public bool chooseMiss = false;
	public int missId;
	private string missIdKey = "miss_Id";

	/// <summary>
	/// Turns a mission id into the scene suffix: ids 2 and 3 both give 2, and ids 1 and 5 both give
	/// 1.
	/// </summary>
	private int[] missN = {0,1,2,2,3,1,4};

	private string sceneName;

	// Use this for initialization
	void Start () {
	
	}
	
	// Update is called once per frame
	void Update () {
	
	}

	public void OnPointerClick(PointerEventData eventData){
		if(toScene == ToScene.toMap){
			Application.LoadLevel("MapScene");
		}else if(toScene == ToScene.toLoadMap){
			PlayerPrefs.SetInt(toSceneKey, 1);
			Application.LoadLevel("LoadScene");
		}else if(toScene == ToScene.toMain){
			if(chooseMiss){
				PlayerPrefs.SetInt(missIdKey, missId);
			}
			Application.LoadLevel("MainScene");
		}else if(toScene == ToScene.toGame){
			mapId = PlayerPrefs.GetInt(mapIdKey, 0);
			missId = PlayerPrefs.GetInt(missIdKey, 0);
			// As in SceneLoadLine, six maps share three scene sets, so mapId is taken modulo 3.
			sceneName = "GameScene_" + (mapId%3) + "_" + missN[missId];
			Application.LoadLevel(sceneName);
		}else if(toScene == ToScene.toEquip){
			Application.LoadLevel("EquipScene");
		}else if(toScene == ToScene.toCover){
			Application.LoadLevel("CoverScene");
		}
	}

	public void ToGame(){
		PlayerPrefs.SetInt(toSceneKey, 0);
		Application.LoadLevel("LoadScene");
	}
}
