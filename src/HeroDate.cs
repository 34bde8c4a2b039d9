/*
 * Runs one hero's upgrade board, chosen by the inspector-set `heroId`, which must index the
 * four-entry key arrays. Awake loads the three stats and four skill levels from PlayerPrefs, draws
 * the stat bars, builds the next-level cost per skill and shows skill 0, the default
 * `chooseSkillId`. chooseSkill moves the selection. LevelUp charges gold, or diamonds at every
 * level where level % 5 == 4, then calls updateData, which raises the stats, redraws, reprices the
 * next level and pushes currency type and cost to BuyAnyByRmb. updateHeroData recomputes the power
 * figure. Each currency is saved split across two keys whose sum is the balance.
 */
using UnityEngine;
using UnityEngine.UI;

public class HeroDate : MonoBehaviour
{
    string[] heroOpenKey = { "heroOpen_0", "heroOpen_1", "heroOpen_2", "heroOpen_3" };
    string[] chooseSkillIdKey = { "chooseSkillId_0", "chooseSkillId_1", "chooseSkillId_2", "chooseSkillId_3" };
    string[][] heroDateKey = { new string[] { "hero_0_Ap", "hero_0_Dp", "hero_0_Sp" }, 
                                new string[] { "hero_1_Ap", "hero_1_Dp", "hero_1_Sp" },
                                new string[] { "hero_2_Ap", "hero_2_Dp", "hero_2_Sp" },
                                new string[] { "hero_3_Ap", "hero_3_Dp", "hero_3_Sp" } };
    string[][] heroSkillKey = { new string[] { "heroSkill_0_0", "heroSkill_0_1", "heroSkill_0_2", "heroSkill_0_3" }, 
                                new string[] { "heroSkill_1_0", "heroSkill_1_1", "heroSkill_1_2", "heroSkill_1_3" },
                                new string[] { "heroSkill_2_0", "heroSkill_2_1", "heroSkill_2_2", "heroSkill_2_3" },
                                new string[] { "heroSkill_3_0", "heroSkill_3_1", "heroSkill_3_2", "heroSkill_3_3" } };
    /// <summary>
    /// Current level of each of the four skills; level 20 is treated as maxed.
    /// </summary>
    int[] skillNum = new int[4];
    int chooseSkillId; //当前选中升级的技能
    public RectTransform[] skillNums;
    /// <summary>
    /// X positions of the selection frame for skills 0–3.
    /// </summary>
    int[] kuangX = new int[] { -225, -75, 75, 225 };
    public RectTransform skillNowKuang;
    string goldKey0 = "gold_0";
    string goldKey1 = "gold_1";
    string diamandKey0 = "diamand_0";
    string diamandKey1 = "diamand_1";
    int goldNum;
    int diamandNum;
    /// <summary>
    /// Next-level cost per skill: level L costs L*L*20+80 gold; when L % 5 == 4 it is divided by 50
    /// and paid in diamonds. Example: L=3 costs 260 gold, L=4 costs 400/50 = 8 diamonds.
    /// </summary>
    int[] levelPost = new int[4];
    public RectTransform heroLevelUpPost;
    public RectTransform apLine;
    public RectTransform dpLine;
    public RectTransform spLine;
    public int heroId;
    int apNum;
    int dpNum;
    int spNum;
    Transform lockIm;
    /// <summary>
    /// Base power added per hero before the skill terms in updateHeroData.
    /// </summary>
    int[] heroZeroNum = new int[] { 1500, 500, 0, 1000 };
    public GameObject Buttons;
    public GameObject levFullText;
    public GameObject LevelUpType;
    public Sprite goldSprite;
    public Sprite diamondSprite;
    public GameObject heroData0;
    public GameObject heroData1;
    public RectTransform heroLine;
    int heroDataNum0;
    int heroDataNum1;
    string[] equipLevKey = new string[5] { "equipLev_0", "equipLev_1", "equipLev_2", "equipLev_3", "equipLev_4" };
    public GameObject[] objCreateBuyDia;
    public GameObject[] objCreateBuyGold;
    public GameObject objParent;
    public GameObject buyAnyPanel;
	/// <summary>
	/// 0 means the current cost is in gold, 1 in diamonds; passed to BuyAnyByRmb with `needRes`.
	/// </summary>
	int buyType;
	int needRes;
	/// <summary>
	/// Pack-selection thresholds for diamonds; gold uses these times 100 (2000, 5000, 15000,
	/// 31500).
	/// </summary>
	int[] needNum=new int[]{20,50,150,315};

