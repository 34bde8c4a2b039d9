/*
 * Drives the player tank. It reads hero and equipment levels from PlayerPrefs once to fix the move
 * speed and the launch impulses, and its public methods are the controls for moving, turning,
 * animating and firing. PlayerSeeCollider sets the shared Seeing flag through SetSee; while it is
 * set, SetPlayerRotate skips its turn and SetPlayerSeeingRotate aims at the target instead. Super
 * mode swaps in a turreted tank with its own camera and UI for a fixed number of physics steps,
 * and it changes how movement and turning read their input. Every public method except GameOk,
 * GameOver, SetSee, FireFire, SoundFire and setSuperMode does nothing once gameOkOrOver is true.
 */
using UnityEngine;

public class PlayerControl : MonoBehaviour {

	int heroId; 

	/// <summary>
	/// Last muzzle point, written by every Fire case and by SuperFire and read by FireFire and
	/// SoundFire.
	/// </summary>
	Vector3 playerV;

	/// <summary>
	/// Last shot rotation, kept between calls because FireFire and SoundFire spawn at it; only gun
	/// cases 0 and 4 of Fire update it, so after a bomb or rocket it still holds the previous gun
	/// shot's rotation.
	/// </summary>
	Quaternion bulletQ;


	float speed;

	public GameObject Gun;
	
	public GameObject Rocket;
	
	public GameObject Bullet;
	
	public GameObject Bullet_1;
	
	public GameObject Bullet_fire;
	
	public GameObject Sound_fireGo;
	
	public GameObject Bomb;
	
	public GameObject BigBullet;

	public GameObject blowPart;

	public bool gameOkOrOver;

	private bool Seeing;

	private Animator thisAnimator;
	
	private int timeUpdate;
	
	//超级模式
	private bool superMode;
	private int timeUpdateSuper;
	public GameObject superTank;
	public GameObject superTankGunTower;
	public GameObject heroCamera;


	string[] equipLevKey = new string[4]{ "equipLev_0", "equipLev_1", "equipLev_2", "equipLev_3" };

	/// <summary>
	/// Launch impulses: index 0 for gun shells, 1 for bombs and 2 for rockets, filled in Start from
	/// equipment levels.
	/// </summary>
	float[] fireA=new float[3];

    string[] heroDateSpeedKey = new string[4] { "hero_0_Sp", "hero_1_Sp", "hero_2_Sp", "hero_3_Sp" };
	
	void Awake () {
		thisAnimator = GetComponent<Animator>();

		heroId = PlayerPrefs.GetInt ("hero_Id", 0);

        // Speed per move call comes from the chosen hero's saved speed level L: L=0 gives 0.01*17
        // = 0.17, and L=10 gives 0.01*(1+17) = 0.18. The saved hero_Id must be 0 to 3 to index the
        // key array.
        speed = 0.01f * (PlayerPrefs.GetInt(heroDateSpeedKey[heroId], 0) * 0.1f+17);
	}
	

	void Start () {
		Seeing = false; 


		//初始化
		Rocket.GetComponent<Renderer>().enabled=false;

		//设置武器
		int gunLev = PlayerPrefs.GetInt (equipLevKey[0], 0);
		// Each level adds a fixed step to a base impulse: gun level 5 gives 4.5, bomb level 5
		// gives 18 and rocket level 5 gives 40.
		fireA [0] = gunLev * 0.1f + 4;

		int bombLev = PlayerPrefs.GetInt (equipLevKey[2], 0);
		fireA [1] = bombLev * 0.4f + 16;

		int rocketLev = PlayerPrefs.GetInt (equipLevKey[3], 0);
		fireA [2] = rocketLev * 0.8f + 36;

        Debug.Log("fireA[0] " + fireA[0]);
        Debug.Log("fireA[1] " + fireA[1]);
        Debug.Log("fireA[2] " + fireA[2]);
    }
	
