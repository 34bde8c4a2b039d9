/*
 * Runs a step-numbered tutorial overlay whose starting `step` is set per instance, and which hides
 * or keeps itself based on two saved PlayerPrefs flags. Awake may shrink the overlay and destroy
 * it. Start may remap the step to 21 or 31 when the saved guide stage is 1, and sets the opening
 * text and positions. Each goNext call, delayed by `timeWait` fixed updates when that is positive,
 * reaches goNextNow. That method rewrites the text, moves `buttonPanel`, and then advances `step`,
 * loads a scene or destroys the overlay. Steps 2–5 and 11–17 form the two chains.
 */
using UnityEngine;
using UnityEngine.UI;

public class Guide : MonoBehaviour
{
    /// <summary>
    /// Selects the branch in Start and goNextNow; the chained cases raise it by one each time, so a
    /// chain starting at 11 walks through to 17.
    /// </summary>
    public int step;
    int miss00;
    string missDateKey = "missDate_0_0";
    string guideStepKey = "guideStep";
    public GameObject buttonPanel;
    public GameObject headImage;
    public GameObject guideText;
    public int timeWait;
    /// <summary>
    /// Countdown in FixedUpdate ticks; zero means no delayed advance is pending.
    /// </summary>
    int timeUpdat;

    void Awake()
    {
        // When the flag is 0 (or missing) the guide is always kept; otherwise it survives only
        // while the saved guide stage equals 1.
        miss00 = PlayerPrefs.GetInt(missDateKey, 0);
        if (miss00 == 0)
        {
            return;
        }
        if (PlayerPrefs.GetInt(guideStepKey, 0) != 1)
        {
            // Zero scale hides the overlay at once, because the delayed Destroy removes it only
            // after one second.
            transform.localScale = new Vector3(0f, 0f, 1f);
            Destroy(gameObject, 1f);
        }
    }

    void Start()
    {
        switch (step)
        {
            case 0:
                // Saved stage 1 turns this guide into step 21, so its next advance clones
                // `headImage` instead of loading MainScene.
                if (PlayerPrefs.GetInt(guideStepKey, 0) == 1)
                {
                    step = 21;
                    guideText.GetComponent<Text>().text = "完成任务后记得领取任务奖励哦";
                    buttonPanel.transform.localPosition = new Vector3(-340f, -300f, 0f);
                }

                break;
            case 1:
                // Saved stage 1 makes this guide step 31, whose advance levels up `equipBoard_2`
                // and stores stage 2.
                if (PlayerPrefs.GetInt(guideStepKey, 0) == 1)
                {
                    step = 31;
                    guideText.GetComponent<Text>().text = "给我们的角色升级，可提高战斗力，以便更好的完成任务";
                    buttonPanel.transform.localPosition = new Vector3(110f, -100f, 0f);
                    headImage.transform.localPosition = new Vector3(-115f, -252f, 0f);
                    buttonPanel.GetComponent<CreateUIObj>().enabled = false;
                }

                break;
            case 11:
                buttonPanel.SetActive(true);
                headImage.SetActive(true);
                // A positive value deactivates the overlay; otherwise fire buttons 1–3 and the
                // cross are passed true, while fireButton0 is left for step 11 in goNextNow.
                if (PlayerPrefs.GetInt (missDateKey, 0) > 0) {
					this.gameObject.SetActive(false);
				} else {
				for (int i = 1; i < 4; i++)
				{
					GameObject.Find("fireButton" + i).GetComponent<FireButton>().SetGuideIf(true);
				}

				GameObject.Find("Cross").GetComponent<CrossMove>().SetGuideIf(true);
				}
                break;
            default:
                break;
        }
    }

    void FixedUpdate()
    {
        // Example: `timeWait` 50 makes goNextNow run on the 50th FixedUpdate after goNext; calling
        // goNext again meanwhile restarts the count.
        if (timeUpdat > 0)
        {
            timeUpdat--;
            if (timeUpdat == 0)
            {
                goNextNow();
            }
        }
    }

    public void goNext()
    {
        if (timeWait > 0)
        {
            // Only a positive wait defers the advance; zero or negative runs it in the same call.
            timeUpdat = timeWait;
        }
        else
        {
            goNextNow();
        }
    }