    void Awake()
    {
        apNum = PlayerPrefs.GetInt(heroDateKey[heroId][0], 0);
        dpNum = PlayerPrefs.GetInt(heroDateKey[heroId][1], 0);
        spNum = PlayerPrefs.GetInt(heroDateKey[heroId][2], 0);
        // Bar width is three pixels per stat point, capped at 275. Example: ap 40 gives width 120
        // and x = -101.5 + 60 = -41.5, moving the centre by half the width as it grows.
        float apx = Mathf.Clamp(apNum * 3, 0, 275);
        float dpx = Mathf.Clamp(dpNum * 3, 0, 275);
        float spx = Mathf.Clamp(spNum * 3, 0, 275);
        apLine.localPosition = new Vector3(-101.5f + apx / 2f, apLine.localPosition.y, apLine.localPosition.z);
        dpLine.localPosition = new Vector3(-101.5f + dpx / 2f, dpLine.localPosition.y, dpLine.localPosition.z);
        spLine.localPosition = new Vector3(-101.5f + spx / 2f, spLine.localPosition.y, spLine.localPosition.z);
        apLine.sizeDelta = new Vector2(apx, apLine.sizeDelta.y);
        dpLine.sizeDelta = new Vector2(dpx, dpLine.sizeDelta.y);
        spLine.sizeDelta = new Vector2(spx, spLine.sizeDelta.y);
        for (int i = 0; i < 4; i++)
        {
            skillNum[i] = PlayerPrefs.GetInt(heroSkillKey[heroId][i], 0);
            skillNums[i].GetComponent<Text>().text = "" + skillNum[i];
            // Matches the formula in LevelUp and updateData, including the /50 diamond case;
            // integer division drops the remainder.
            levelPost[i] = skillNum[i] * skillNum[i] * 20 + 80;
            if (skillNum[i] % 5 == 4)
            {
                levelPost[i] = levelPost[i] / 50;
            }
        }
        // Only the diamond case sets `buyType`; otherwise it keeps its default 0, meaning gold.
        if (skillNum[chooseSkillId] % 5 == 4)
        {
            LevelUpType.GetComponent<Image>().sprite = diamondSprite;
			buyType=1;
        }
        if (skillNum[chooseSkillId] == 20)
        {
            // Hiding is done by moving an element to y=1000 rather than deactivating it.
            Buttons.transform.localPosition = new Vector3(0f, 1000f, 0f);
        }
        else
        {
            levFullText.transform.localPosition = new Vector3(0f, 1000f, 0f);
        }
		needRes=levelPost[chooseSkillId];
		buyAnyPanel.GetComponent<BuyAnyByRmb>().SetText(buyType,needRes);
        heroLevelUpPost.GetComponent<Text>().text = "" + levelPost[chooseSkillId];
        // Saves the selection as skill 0 for this hero, since `chooseSkillId` starts at 0 here.
        PlayerPrefs.SetInt(chooseSkillIdKey[heroId], chooseSkillId);
        int heroTempOpen = PlayerPrefs.GetInt(heroOpenKey[heroId], 0);
        string nameTemp = "lock_" + heroId;
        lockIm = GameObject.Find(nameTemp).transform;
        if (heroTempOpen == 1)
        {
            // With the open flag set the lock image is destroyed; otherwise `lockIm` is kept so
            // OpenHero can remove it.
            Destroy(lockIm.gameObject);
        }
        heroDataNum1 = 0;
        for (int i = 0; i < 5; i++)
        {
            // Each of five equipment levels e adds e*e*4+100, so all-zero equipment gives 500.
            heroDataNum1 += PlayerPrefs.GetInt(equipLevKey[i], 0) * PlayerPrefs.GetInt(equipLevKey[i], 0) * 4 + 100;
        }
        heroData1.GetComponent<Text>().text = "" + heroDataNum1;
        updateHeroData();
    }

