using UnityEngine;

/// <summary>
/// Removes destroyObj once pack rihoId is owned; rihoId must be 0 to 6.
/// </summary>
public class RihoHave : MonoBehaviour {
	public int rihoId;
	public GameObject destroyObj;
	private string[] rihoGetKey=new string[]{"rihoGet_0","rihoGet_1","rihoGet_2","rihoGet_3","rihoGet_4","rihoGet_5","rihoGet_6"};
	
	
	void Awake(){
		
	}
	/// <summary>
	/// Start this instance.
	/// </summary>
	void Start () {
		if(PlayerPrefs.GetInt(rihoGetKey[rihoId],0)>0){
			Destroy(destroyObj);
		}
	}
	
	/// <summary>
	/// Update this instance.
	/// </summary>
	void Update () {
	
	}
}
