/*
 * Runs one on-screen action button whose kind, set by buttonName, decides whether holding it
 * shoots, restores HP, throws, launches with a camera switch, or starts super mode. The held state
 * lives in downIng, which is set either by polling raw touches in ScreenTouch or by the
 * pointer-down and pointer-up callbacks. Each FixedUpdate advances the timeUpdate step counter and
 * acts when it reaches particular values. Stock counts are loaded from PlayerPrefs in Start, spent
 * through AddFireNum and written back. Buttons coordinate through shared PlayerPrefs keys: a
 * nonzero rocketIng or gamePauseIf blocks new presses.
 */
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.EventSystems;
//开火键


public class FireButton : MonoBehaviour, IPointerDownHandler, IPointerUpHandler
{
	/// <summary>
	/// Set when the gun stock is at least 100000, either at Start or through GiveBullets. While
	/// set, the spare-clip count is bumped back up after each update and the label shows "无限"
	/// instead of a round count.
	/// </summary>
	private bool bulletsUnlimited = false; //子弹无限


    private GameObject player;
    private int heroId;
    private PlayerControl playerControl;
    private int heroHpMax;
    private int heroHp;

    /// <summary>
    /// True while the button counts as held. FixedUpdate only runs the per-kind action switch while
    /// this is true.
    /// </summary>
    private bool downIng;
    /// <summary>
    /// Finger that started the current touch press. Ended or Canceled touches from other fingers
    /// are ignored, so a second finger lifting elsewhere does not release this button.
    /// </summary>
    private int downIngFingerId;
    private float sizeWidth;

    public GameObject objReset; //重装弹药预制体
    public GameObject objBuy; //充值面板
    private GameObject obj;
    //gun和super脚本通用，0是普通枪，1是超级武器
    public int gunId = 0;
    //按钮种类
    public ButtonName buttonName;   
    public enum ButtonName
    {
        gun, hp, bomb, rocket, super
    }


    /// <summary>
    /// Each key array is indexed 0 gun, 1 hp, 2 bomb, 3 rocket. Start copies the equipNum value
    /// into the matching fireNum key, and only the gun path of AddFireNum writes equipNum back.
    /// </summary>
    private string[] equipLevKey = new string[] { "equipLev_0", "equipLev_1", "equipLev_2", "equipLev_3" };
    private string[] equipNumKey = new string[] { "equipNum_0", "equipNum_1", "equipNum_2", "equipNum_3" };
    private string[] fireNumKey = new string[] { "fireNum_0", "fireNum_1", "fireNum_2", "fireNum_3" };
    private string heroHpKey = "hero_Hp";
    private string gamePauseIfKey = "gamePauseIf";

    /// <summary>
    /// Indexed by the ButtonName order, so a new enum member needs a matching entry here and in
    /// timesCd. Half of the value is the touch hit radius, for example 75 for the gun.
    /// </summary>
    private float[] sizeWidths = new float[] { 150, 96, 96, 96, 100 };
    /// <summary>
    /// Stays at -1 while idle. A press on an empty gun sets it to 100, and FixedUpdate counts it
    /// down, opening the buy panel when it reaches 95 (five steps later). A new press cannot re-arm
    /// it until it has fallen back to -1, which takes 101 steps in all.
    /// </summary>
    private int timeUpdateBuyBullet = -1;

    //hp上面的血条
    private GameObject hpLine;

    //gun
    //拥有的固，绝对数量
    private int fireNum;
    /// <summary>
    /// The gun count is split into fireN0 rounds in the current clip and fireN1 spare clips of 100.
    /// The split keeps the loaded clip between 1 and 100 whenever any rounds remain.
    /// </summary>
    private int fireN0;
    private int fireN1;
    private Text fireNumText;

    //超级武器倒计时
    private string diamandKey0 = "diamand_0";
    private string diamandKey1 = "diamand_1";


    //hp
    private int timeUpdate;
    /// <summary>
    /// Reload countdown in fixed steps. ResetBullets sets it to 100, and when it hits zero one
    /// spare clip is moved into fireN0.
    /// </summary>
    private int timeUpdateBullets = 0;