    public void chooseSkill(int i)
    {
        // Reselecting the current skill does nothing.
        if (chooseSkillId != i)
        {
            chooseSkillId = i;
            PlayerPrefs.SetInt(chooseSkillIdKey[heroId], chooseSkillId);
            skillNowKuang.localPosition = new Vector3(kuangX[i], skillNowKuang.localPosition.y, skillNowKuang.localPosition.z);
            heroLevelUpPost.GetComponent<Text>().text = "" + levelPost[chooseSkillId];
            // At level 20 the sprite and `buyType` are left as they were.
            if (skillNum[chooseSkillId] == 20)
            {
                Buttons.transform.localPosition = new Vector3(0f, 1000f, 0f);
                levFullText.transform.localPosition = new Vector3(0f, -140f, 0f);
            }
            else
            {
                Buttons.transform.localPosition = new Vector3(0f, 0f, 0f);
                levFullText.transform.localPosition = new Vector3(0f, 1000f, 0f);
                if (skillNum[chooseSkillId] % 5 == 4)
                {
                    LevelUpType.GetComponent<Image>().sprite = diamondSprite;
					buyType=1;
                }
                else if (skillNum[chooseSkillId] %5 < 4)
                {
                    LevelUpType.GetComponent<Image>().sprite = goldSprite;
					buyType=0;
                }
            }
			// The cost is read from `levelPost`, already priced in the right currency by Awake or
			// updateData.
			needRes=levelPost[chooseSkillId];
			buyAnyPanel.GetComponent<BuyAnyByRmb>().SetText(buyType,needRes);
			buyAnyPanel.GetComponent<BuyAnyByRmb>().SetView();
        }
    }

    public void OpenHero()
    {
        Debug.Log("开启英雄 " + heroId);
        // Sets the open flag to 1 whatever was stored and destroys the lock image found in Awake.
        int heroTempOpen = PlayerPrefs.GetInt(heroOpenKey[heroId], 0);
        heroTempOpen = 1;
        PlayerPrefs.SetInt(heroOpenKey[heroId], heroTempOpen);
        Destroy(lockIm.gameObject);
    }

    public void LevelUpFull()
    {
        int heroTempOpen = PlayerPrefs.GetInt(heroOpenKey[heroId], 0);
        // A locked hero (flag 0 or missing) cannot be upgraded.
        if (heroTempOpen == 0)
        {
            return;
        }
        Debug.Log("一键满级 英雄 " + heroId + " 技能 " + chooseSkillId);
        int levelTemp = skillNum[chooseSkillId];
        string achiTemp = "achiDate_4";
        // Counts every level gained. Example: from level 17 this adds 3 to the achievement.
        int achiNum = PlayerPrefs.GetInt(achiTemp, 0) + (20 - levelTemp);
        PlayerPrefs.SetInt(achiTemp, achiNum);
        // Applies the same per-level stat gains as updateData once per missing level. Example:
        // skill 1 from level 17 adds 6 dp and 3 ap.
        for (int i = levelTemp; i < 20; i++)
        {
            skillNum[chooseSkillId]++;
            switch (chooseSkillId)
            {
                case 0:
                    apNum += 3;
                    break;
                case 1:
                    dpNum += 2;
                    apNum++;
                    break;
                case 2:
                    dpNum += 2;
                    spNum++;
                    break;
                case 3:
                    spNum += 3;
                    break;
            }

        }
        PlayerPrefs.SetInt(heroSkillKey[heroId][chooseSkillId], skillNum[chooseSkillId]);
        skillNums[chooseSkillId].GetComponent<Text>().text = "" + skillNum[chooseSkillId];
        // Stores the cost of a level-20 skill (8080), though the buttons are hidden at level 20.
        levelPost[chooseSkillId] = skillNum[chooseSkillId] * skillNum[chooseSkillId] * 20 + 80;
        heroLevelUpPost.GetComponent<Text>().text = "" + levelPost[chooseSkillId];
        PlayerPrefs.SetInt(heroDateKey[heroId][0], apNum);
        PlayerPrefs.SetInt(heroDateKey[heroId][1], dpNum);
        PlayerPrefs.SetInt(heroDateKey[heroId][2], spNum);
        float apx = Mathf.Clamp(apNum * 3, 0, 275);
        float dpx = Mathf.Clamp(dpNum * 3, 0, 275);
        float spx = Mathf.Clamp(spNum * 3, 0, 275);
        apLine.localPosition = new Vector3(-101.5f + apx / 2f, apLine.localPosition.y, apLine.localPosition.z);
        dpLine.localPosition = new Vector3(-101.5f + dpx / 2f, dpLine.localPosition.y, dpLine.localPosition.z);
        spLine.localPosition = new Vector3(-101.5f + spx / 2f, spLine.localPosition.y, spLine.localPosition.z);
        apLine.sizeDelta = new Vector2(apx, apLine.sizeDelta.y);
        dpLine.sizeDelta = new Vector2(dpx, dpLine.sizeDelta.y);
        spLine.sizeDelta = new Vector2(spx, spLine.sizeDelta.y);

        Buttons.transform.localPosition = new Vector3(0f, 1000f, 0f);
        levFullText.transform.localPosition = new Vector3(0f, -140f, 0f);
        updateHeroData();
        GameObject.Find("musicLevelUpFull").GetComponent<AudioSource>().Play();
    }