	void FixedUpdate () {	

		timeUpdate++;


		// Speak(0) plays once, 100 fixed steps after start, which is 2 s at Unity's default 0.02 s
		// step.
		if(timeUpdate==100){
			GetComponentInChildren<PlayerSpeak>().Speak(0);
		}

		//超级坦克
		if (superMode) { 
			// Counts down one per fixed step from the value set in setSuperMode; reaching zero
			// calls setSuperMode(false) to restore the normal tank and UI.
			if (timeUpdateSuper > 0) {
				timeUpdateSuper--;
				if (timeUpdateSuper <= 0) {
					setSuperMode (false);
				}
			}

			// With no target locked, the turret drifts back to the hull heading at up to 1 degree
			// per step; while a target is locked, SetPlayerSeeingRotate owns the turret's
			// rotation.
			if (!Seeing) {
				superTankGunTower.transform.rotation=Quaternion.RotateTowards (
					superTankGunTower.transform.rotation,
					this.transform.rotation,
					1);
			}

		}

	}

	public void SetAnimater(int i){

		if (!gameOkOrOver) {

			// Index 0 falls through to case 1, so both of those show the Gun model, while every
			// other listed index hides it. An index outside 0 to 5 changes no renderer but still
			// reaches the animator.
			switch (i) {
			//跑
			case 2:
				Gun.GetComponent<Renderer>().enabled=false;
				Rocket.GetComponent<Renderer>().enabled=false;
				
				break;
			//射击-枪
			case 0:

			//射击-浮炮
			case 1:

				Gun.GetComponent<Renderer>().enabled=true;
				Rocket.GetComponent<Renderer>().enabled=false;

				break;

			//射击-火箭
			case 3:
				Gun.GetComponent<Renderer>().enabled=false;
				Rocket.GetComponent<Renderer>().enabled=true;
				break;

			//游戏失败
			case 4:
				Gun.GetComponent<Renderer>().enabled=false;
				Rocket.GetComponent<Renderer>().enabled=false;
				break;
			//游戏胜利
			case 5:
				Gun.GetComponent<Renderer>().enabled=false;
				Rocket.GetComponent<Renderer>().enabled=false;

				break;

			}



			// The Animator's index parameter is also written by GameOk and GameOver.
			thisAnimator.SetInteger("index",i);

		}

	}

	public void SetAnimaterGameOk(bool b){
		if (!gameOkOrOver) {
	
			thisAnimator.SetBool("gameOk",b);
		}
	}

	public void SetAnimaterRun(bool b){
		if (!gameOkOrOver) {
			
			thisAnimator.SetBool("run",b);
		}
	}

	public void GameOk(){
		// Unlike SetAnimater, this ignores gameOkOrOver and leaves the Gun and Rocket renderers as
		// they are.
		thisAnimator.SetInteger("index",5);
		GetComponentInChildren<PlayerSpeak>().Speak(2);
	}



	public void GameOver(){
		thisAnimator.SetInteger("index",4);
		GetComponentInChildren<PlayerSpeak>().Speak(1);
	}
	
	public void SetPlayerPosition(Vector3 runForward){
		if (!gameOkOrOver) {
			// Super mode drives like a tank: only the z input moves the tank, along the hull's own
			// forward axis at 3/4 speed, which is 0.1275 per unit of input at the base 0.17.
			// Normal mode moves along world x and z directly.
			if(superMode){
				//超级虎速度慢
				transform.Translate (0f, 0f , runForward.z * speed*3/4,Space.Self);
			}else{
				transform.Translate (runForward.x * speed, 0f , runForward.z * speed,Space.World);
			}
		}
	}

	public void SetPlayerRotate(Vector3 runForward){
		if (!gameOkOrOver) {
			if (!Seeing) {
				// Super mode treats x as steering and adds it in degrees to the yaw on each call;
				// normal mode turns toward the input direction by at most 30 degrees per call.
				if(superMode){
					transform.eulerAngles = new Vector3(
						transform.eulerAngles.x,
						transform.eulerAngles.y+runForward.x,
						transform.eulerAngles.z);
				}else{
					transform.rotation = Quaternion.RotateTowards (
						transform.rotation,
						Quaternion.LookRotation (runForward),
						30);
				}
			} 
		}
	}