    //bomb,rocket,super。导弹火箭超级武器视图
    private int thisTimeCd;
    /// <summary>
    /// Cooldown in seconds per ButtonName, turned into fixed steps by multiplying by 50. Examples:
    /// hp 50 steps, bomb 100, rocket 250, super 9000.
    /// </summary>
    private int[] timesCd = new int[] { 0, 1, 2, 5, 180 };
    public GameObject cdImage;

    private GameObject heroCamera; //火箭筒开镜效果
    private string rocketIngKey = "rocketIng"; //火箭开镜


    /// <summary>
    /// Awake runs before Start, so player and playerControl are ready for the other scripts and for
    /// Start. If no object carries the tag "player_" plus the stored hero id, the GetComponent call
    /// fails.
    /// </summary>
    private void Awake()
    {
        heroId = PlayerPrefs.GetInt("hero_Id", 0);
        player = GameObject.FindGameObjectWithTag("player_" + heroId);
        playerControl = player.GetComponent<PlayerControl>();
        // Clears the rocket-in-progress flag at load, so a value left over from an earlier session
        // does not block every button's input.
        PlayerPrefs.SetInt(rocketIngKey, 0);
    }

    void Start()
    {
        downIng = false;
        // Both lookups cast the enum to an index, so the array order must match the enum order.
        sizeWidth = sizeWidths[(int)buttonName];
        thisTimeCd = timesCd[(int)buttonName];
        timeUpdateBullets = 0;
        switch (buttonName)
        {
            case ButtonName.gun:
                //画面上面的血条
                hpLine = GameObject.Find("HpLine");
                fireNumText = GameObject.Find("fireNum0").GetComponent<Text>();

                // A stored value of 100000 or more is the unlimited marker. The count is then
                // copied into fireNum_0 so both keys agree.
                fireNum = PlayerPrefs.GetInt(equipNumKey[0], 0);
                //子弹无限判断
                if(fireNum >= 100000){
                	bulletsUnlimited = true;
                }
                PlayerPrefs.SetInt(fireNumKey[0], fireNum);

                // Splits the count into clips. For 250 rounds, fireN1 = 2 and fireN0 = 50, shown
                // as "50/200". For 300 rounds the exact multiple drops fireN1 to 2 so the clip
                // holds 100, shown as "100/200". For 0 rounds both parts are 0.
                fireN1 = fireNum / 100;
                if (fireNum % 100 == 0)
                {
                    fireN1 -= 1;
                }
                if (fireNum == 0)
                {
                    fireN1 = 0;
                }
                fireN0 = fireNum - fireN1 * 100;
                fireNumText.text = fireN0 + "/" + fireN1 * 100;
                if(bulletsUnlimited){
                	// In unlimited mode the spare-clip count is raised by one, so the clip stock
                	// does not run down and the label shows "无限" instead of a number.
                	fireN1 = fireN1 + 1;
                	fireNumText.text = fireN0 + "/无限";
            	}
                timeUpdate = 0;
                break;

            case ButtonName.hp:
                hpLine = GameObject.Find("HpLine");
                fireNumText = GameObject.Find("fireNum1").GetComponent<Text>();

                fireNum = PlayerPrefs.GetInt(equipNumKey[1], 0);
                PlayerPrefs.SetInt(fireNumKey[1], fireNum);
                fireNumText.text = string.Empty + fireNum;
                // Starting at a full cooldown makes hp, bomb and rocket usable on the first press
                // instead of waiting out their cooldown.
                timeUpdate = thisTimeCd * 50;

                // The maximum is taken from the same key that holds current HP at load time.
                // Later, "full" means the stored value is at least this starting value.
                heroHpMax = PlayerPrefs.GetInt(heroHpKey, 0);
                heroHp = heroHpMax;

                break;

            case ButtonName.bomb:
                fireNumText = GameObject.Find("fireNum2").GetComponent<Text>();

                fireNum = PlayerPrefs.GetInt(equipNumKey[2], 0);
                PlayerPrefs.SetInt(fireNumKey[2], fireNum);
                fireNumText.text = string.Empty + fireNum;
                timeUpdate = thisTimeCd * 50;
                break;

            case ButtonName.rocket:
                fireNumText = GameObject.Find("fireNum3").GetComponent<Text>();

                fireNum = PlayerPrefs.GetInt(equipNumKey[3], 0);
                PlayerPrefs.SetInt(fireNumKey[3], fireNum);
                fireNumText.text = string.Empty + fireNum;

                heroCamera = GameObject.Find("HeroCamera_" + heroId);
                timeUpdate = thisTimeCd * 50;
                break;

            case ButtonName.super:
                //枪械脚本
                if (gunId == 0)
                {
                    // For the super weapon with gunId 0, timeUpdate starts at 9000, its full
                    // cooldown, so it can be triggered at once. With gunId 1 it starts at 0 and
                    // counts freely, and only its % 10 phase is used when firing.
                    timeUpdate = thisTimeCd * 50;
                }
                else if (gunId == 1)
                {
                    timeUpdate = 0;
                }
                break;
            default:
                break;
        }


    }

