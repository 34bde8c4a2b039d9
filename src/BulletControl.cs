/*
 * Drives a player projectile of one of four kinds. Bullet_1 also detonates on its own after 14
 * physics steps, counted in FixedUpdate. OnTriggerStay resolves the first contact with ground, an
 * enemy tagged seeNpc, or a house. It spawns the impact effect and adds a second blast for the
 * explosive kinds. Enemies take damage from the saved hero attack and the kind's equipment level.
 * It then sets hit and destroys the projectile.
 */
using UnityEngine;

public class BulletControl : MonoBehaviour {
    public enum BulletType { Bullet_0,Bomb,Bullet_1,Bullet_fire}

    public BulletType bulletType;

    /// <summary>
    /// Attack value, reloaded from hero_App on every enemy hit.
    /// </summary>
    private int App;
	
	private string[] equipLevKey = {"equipLev_0","equipLev_1","equipLev_2","equipLev_3","equipLev_4"};
	private string heroAppKey = "hero_App";
	private string seeNpcTag = "seeNpc";
	private string GroundTag = "Ground";
    private string FangZiTag = "FangZi";

    public GameObject blowPart;//子弹爆炸特效
    public GameObject blowPart2;//手雷爆炸特效

    /// <summary>
    /// Counts FixedUpdate calls for the Bullet_1 timer.
    /// </summary>
    private int timeUpdate;
    private bool hit;

    // Use this for initialization
    void Start () {

    }

    void FixedUpdate()
    {
        if (bulletType == BulletType.Bullet_1)
        {
            timeUpdate++;
            // Fires once, at exactly 14; destroying the object ends any further counting.
            if (timeUpdate == 14)
            {//爆炸范围大小
                var blash1 = Instantiate(blowPart2, transform.position, transform.rotation);
                Destroy(blash1, 2.0f);//爆炸时长

                var blash = Instantiate(blowPart, transform.position, transform.rotation);
                Destroy(blash, 2.0f);

                Destroy(gameObject);
            }
        }
    }

    /// <summary>
    /// OnTriggerStay can fire more than once before Destroy takes effect at the end of the frame,
    /// so a shot that has hit ignores later contacts and applies its damage once.
    /// </summary>
    void OnTriggerStay(Collider other)
    {
        if (hit)
        {
            return;
        }
        if (other.CompareTag(GroundTag))
        {
            // On the ground only Bomb and Bullet_1 add the blowPart2 blast; every kind gets
            // blowPart below.
            switch(bulletType){
			case BulletType.Bullet_0:
                Debug.Log("子弹打到地上");
                break;
			case BulletType.Bomb:
                Debug.Log("手雷打到地上");
                var blash3 = Instantiate(blowPart2, transform.position, transform.rotation);
                Destroy(blash3, 2.0f);
                break;
			case BulletType.Bullet_1:
                Debug.Log("火箭弹打到地上");
                var blash4 = Instantiate(blowPart2, transform.position, transform.rotation);
                Destroy(blash4, 2.0f);
                break;
			case BulletType.Bullet_fire:
                Debug.Log("火焰弹打到地上");
                break;
			}

            var blash = Instantiate(blowPart, transform.position, transform.rotation);
            Destroy(blash, 2.0f);
            hit = true;
            Destroy(gameObject);
        }
        else if (other.CompareTag(seeNpcTag))
        {
            NpcControl otherScript = other.GetComponent<NpcControl>();

            // Damage is App × kind multiplier × (1 + 0.1 per equipment level), truncated to int;
            // with App 10 and level 5: Bullet_0 15, Bomb 135, Bullet_1 270, Bullet_fire 16 (16.5
            // truncated).
            App = PlayerPrefs.GetInt(heroAppKey, 0);
            switch(bulletType){
			case BulletType.Bullet_0:
                Debug.Log("子弹打到敌人");
                // Each kind reads its own equipment key: indexes 0, 2, 3 and 4.
                int equipLev0 = PlayerPrefs.GetInt(equipLevKey[0], 0);
                otherScript.DecHP((int)(App * (1 + 0.1f * equipLev0)));
                break;
			case BulletType.Bomb:
                Debug.Log("手雷打到敌人");
                int equipLev2 = PlayerPrefs.GetInt(equipLevKey[2], 0);
                otherScript.DecHP((int)(App * 9 * (1 + 0.1f * equipLev2)));
                break;
			case BulletType.Bullet_1:
                Debug.Log("火箭弹打到敌人");
                int equipLev3 = PlayerPrefs.GetInt(equipLevKey[3], 0);
                otherScript.DecHP((int)(App * 18 * (1 + 0.1f * equipLev3)));

                var blash1 = Instantiate(blowPart2, transform.position, transform.rotation);
                Destroy(blash1, 2.0f);
                break;
			case BulletType.Bullet_fire:
                Debug.Log("火焰弹打到敌人");
                int equipLev4 = PlayerPrefs.GetInt(equipLevKey[4], 0);
                otherScript.DecHP((int)(App * 1.1f * (1 + 0.1f * equipLev4)));
                break;
			}

            var blash = Instantiate(blowPart, transform.position, transform.rotation);
            Destroy(blash, 2.0f);

            hit = true;
            Destroy(gameObject);
        }
        else if (other.CompareTag(FangZiTag) ||
             other.transform.root.tag == FangZiTag)
        {
            // Created before the switch so that the fire case can enlarge this same effect.
            var blash = Instantiate(blowPart, transform.position, transform.rotation);
            Destroy(blash, 2.0f);
			switch(bulletType){
			case BulletType.Bullet_0:
				Debug.Log ("子弹打到房子");
				break;
			case BulletType.Bomb:
				Debug.Log("手雷打到房子");
				var blash3 = Instantiate(blowPart2, transform.position, transform.rotation);
				Destroy(blash3, 2.0f);
				break;
			case BulletType.Bullet_1:
				Debug.Log("火箭弹打到房子");
				var blash4 = Instantiate(blowPart2, transform.position, transform.rotation);
				Destroy(blash4, 2.0f);
				break;
			case BulletType.Bullet_fire:
				Debug.Log("火焰弹打到房子");
				// Fire hits on a house show the impact effect at a fixed scale of 3.
				blash.transform.localScale = new Vector3(3, 3, 3);
				break;
			}
            hit = true;
            Destroy(gameObject);
        }
    }
}