	//观察
	public void SetPlayerSeeingRotate(Vector3 runForward){
		if (!gameOkOrOver) {

			if(Seeing){
				if(!superMode){
					// In normal mode the hull itself turns to face the target; in super mode only
					// the turret moves, at 1 degree per call.
					transform.rotation=Quaternion.RotateTowards (
						transform.rotation,
						Quaternion.LookRotation (runForward),
						30);
				}else{
				
					// Euler y values lie in 0..360, so two headings across north (e.g. 350 and 10)
					// give 340, which is also within 60 degrees.
					float angle=superTankGunTower.transform.rotation.eulerAngles.y-Quaternion.LookRotation (runForward).eulerAngles.y;
					
					// The turret only tracks targets inside a 60-degree cone around its heading. A
					// turret at 20 and a target at 100 give -80, so the turret holds still.
					if(Mathf.Abs(angle)<60||Mathf.Abs(angle)>300){
						superTankGunTower.transform.rotation=Quaternion.RotateTowards (
							superTankGunTower.transform.rotation,
							Quaternion.LookRotation (runForward),
							1);
					}
				}
			}
		}
	}


	//看到物体状态
	public void SetSee(bool b){
		Seeing = b;
	}
	


	//发射炮弹
	public void Fire(int i){
		if (!gameOkOrOver) {
			switch (i) {
			//坦克火炮
			case 0:

				// Converts a local muzzle offset to world space, so the shot follows the tank's
				// position and rotation.
				playerV = transform.TransformPoint(new Vector3(0.3f,1.4f,1.3f));
			
				// Random.value/10 lies between 0 and 0.1, so each quaternion component shifts by
				// -0.05 to +0.05 to scatter shots; case 4 uses half that range.
				bulletQ=new Quaternion(transform.rotation.x-0.05f+Random.value/10
				                       			,transform.rotation.y-0.05f+Random.value/10
				                       			,transform.rotation.z-0.05f+Random.value/10
				                       			,transform.rotation.w-0.05f+Random.value/10);
				
				
				var bullet = Instantiate (Bullet, playerV,bulletQ);
				// Pushes with fireA[0] along the shell's own forward axis, so the scatter carries
				// into its path; the shell is removed after 0.25 s whether or not it hits.
				bullet.GetComponent<Rigidbody> ().AddForce (bullet.transform.TransformDirection (0, 0,1) * fireA[0], ForceMode.Impulse);

				Destroy (bullet, 0.25f);
				//炮筒付加效果
				var blow = Instantiate (blowPart, playerV, transform.rotation);
				// Parented so the muzzle flash moves with the tank for its short life.
				blow.transform.parent = transform;
				Destroy (blow, 0.25f);
			

				break;
			
			//炮弹
			case 4:

				playerV = transform.TransformPoint(new Vector3(0.3f,1.4f,1.3f));
				
				bulletQ=new Quaternion(transform.rotation.x-0.025f+Random.value/20
				                       			,transform.rotation.y-0.025f+Random.value/20
				                       			,transform.rotation.z-0.025f+Random.value/20
				                       			,transform.rotation.w-0.025f+Random.value/20);
				
				var bullet_1 = Instantiate (Bullet_1, playerV,bulletQ);
				// Same shell path as case 0, with 0.8 of the gun impulse and a 0.2 s life.
				bullet_1.GetComponent<Rigidbody> ().AddForce (bullet_1.transform.TransformDirection (0, 0,0.8f) * fireA[0], ForceMode.Impulse);
				Destroy (bullet_1, 0.2f);

				//炮筒付加效果
				var blow_1 = Instantiate (blowPart, playerV, transform.rotation);
				blow_1.transform.parent = transform;
				Destroy (blow_1, 0.2f);
				
				break;
			
			
			//炸弹
			case 2:

				playerV = transform.TransformPoint(new Vector3(0f,1.7f,0.4f));
				
				var Bomb_1 = Instantiate (Bomb, playerV,transform.rotation);
				// The direction (0, 0.45, 1) lobs the bomb upward and forward; no timed Destroy is
				// set for it here.
				Bomb_1.GetComponent<Rigidbody> ().AddForce (Bomb_1.transform.TransformDirection (0, 0.45f,1f) * fireA[1], ForceMode.Impulse);

				GetComponentInChildren<PlayerSpeak>().Speak(3);
				break;
			
			//火箭
			case 3:
				playerV = transform.TransformPoint(new Vector3(0,1.4f,1.4f));
				
				var Rocket = Instantiate (BigBullet, playerV,transform.rotation);
				// The rocket flies straight ahead at the full rocket impulse, with no scatter and
				// no timed Destroy.
				Rocket.GetComponent<Rigidbody> ().AddForce (Rocket.transform.TransformDirection (0, 0,1) * fireA[2], ForceMode.Impulse);
				
				
				//炮筒付加效果
				var blow_2 = Instantiate (blowPart, playerV, transform.rotation);
				blow_2.transform.parent = transform;
				Destroy (blow_2, 0.5f);
				break;
			}

		}

		
	}
	