    //设置指引状态
    private bool GuideIf = false;
    /// <summary>
    /// Switches guide mode. While it is on, touch polling is skipped, and the held state is cleared
    /// so an action in progress stops repeating.
    /// </summary>
    public void SetGuideIf(bool b)
    {
        this.GuideIf = b;
        downIng = false;
    }

    void Update()
    {

    }

    void FixedUpdate()
    {
        // Only raw touch polling is gated by guide mode. The pointer callbacks can still set
        // downIng.
        if (!GuideIf)
        {
            ScreenTouch();
        }

        //枪，填补子弹，攻击速度
        if (buttonName == ButtonName.gun)
        {
            // Reload countdown. At zero one spare clip becomes 100 loaded rounds; for example
            // 0/200 becomes 100/100.
            if(timeUpdateBullets > 0){
                timeUpdateBullets--;
                if(timeUpdateBullets == 0){
                    fireN1 = fireN1 - 1;
                    fireN0 = fireN0 + 100;
                    fireNumText.text = fireN0 + "/" + fireN1 * 100;
                    if(bulletsUnlimited){
                    	fireN1 = fireN1 + 1;
                    	fireNumText.text = fireN0 + "/无限";
                	}

                }
            }
        }
        // The counter advances every step whether or not the button is held. Cooldowns therefore
        // keep running while the button is released.
        timeUpdate += 1;

        switch (buttonName)
        {
            case ButtonName.gun:
                //射击速度都一样
                break;
            case ButtonName.hp:
                // The cooldown overlay shrinks from full to empty as timeUpdate goes from 0 to 50.
                // At 25 the fill is (50 - 25) / 50 = 0.5.
                cdImage.GetComponent<Image>().fillAmount = (float)(thisTimeCd * 50 - timeUpdate) / (thisTimeCd * 50);
                break;
            case ButtonName.bomb:
                cdImage.GetComponent<Image>().fillAmount = (float)(thisTimeCd * 50 - timeUpdate) / (thisTimeCd * 50);
                // Step 25 ends a throw, 13 steps after the release at step 12. It resets the
                // animation and releases the button, so one press throws once even if the finger
                // stays down.
                if (timeUpdate == 25)
                {
                    playerControl.SetAnimater(0);
                    downIng = false;
                }
                break;
            case ButtonName.rocket:
                cdImage.GetComponent<Image>().fillAmount = (float)(thisTimeCd * 50 - timeUpdate) / (thisTimeCd * 50);
                // The rocket sequence ends in two steps. At 70 the hero camera is pushed back
                // behind and time scale restored. At 71 the animation is reset, rocketIng is
                // cleared so other buttons accept presses again, and the button is released.
                if (timeUpdate == 70)
                {
                    heroCamera.GetComponent<Camera>().depth = -2;
                    Time.timeScale = 1f;
                }
                else if (timeUpdate == 71)
                {
                    playerControl.SetAnimater(0);
                    PlayerPrefs.SetInt(rocketIngKey, 0);
                    downIng = false;
                }
                break;
            case ButtonName.super:
                if (gunId == 0)
                {
                    cdImage.GetComponent<Image>().fillAmount = (float)(thisTimeCd * 50 - timeUpdate) / (thisTimeCd * 50);
                    // fireNumS is scaled to 1 at step 1750 and flattened to 0 once the 9000-step
                    // cooldown is complete.
                    if (timeUpdate == 1750)
                    {
                        GameObject.Find("fireNumS").transform.localScale = new Vector3(1f, 1f, 1f);
                    }
                    else if (timeUpdate == thisTimeCd * 50)
                    {
                        //可用
                        GameObject.Find("fireNumS").transform.localScale = new Vector3(0f, 1f, 1f);
                    }
                }
                break;
            default:
                break;
        }
        if (downIng)
        {
            switch (buttonName)
            {
                case ButtonName.gun:
                    //0是普通枪，1是超级武器
                    if (fireN0 > 0)
                    {
                        // Firing cycle of six steps: the counter wraps to 0 at 6, the shoot
                        // animation starts at 1 and a round is spent and fired at 5. Holding the
                        // button therefore fires once every six fixed steps while the clip has
                        // rounds.
                        if (timeUpdate >= 6)
                        {
                            timeUpdate = 0;
                        }
                        if (timeUpdate == 1)
                        {
                            playerControl.SetAnimater(1);
                        }
                        else if (timeUpdate == 5)
                        {
                            AddFireNum(-1);
                            Debug.Log("开枪了");
                            // gunId 0 passes 0 to Fire and gunId 1 passes 4. The second also calls
                            // FireFire and SoundFire.
                            playerControl.Fire(gunId * 4);
                            if(gunId == 1){
                            	playerControl.FireFire();
                            	if(timeUpdate%180==5){
                            		playerControl.SoundFire();
                                }
                            }
                        }
                    }
                    break;
                case ButtonName.hp:
                    //提示购买
                    if (fireNum >= 1)
                    {
                        // Once the 50-step cooldown has passed, stored HP is re-read. Only when it
                        // is below the maximum does the counter restart, so the heal at step 1
                        // happens on the next step. Holding at full HP just logs each step.
                        if (timeUpdate >= thisTimeCd * 50)
                        {
                            heroHp = PlayerPrefs.GetInt(heroHpKey, 0);
                            if (heroHp >= heroHpMax)
                            {
                                Debug.Log("已经满血");
                            }
                            else
                            {
                                timeUpdate = 0;
                            }
                        }
                        if (timeUpdate == 1)
                        {
                            AddFireNum(-1);
                            Debug.Log("使用医疗箱了");
                            UseAchi(1);
                            int lev = PlayerPrefs.GetInt(equipLevKey[1], 0);
                            // Heal amount grows with the equipment level: level 0 adds 0.1 and
                            // level 3 adds 0.1 + 0.06 = 0.16.
                            hpLine.GetComponent<HpLineScript>().AddHp(0.1f + 0.02f * lev);
                        }

                    }
                    break;
                case ButtonName.bomb:
                    //提示购买
                    if (fireNum >= 1)
                    {
                        // The counter restarts only after the 100-step cooldown, so holding cannot
                        // throw faster than once per 100 steps.
                        if (timeUpdate >= thisTimeCd * 50)
                        {
                            timeUpdate = 0;
                        }
                        if (timeUpdate == 1)
                        {
                            // The throw animation starts at step 1 and the throw is released at
                            // step 12. This is why a release before step 15 is ignored by the
                            // input handlers.
                            playerControl.SetAnimater(2);
                        }
                        else if (timeUpdate == 12)
                        {
                            AddFireNum(-1);
                            Debug.Log("扔手雷了");
                            UseAchi(2);
                            playerControl.Fire(2);
                        }
                    }
                    break;
                case ButtonName.rocket:
                    if (fireNum >= 1)
                    {
                        if (timeUpdate >= thisTimeCd * 50)
                        {
                            timeUpdate = 0;
                        }
                        // The counter restarts only after the 250-step cooldown.
                        if (timeUpdate == 1)
                        {
                            playerControl.SetAnimater(3);
                            Debug.Log("发射火箭动作");
                            heroCamera.GetComponent<Camera>().depth = 0;
                            // Raising the shared rocketIng flag blocks new presses and releases on
                            // every button until step 71 clears it. The hero camera is brought
                            // forward at depth 0 for the aiming view.
                            PlayerPrefs.SetInt(rocketIngKey, 1);

                        }
                        else if (timeUpdate == 6)
                        {
                            AddFireNum(-1);
                            Debug.Log("发射火箭了");
                            UseAchi(3);
                            playerControl.Fire(3);
                        }
                    }
                    break;
                case ButtonName.super:
                    //就绪，开火
                    if (gunId == 0)
                    {
                        // The super weapon with gunId 0 works only when missDate_0_0 is above
                        // zero. After the 9000-step cooldown it starts super mode for free.
                        // Between steps 2250 and 8999 it can be started early by paying 10 from
                        // the two diamand keys, and otherwise the buy panel opens.
                        if (PlayerPrefs.GetInt("missDate_0_0", 0) > 0)
                        {
                            if (timeUpdate < thisTimeCd * 50 && timeUpdate >= 2250)
                            {
                                //提示购买
                                if (PlayerPrefs.GetInt(diamandKey0, 0) + PlayerPrefs.GetInt(diamandKey1, 0) >= 10)
                                {
                                    // The early-start price is taken as 8 from diamand_0 and 2
                                    // from diamand_1, after checking only that their sum is at
                                    // least 10.
                                    PlayerPrefs.SetInt(diamandKey0, PlayerPrefs.GetInt(diamandKey0, 0) - 8);
                                    PlayerPrefs.SetInt(diamandKey1, PlayerPrefs.GetInt(diamandKey1, 0) - 2);

                                    //开火
                                    timeUpdate = 0;
                                    playerControl.setSuperMode(true);
                                    GameObject.Find("fireNumS").transform.localScale = new Vector3(0f, 1f, 1f);
                                }
                                else
                                {
                                    BuyDia20();
                                }
                            }
                            else if (timeUpdate >= thisTimeCd * 50)
                            {
                                // Restarting the counter at 0 begins the next 9000-step cooldown
                                // and hides the ready indicator.
                                timeUpdate = 0;
                                playerControl.setSuperMode(true);
                                GameObject.Find("fireNumS").transform.localScale = new Vector3(0f, 1f, 1f);
                            }
                        }
                    }
                    else if (gunId == 1)
                    {
                        // gunId 1 fires on every step where timeUpdate % 10 == 5, which is once
                        // every ten steps while held.
                        if (timeUpdate % 10 == 5)
                        {
                            Debug.Log("超级武器开炮了");
                            playerControl.SuperFire();
                        }
                    }
                    break;
                default:
                    break;
            }

        }
        //延迟1帧购买弹药
        if (timeUpdateBuyBullet >= 0)
        {
            // Counts down from 100 and triggers the purchase on the step it reaches 95. It keeps
            // counting down to -1, which re-arms it for ScreenTouch.
            timeUpdateBuyBullet -= 1;
            if (timeUpdateBuyBullet == 95)
            {
                this.BuyBullets();
            }
        }

    }
    //增加fireNum，0枪弹药或帧速，增加0减少
    public void AddFireNum(int i)
    {
        switch (buttonName)
        {
            case ButtonName.gun:
                // For the gun both the loaded clip and the total are reduced, and both PlayerPrefs
                // keys are kept in step.
                this.fireN0 += i;
                this.fireNum += i;
                PlayerPrefs.SetInt(fireNumKey[0], fireNum);
                PlayerPrefs.SetInt(equipNumKey[0], fireNum);
                // When the clip empties, spare clips start a reload through ResetBullets. With no
                // spares left, the purchase panel opens instead.
                if (fireN0 <= 0)
                {
                    //开始换弹夹
                    Debug.Log("子弹打完，还有 " + fireN1 + " 个弹夹，开始换弹夹");
                    if (fireN1 > 0)
                    {
                        //跳转下个弹夹
                        this.ResetBullets();
                    }
                    else if (fireN1 <= 0)
                    {
                        //购买子弹
                        this.BuyBullets();
                    }

                }
                fireNumText.text = fireN0 + "/" + fireN1 * 100;
                if(bulletsUnlimited){
                	fireN1 = fireN1 + 1;
                    fireNumText.text = fireN0 + "/无限";
                }
                break;
            case ButtonName.hp:
                this.fireNum += i;
                // Item counts for hp, bomb and rocket are held between 0 and 999 and written only
                // to their fireNum key. For hp, spending one also plays this object's AudioSource.
                fireNum = Mathf.Clamp(fireNum, 0, 999);
                PlayerPrefs.SetInt(fireNumKey[1], fireNum);
                fireNumText.text = string.Empty + fireNum;
                if (i < 0)
                {
                    this.GetComponent<AudioSource>().Play();
                }
                break;
            case ButtonName.bomb:
                this.fireNum += i;
                fireNum = Mathf.Clamp(fireNum, 0, 999);
                PlayerPrefs.SetInt(fireNumKey[2], fireNum);
                fireNumText.text = string.Empty + fireNum;
                break;
            case ButtonName.rocket:
                this.fireNum += i;
                fireNum = Mathf.Clamp(fireNum, 0, 999);
                PlayerPrefs.SetInt(fireNumKey[3], fireNum);
                fireNumText.text = string.Empty + fireNum;
                break;
            default:
                break;
        }
    }

