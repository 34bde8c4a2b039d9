using UnityEngine;

public class CloseAbout : MonoBehaviour {
	public int noCloseId;//不能关闭自己的序号
	private	string simTypeKey="simType";

	// Use this for initialization
	void Start () {
		// The panel stays visible only when simType equals noCloseId; otherwise it is shrunk to
		// zero.
		if(PlayerPrefs.GetInt(simTypeKey,0)!=noCloseId){
			transform.localScale=new Vector3(0,0,1);
			Debug.Log("关于关闭");
		}
	}
	
	// Update is called once per frame
	void Update () {
	
	}
}