	//火光
	public void FireFire(){

		// Uses playerV and bulletQ from the last Fire call, so it must follow one.
		var p=Instantiate (Bullet_fire,playerV,bulletQ);
		Destroy (p, 1.2f);
	}

	//发射声音
	public void SoundFire(){
		
		// Parented so the sound follows the tank for its 3.5 s life.
		var p=Instantiate (Sound_fireGo,playerV,bulletQ);
		p.transform.parent=transform;
		Destroy (p, 3.5f);
	}


	//超级模式
	public void setSuperMode(bool b){
		
		if (b) {

			superMode=true;
			// Turning super mode on restarts the countdown at 1500 steps, even if it is already
			// on.
			timeUpdateSuper=25*60;//30秒


			//初始化界面
			superTank.SetActive(true);

			// Moves the camera up and back and gives it depth 3; the off branch returns it to its
			// normal local offset with depth -2.
			heroCamera.transform.localPosition=new Vector3 (0f, 4.68f, -5.43f);
			heroCamera.transform.localEulerAngles=new Vector3(14.5f, 0f, 0f);

			heroCamera.GetComponent<Camera>().depth=3;

			// These UI objects are looked up by name on every switch, so they must exist and be
			// active, because GameObject.Find skips inactive objects. Scaling to (0,0,1) hides an
			// object and scaling to 1 shows it.
			GameObject.Find("FirePanel").transform.localPosition=new Vector3(1500, -210, 0);

			GameObject.Find("SuperfireButton").transform.localScale=new Vector3(1, 1, 1);
			GameObject.Find("SuperfireButton").transform.localPosition=new Vector3(1112, -421, 0);

			GameObject.Find("RadarSuper").transform.localScale=new Vector3(1, 1, 1);
			GameObject.Find("ImageSuperStar").transform.localScale=new Vector3(1, 1, 1);


			// Clears the lock so the turret starts by turning back toward the hull.
			Seeing=false;
   
		} else {
			superMode=false;
			timeUpdateSuper=0;

			superTank.SetActive(false);

			heroCamera.transform.localPosition=new Vector3(-0.47f, 1.52f, -0.17f);
			heroCamera.transform.localEulerAngles=new Vector3(0, 0, 0);
        
			heroCamera.GetComponent<Camera>().depth=-2;

			GameObject.Find("FirePanel").transform.localPosition=new Vector3(490, -210, 0);

			GameObject.Find("SuperfireButton").transform.localScale=new Vector3(0, 0, 1);
			// Clears the super fire button's held state before the button is moved off screen.
			GameObject.Find("SuperfireButton").GetComponent<FireButton>().setDowning(false);
			GameObject.Find("SuperfireButton").transform.localPosition=new Vector3(2000, 2000, 0);


			GameObject.Find("RadarSuper").transform.localScale=new Vector3(0, 0, 1);
			GameObject.Find("ImageSuperStar").transform.localScale=new Vector3(0, 0, 1);
		}
	
	}
	

	public void SuperFire(){
		if (!gameOkOrOver) {
			// The shot starts at a point on the turret rather than the hull and uses the turret's
			// rotation.
			playerV = superTankGunTower.transform.TransformPoint(new Vector3(0f,0.072f,0.04f));
			var Rocket = Instantiate (BigBullet, playerV,superTankGunTower.transform.rotation);

			// The rocket copy is silenced, given gravity and pushed with 1.8 times the rocket
			// impulse: rocket level 0 gives 1.8*36 = 64.8.
			Rocket.GetComponent<AudioSource>().Stop();
			Rocket.GetComponent<Rigidbody> ().useGravity=true;

			Rocket.GetComponent<Rigidbody> ().AddForce (Rocket.transform.TransformDirection (0, 0,1.8f) * fireA[2], ForceMode.Impulse);
			//炮筒付加效果
			var blow_2 = Instantiate (blowPart, playerV, superTankGunTower.transform.rotation);
			// The flash is parented to the tank, not to the turret.
			blow_2.transform.parent = transform;

			
			Destroy (blow_2, 0.25f);
		}
	}
}