    //超级武器按钮B
    private void BuyDia20()
    {
        // The panel is created only if no instance with that clone name exists, so repeated
        // presses do not stack panels. It is parented to the root so it is placed relative to the
        // whole canvas.
        if (GameObject.Find("BuyDia20(Clone)") == null)
        {
            downIng = false;
            obj = Instantiate(objBuy);
            obj.transform.parent = transform.root;
            obj.transform.localPosition = new Vector3(0, 0, 0);
            obj.transform.localScale = new Vector3(1, 1, 1);
        }
    }

    //购买弹药
    private void BuyBullets()
    {
        // Besides opening the panel once, this releases the gun, resets the firing counter and
        // returns the player to the idle animation.
        if (GameObject.Find("BuyBulletsPanel(Clone)") == null)
        {
            downIng = false;
            timeUpdate = 0;
            playerControl.SetAnimater(0);
            obj = Instantiate(objBuy);
            obj.transform.parent = transform.root;
            obj.transform.localPosition = new Vector3(0, 0, 0);
            obj.transform.localScale = new Vector3(1, 1, 1);
        }
    }
    //弹药给予
    public void GiveBullets(int i)
    {
        // Amounts up to 10000 are added and the clip split is recomputed the same way as in Start.
        // Amounts of 100000 or more also switch on unlimited mode. Only fireNum_0 is written here.
        if(i <= 10000){
        fireNum += i;
        PlayerPrefs.SetInt(fireNumKey[0], fireNum);
        fireN1 = fireNum / 100;
        if (fireNum % 100 == 0)
        {
            fireN1 -= 1;
        }
        if (fireNum == 0)
        {
            fireN1 = 0;
        }
        fireN0 = fireNum - fireN1 * 100;
        fireNumText.text = fireN0 + "/" + fireN1 * 100;

    }else if(i >= 100000){
        fireNum += i;
        this.bulletsUnlimited = true;
        PlayerPrefs.SetInt(fireNumKey[0], fireNum);
        fireN1 = fireNum / 100;
        if (fireNum % 100 == 0)
        {
            fireN1 -= 1;
        }
        if (fireNum == 0)
        {
            fireN1 = 0;
        }
        fireN0 = fireNum - fireN1 * 100;
        fireNumText.text = fireN0 + "/" + fireN1 * 100;
        if(bulletsUnlimited){
        	fireN1 = fireN1 + 1;
        	fireNumText.text = fireN0 + "/无限";
    	}
    }
}
    //重装弹药
    private void ResetBullets()
    {
        // Starts the 100-step reload countdown handled in FixedUpdate. It releases the button so
        // firing stops, and shows the reload prefab as a child of this button at a fixed offset.
        timeUpdateBullets = 100;
        downIng = false;
        timeUpdate = 0;
        playerControl.SetAnimater(0);
        obj = Instantiate(objReset);
        obj.transform.parent = transform;
        obj.transform.localScale = new Vector3(1, 1, 1);
        obj.transform.localPosition = new Vector3(-560, 85, 0);
    }


