/*
 * Clicking this UI element spawns the bullet prefab 1.5 units ahead of the player with the
 * player's rotation. It then pushes the bullet with a fixed world-space force that ignores which
 * way the player faces.
 */
using UnityEngine;
using UnityEngine.EventSystems;

public class BulletGo : MonoBehaviour , IPointerClickHandler {
	public GameObject bullet;
	public Transform player;
	
	private Vector3 playerV;
	// Use this for initialization
	void Start () {
		Debug.Log("BulletGo");
	}
	
	// Update is called once per frame
	void Update () {
	
	}

	void Fire(int i) {

		playerV = player.TransformPoint (Vector3.forward * 1.5f);//生成的子弹位置既角色的前方

		GameObject shot = Instantiate (bullet, playerV, player.rotation);

		Debug.Log ("player.rotation:" + player.rotation);
		
		shot.GetComponent<Rigidbody> ().AddForce (1000, 0, 1000);
	}

	public void OnPointerClick (PointerEventData eventData)
	{
		Fire (0);
	}
}
