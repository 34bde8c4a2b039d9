using UnityEngine;

public class FlagGet : MonoBehaviour {
    //GameDate脚本
    public GameObject CameraGameDate;
    private GameDate gameDate;

    //特殊，到达旗子胜利
    private int missId;
    private string missIdKey = "miss_Id";

	// Use this for initialization
	void Start () {
        gameDate = CameraGameDate.GetComponent<GameDate>();
        missId = PlayerPrefs.GetInt(missIdKey, 0);
    }
	
	// Update is called once per frame
	void Update () {
		
	}

    private void OnTriggerEnter(Collider other)
    {
        // Reaching the flag wins only in mission 4, and only for a collider tagged Player. missId
        // is read once at Start.
        if(missId == 4 && other.CompareTag("Player"))
        {
            Debug.Log("玩家进入旗子范围");
            gameDate.GameOk();
        }
    }
}