    //效果,------------------------------------------------------------------------------
    //触屏判断
    private void ScreenTouch()
    {
        for (int i = 0; i < Input.touchCount; i++)
        {
            Touch touch = Input.GetTouch(i);
            switch (touch.phase)
            {
                case TouchPhase.Began:
                    // A touch begins a press only when the button is not already held, no rocket
                    // sequence is running, the game is not paused, and the touch lies within
                    // sizeWidth / 2 of this object's position.
                    if (!downIng
                          && PlayerPrefs.GetInt(rocketIngKey, 0) == 0
                          && PlayerPrefs.GetInt(gamePauseIfKey, 0) == 0)
                        if (Vector2.Distance(touch.position, transform.position) <= sizeWidth / 2)
                        {
                            downIngFingerId = touch.fingerId;
                            downIng = true;
                            if (buttonName == ButtonName.gun)
                            {
                                // A press on an empty gun arms the delayed purchase, but only when
                                // its countdown is idle at -1.
                                if (fireNum <= 0 && this.timeUpdateBuyBullet == -1)
                                {
                                    this.timeUpdateBuyBullet = 100;
                                }
                            }
                        }
                    break;
                case TouchPhase.Moved:
                case TouchPhase.Stationary:
                    break;
                case TouchPhase.Ended:
                    // Ended and Canceled are handled the same way. A bomb press is released only
                    // after step 15, so a short tap still lets the step-12 throw happen. A rocket
                    // release leaves its animation for the step-71 reset.
                    if (PlayerPrefs.GetInt(rocketIngKey, 0) == 0
                        && downIngFingerId == touch.fingerId)
                    {
                        if (buttonName == ButtonName.bomb)
                        {//220414
                            if (timeUpdate > 15)
                            {
                                downIng = false;
                                playerControl.SetAnimater(0);
                            }
                        }
                        else
                        {
                            downIng = false;
                            if (buttonName != ButtonName.rocket)
                            {
                                playerControl.SetAnimater(0);
                            }
                        }
                    }
                    break;
                case TouchPhase.Canceled:
                    if (PlayerPrefs.GetInt(rocketIngKey, 0) == 0
                        && downIngFingerId == touch.fingerId)
                    {
                        if (buttonName == ButtonName.bomb)
                        {//220414
                            if (timeUpdate > 15)
                            {
                                downIng = false;
                                playerControl.SetAnimater(0);
                            }
                        }
                        else
                        {
                            downIng = false;
                            if (buttonName != ButtonName.rocket)
                            {
                                playerControl.SetAnimater(0);
                            }
                        }
                    }
                    break;
                default:
                    break;
            }
        }
    }