    void goNextNow()
    {
        // Steps 1 and 10 do nothing and leave `step` unchanged, so repeated calls stay there; any
        // step without a case is ignored.
        switch (step)
        {
            case 0:
                PlayerPrefs.SetInt("miss_Id", 0);
                Application.LoadLevel("MainScene");
                break;
            case 1:
                break;
            case 2:
                guideText.GetComponent<Text>().text = "再来点补给品以备不时之需，点击获得5个医疗箱，用来战斗中疗伤";
                // Steps 2–4 each call Buy on the grandparent's BuyEquips before advancing.
                transform.parent.parent.GetComponent<BuyEquips>().Buy(2);
                // Moves the panel 95 up here and 190 down in step 3, leaving it 95 below where
                // step 2 found it.
                buttonPanel.transform.localPosition = new Vector3(buttonPanel.transform.localPosition.x, buttonPanel.transform.localPosition.y + 95f, 0f);
                step++;
                break;
            case 3:
                guideText.GetComponent<Text>().text = "最后，我们再来点摧毁敌军的强力武器----RPG火箭弹10发！";
                transform.parent.parent.GetComponent<BuyEquips>().Buy(1);
                buttonPanel.transform.localPosition = new Vector3(buttonPanel.transform.localPosition.x, buttonPanel.transform.localPosition.y - 190f, 0f);
                step++;
                break;
            case 4:
                guideText.GetComponent<Text>().text = "准备的差不多了，点击【开始游戏】，开始战斗吧";
                transform.parent.parent.GetComponent<BuyEquips>().Buy(3);
                buttonPanel.transform.localPosition = new Vector3(416f, -235f, 0f);
                headImage.transform.localPosition = new Vector3(headImage.transform.localPosition.x + 100f, headImage.transform.localPosition.y, 0f);
                step++;
                break;
            case 5:
                PlayerPrefs.SetInt("toScene", 0);
                Application.LoadLevel("LoadScene");
                break;
            case 10:
                break;
            case 11:
                // Steps 11–13 each pass true to one fire button and false to the next index; step
                // 14 only passes true to fireButton3.
                GameObject.Find("fireButton0").GetComponent<FireButton>().SetGuideIf(true);
                GameObject.Find("fireButton1").GetComponent<FireButton>().SetGuideIf(false);
                guideText.GetComponent<Text>().text = "点击这里使用医疗包疗伤";
                buttonPanel.transform.localPosition = new Vector3(418f, -300f, 0);
                step++;
                break;
            case 12:
                GameObject.Find("fireButton1").GetComponent<FireButton>().SetGuideIf(true);
                GameObject.Find("fireButton2").GetComponent<FireButton>().SetGuideIf(false);
                guideText.GetComponent<Text>().text = "点击这里投掷手雷";
                buttonPanel.transform.localPosition = new Vector3(460f, -138f, 0f);
                step++;
                break;
            case 13:
                GameObject.Find("fireButton2").GetComponent<FireButton>().SetGuideIf(true);
                GameObject.Find("fireButton3").GetComponent<FireButton>().SetGuideIf(false);
                guideText.GetComponent<Text>().text = "点击这里发射RPG火箭弹";
                buttonPanel.transform.localPosition = new Vector3(595f, -100f, 0f);
                step++;
                break;
            case 14:
                GameObject.Find("fireButton3").GetComponent<FireButton>().SetGuideIf(true);
                guideText.GetComponent<Text>().text = "活动摇杆控制人物的行动";
                buttonPanel.transform.localPosition = new Vector3(-450f, -218f, 0f);
                step++;
                break;
            case 15:
                guideText.GetComponent<Text>().text = "这里显示的是当前关卡的任务目标";
                buttonPanel.transform.localPosition = new Vector3(60f, 260f, 0f);
                step++;
                break;
            case 16:
                guideText.GetComponent<Text>().text = "这里是雷达，显示了敌军的位置所在，要善于利用雷达观察战场形势";
                buttonPanel.transform.localPosition = new Vector3(546f, 204f, 0f);
                step++;
                break;
            case 17:
                // Final step: scale 1 reveals the help panel, all four fire buttons and the cross
                // get false, then the overlay is removed.
                GameObject.Find("GameHelpPanel").transform.localScale = new Vector3(1f, 1f, 1f);
                for (int i = 0; i < 4; i++)
                {
                    GameObject.Find("fireButton" + i).GetComponent<FireButton>().SetGuideIf(false);
                }

                GameObject.Find("Cross").GetComponent<CrossMove>().SetGuideIf(false);
                Destroy(gameObject);
                break;
            case 21:
                GameObject t = Instantiate(headImage);
                // Assigning `transform.parent` keeps world placement, so the local position and
                // scale are reset afterwards to sit the clone at the Canvas origin.
                t.transform.parent = GameObject.Find("Canvas").transform;
                t.transform.localPosition = new Vector3(0f, 0f, 0f);
                t.transform.localScale = new Vector3(1f, 1f, 1f);
                Destroy(gameObject);
                break;
            case 31:
                GameObject.Find("equipBoard_2").GetComponent<HeroDate>().LevelUp();
                // Stage 2 no longer equals 1, so later Awake calls destroy guides whenever the
                // mission flag is nonzero.
                PlayerPrefs.SetInt(guideStepKey, 2);
                Destroy(gameObject);
                break;
        }
    }
}