    public void LevelUp()
    {
        int heroTempOpen = PlayerPrefs.GetInt(heroOpenKey[heroId], 0);
        if (heroTempOpen == 0)
        {
            return;
        }
        if (skillNum[chooseSkillId] % 5 == 4)
        {
            // Balance is the sum of both diamond keys.
            diamandNum = PlayerPrefs.GetInt(diamandKey0, 0) + PlayerPrefs.GetInt(diamandKey1, 0);
            if (diamandNum >= levelPost[chooseSkillId])
            {
                diamandNum -= levelPost[chooseSkillId];

                skillNum[chooseSkillId]++;
                PlayerPrefs.SetInt(heroSkillKey[heroId][chooseSkillId], skillNum[chooseSkillId]);
                skillNums[chooseSkillId].GetComponent<Text>().text = "" + skillNum[chooseSkillId];
                // The raw cost is set before updateData, which divides it by 50 if the new level
                // is a diamond level. Example: 3→4 gives 400 here, then 8.
                levelPost[chooseSkillId] = skillNum[chooseSkillId] * skillNum[chooseSkillId] * 20 + 80;
                heroLevelUpPost.GetComponent<Text>().text = "" + levelPost[chooseSkillId];
                updateData();

                // The new balance is split again with a random 0–17 in the first key, so the sum
                // still equals the balance after payment.
                int d = (int)Mathf.Floor(Random.value * 18);
                PlayerPrefs.SetInt(diamandKey0, d);
                PlayerPrefs.SetInt(diamandKey1, diamandNum - d);
                GameObject.Find("musicLevelUp").GetComponent<AudioSource>().Play();
                Debug.Log("musicLevelUp");
                string achiTemp = "achiDate_4";
                PlayerPrefs.SetInt(achiTemp, PlayerPrefs.GetInt(achiTemp, 0) + 1);
            }
            else
            {
                int m = 0;
                for (int i = 0; i < 4; i++)
                {
                    // Picks the first pack whose threshold exceeds the cost, or pack 3 if none
                    // does. Example: cost 8 picks 0, cost 200 picks 3.
                    if (levelPost[chooseSkillId] < needNum[i])
                    {
                        m = i;
                        break;
                    }
                    else if (i == 3)
                    {
                        m = i;
                    }
                }
                GameObject obj = Instantiate(objCreateBuyDia[m]);
                obj.transform.parent = objParent.transform;
                obj.transform.localPosition = new Vector3(130f, 0f, 0f);
                obj.transform.localScale = new Vector3(1f, 1f, 1f);
                Transform board = obj.transform.Find("Board");
                board.localScale = new Vector3(1f, 1f, 1f);

            }

        }
        else if (skillNum[chooseSkillId] % 5 < 4)
        {
            goldNum = PlayerPrefs.GetInt(goldKey0, 0) + PlayerPrefs.GetInt(goldKey1, 0);
            if (goldNum >= levelPost[chooseSkillId])
            {
                goldNum -= levelPost[chooseSkillId];

                skillNum[chooseSkillId]++;
                PlayerPrefs.SetInt(heroSkillKey[heroId][chooseSkillId], skillNum[chooseSkillId]);
                skillNums[chooseSkillId].GetComponent<Text>().text = "" + skillNum[chooseSkillId];
                levelPost[chooseSkillId] = skillNum[chooseSkillId] * skillNum[chooseSkillId] * 20 + 80;
                heroLevelUpPost.GetComponent<Text>().text = "" + levelPost[chooseSkillId];
                updateData();

                // First gold key gets a random 0–87; the second holds the rest of the new balance.
                int g = (int)Mathf.Floor(Random.value * 88);
                PlayerPrefs.SetInt(goldKey0, g);
                PlayerPrefs.SetInt(goldKey1, goldNum - g);
                GameObject.Find("musicLevelUp").GetComponent<AudioSource>().Play();
                Debug.Log("musicLevelUp");
                string achiTemp = "achiDate_4";
                PlayerPrefs.SetInt(achiTemp, PlayerPrefs.GetInt(achiTemp, 0) + 1);
            }
            else
            {
                int m = 0;
                for (int i = 0; i < 4; i++)
                {
                    // Gold uses the diamond thresholds times 100. Example: level 12 costs
                    // 144*20+80 = 2960, which is not below 2000 but is below 5000, so pack 1.
                    if (levelPost[chooseSkillId] < needNum[i] * 100)
                    {
                        m = i;
                        break;
                    }
                    else if (i == 3)
                    {
                        m = i;
                    }
                }
                GameObject obj = Instantiate(objCreateBuyGold[m]);
                obj.transform.parent = objParent.transform;
                obj.transform.localPosition = new Vector3(130f, 0f, 0f);
                obj.transform.localScale = new Vector3(1f, 1f, 1f);
                // The spawned prefab must have a child named "Board", whose scale is set to 1.
                Transform board = obj.transform.Find("Board");
                board.localScale = new Vector3(1f, 1f, 1f);
            }
        }
    }