    public void OnPointerDown(PointerEventData eventData)
    {
        // Pointer input is a second way to press, using the same rocket and pause checks as touch
        // polling but no distance or finger check.
        if(PlayerPrefs.GetInt(rocketIngKey, 0) == 0
                          && !downIng
                          && PlayerPrefs.GetInt(gamePauseIfKey, 0) == 0)
        {
            downIng = true;
        }
    }
    public void OnPointerUp(PointerEventData eventData)
    {
        // Unlike the touch path, this release also resets the animation for the rocket button.
        // Like the touch path, a bomb is kept held until step 15 has passed.
        if (PlayerPrefs.GetInt(rocketIngKey, 0) == 0)
        {
            if (buttonName == ButtonName.bomb)
            {//220414
                if (timeUpdate > 15)
                {
                    downIng = false;
                    playerControl.SetAnimater(0);
                }
            }
            else
            {
                downIng = false;
                playerControl.SetAnimater(0);
            }
        }
    }



    //美猪王武器备用方法，停止射击
    public void setDowning(bool b){
        Debug.Log("setDown "+b);
        downIng = b;
    }

    //成就
    private string[] achiDateKey = new string[] { "achiDate_0", "achiDate_1", "achiDate_2", "achiDate_3", "achiDate_4", "achiDate_5", "achiDate_6", "achiDate_7" };
    private void UseAchi(int i)
    {
        // Increments the usage counter for the given index; the callers pass 1 for hp, 2 for bomb
        // and 3 for rocket.
        PlayerPrefs.SetInt(achiDateKey[i], PlayerPrefs.GetInt(achiDateKey[i], 0) + 1);
    }

    //导弹发射器专属的方法
    public void setFireNum(int i){
    	// Sets only the in-memory count. The label and PlayerPrefs are left unchanged until the
    	// next AddFireNum call.
    	this.fireNum = i;
    }
}