    void updateData()
    {
        // Per-level gains: skill 0 gives 3 ap; skill 1 gives 2 dp and 1 ap; skill 2 gives 2 dp and
        // 1 sp; skill 3 gives 3 sp.
        switch (chooseSkillId)
        {
            case 0:
                apNum += 3;
                break;
            case 1:
                dpNum += 2;
                apNum++;
                break;
            case 2:
                dpNum += 2;
                spNum++;
                break;
            case 3:
                spNum += 3;
                break;
        }
        PlayerPrefs.SetInt(heroDateKey[heroId][0], apNum);
        PlayerPrefs.SetInt(heroDateKey[heroId][1], dpNum);
        PlayerPrefs.SetInt(heroDateKey[heroId][2], spNum);
        float apx = Mathf.Clamp(apNum * 3, 0, 275);
        float dpx = Mathf.Clamp(dpNum * 3, 0, 275);
        float spx = Mathf.Clamp(spNum * 3, 0, 275);
        apLine.localPosition = new Vector3(-101.5f + apx / 2f, apLine.localPosition.y, apLine.localPosition.z);
        dpLine.localPosition = new Vector3(-101.5f + dpx / 2f, dpLine.localPosition.y, dpLine.localPosition.z);
        spLine.localPosition = new Vector3(-101.5f + spx / 2f, spLine.localPosition.y, spLine.localPosition.z);
        apLine.sizeDelta = new Vector2(apx, apLine.sizeDelta.y);
        dpLine.sizeDelta = new Vector2(dpx, dpLine.sizeDelta.y);
        spLine.sizeDelta = new Vector2(spx, spLine.sizeDelta.y);
        if (skillNum[chooseSkillId] == 20)
        {
            Buttons.transform.localPosition = new Vector3(0f, 1000f, 0f);
            levFullText.transform.localPosition = new Vector3(0f, -140f, 0f);
        }
        else
        {
            // The cost was already set by the caller; a diamond level divides it by 50, and a
            // level that is a multiple of 5 goes back to gold.
            if (skillNum[chooseSkillId] % 5 == 4)
            {
                levelPost[chooseSkillId] = levelPost[chooseSkillId] / 50;
                LevelUpType.GetComponent<Image>().sprite = diamondSprite;
				buyType=1;
            }
            else if (skillNum[chooseSkillId] % 5 == 0)
            {
                LevelUpType.GetComponent<Image>().sprite = goldSprite;
				buyType=0;
            }
            heroLevelUpPost.GetComponent<Text>().text = "" + levelPost[chooseSkillId];
        }
		needRes=levelPost[chooseSkillId];
		buyAnyPanel.GetComponent<BuyAnyByRmb>().SetText(buyType,needRes);
		buyAnyPanel.GetComponent<BuyAnyByRmb>().SetView();
        updateHeroData();
    }

    public void updateHeroData()
    {
        heroDataNum0 = 0;
        // Example: hero 0 with all skills at 0 gives 1500 + 4*125 = 2000.
        heroDataNum0 += heroZeroNum[heroId];
        for (int i = 0; i < 4; i++)
        {
            heroDataNum0 += skillNum[i] * skillNum[i] * 5 + 125;
        }
        heroData0.GetComponent<Text>().text = "" + heroDataNum0;
        // Fill is the square root of total power over 210, so 44100 fills the bar. Example: 2000 +
        // 500 gives sqrt(2500) / 210 ≈ 0.238.
        float fill = Mathf.Sqrt(heroDataNum0 + heroDataNum1) / 210;
        heroLine.GetComponent<Image>().fillAmount = fill;
    }

    public void AddGold(int i)
    {
        // `g` ranges from -35 to 30. The first key gets the old total minus `g` and the second `i
        // + g`, so the total grows by exactly `i`. Example: total 100, i 50, g 10 gives 90 and 60,
        // for 150.
        int g = 30 - (int)Mathf.Floor(Random.value * 66);
        int goldNum = PlayerPrefs.GetInt(goldKey0, 0) + PlayerPrefs.GetInt(goldKey1, 0);
        PlayerPrefs.SetInt(goldKey0, goldNum - g);
        PlayerPrefs.SetInt(goldKey1, i + g);
    }
    void Update()
    {
    }

}
