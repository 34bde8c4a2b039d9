/*
 * Shows and performs the level-up of one piece of equipment, chosen by equipId, whose level is
 * stored in PlayerPrefs up to a cap of 20. SetLevel reads the level, fills in two stat texts and
 * the cost, picks gold or diamonds as currency and hands the cost to the BuyAnyByRmb panel.
 * LevelUp spends the currency, saves the new level and calls SetLevel again, or opens a purchase
 * panel when funds are short. Gold and diamonds are each stored as the sum of two keys;
 * LevelUpFullDia and LevelUpFull jump straight to level 20.
 */
using UnityEngine;
using UnityEngine.UI;

public class EquipDate : MonoBehaviour
{
    public GameObject levFullText;
    public GameObject buttles;
    public GameObject equipLevelUpType;
    public Sprite goldSprite;
    public Sprite diamondSprite;
    public RectTransform equipLevelUpPost;
    int levelPost;
    int goldNum;
    int diamandNum;

    string goldKey0 = "gold_0";
    string goldKey1 = "gold_1";
    string diamandKey0 = "diamand_0";
    string diamandKey1 = "diamand_1";
    string[] equipLevKey = { "equipLev_0", "equipLev_1", "equipLev_2", "equipLev_3", "equipLev_4" };
    string[] equipNumKey = {"equipNum_0" , "equipNum_1" , "equipNum_2" , "equipNum_3"};
    /// <summary>
    /// Thresholds that pick which purchase panel opens when funds are short; gold costs are
    /// compared against them times 100.
    /// </summary>
    int[] needNum = { 20, 50, 150, 315 };

    public int equipId;
    int lev;
    int num0;
    int num1;

    public RectTransform equipLevText;
    public RectTransform equipNumText0;
    public RectTransform equipNumText1;

    public GameObject[] objCreateBuyDia;
    public GameObject[] objCreateBuyGold;
    public GameObject objParent;
    public GameObject buyAnyPanel;

    int buyType;
    int needRes;
    // Use this for initialization
    void Start()
    {
        SetLevel();

        // Below the cap the full-level label is parked off screen at y 700; SetLevel swaps the
        // label and buttons at level 20.
        if (lev < 20)
        {
            levFullText.transform.localPosition = new Vector3(0, 700, 0);
        }
    }

    // Update is called once per frame
    void Update()
    {

    }

    void SetLevel()
    {
        lev = PlayerPrefs.GetInt(equipLevKey[equipId], 0);
        equipLevText.GetComponent<Text>().text = "" + lev;
        switch (equipId)
        {
            case 0:
                num0 = 100 + lev * 20;
                num1 = 100 + lev * 10;
                // Cost grows with the square of the level and uses the same formula for every
                // equipId: level 3 costs 3 * 3 * 25 + 75 = 300.
                levelPost = lev * lev * 25 + 75;
                break;
            case 1:
                num0 = 80 + lev * 20;
                num1 = 50 + lev * 5;
                levelPost = lev * lev * 25 + 75;
                break;
            case 2:
                num0 = 500 + lev * 100;
                num1 = 110 + lev * 10;
                levelPost = lev * lev * 25 + 75;
                break;
            case 3:
                num0 = 1000 + lev * 200;
                num1 = 120 + lev * 10;
                levelPost = lev * lev * 25 + 75;
                break;
            case 4:
                num0 = 110 + lev * 20;
                num1 = 110 + lev * 10;
                levelPost = lev * lev * 25 + 75;
                break;
        }
        equipNumText0.GetComponent<Text>().text = ""+num0;
        equipNumText1.GetComponent<Text>().text = ""+num1;

        // Levels 4, 9, 14 and 19 are paid in diamonds at a fiftieth of the formula with integer
        // division, so level 4 gives 475 / 50 = 9; levels 0, 5, 10, 15 and 20 set gold. Other
        // levels keep the sprite and buyType from the previous call.
        if (lev % 5 == 4)
        {
            levelPost /= 50;
            equipLevelUpType.GetComponent<Image>().sprite = diamondSprite;
            buyType = 1;
        }
        else if (lev % 5 == 0)
        {
            equipLevelUpType.GetComponent<Image>().sprite = goldSprite;
            buyType = 0;
        }
        equipLevelUpPost.GetComponent<Text>().text = "" + levelPost;

        needRes = levelPost;
        buyAnyPanel.GetComponent<BuyAnyByRmb>().SetText(buyType, needRes);
        buyAnyPanel.GetComponent<BuyAnyByRmb>().SetView();

        if (lev >= 20)
        {
            buttles.transform.localPosition = new Vector3(0, 700, 0);
            levFullText.transform.localPosition = new Vector3(0, -100, 0);
        }
    }

    public void LevelUp()
    {
        if (lev % 5 == 4)
        {
            // Total diamonds are the sum of both keys; after paying, a random 0 to 8 goes to the
            // first key and the rest to the second, so only the sum matters. With 25 owned and a
            // cost of 9, 16 remain, split for example as 3 and 13.
            diamandNum = PlayerPrefs.GetInt(diamandKey0, 0) + PlayerPrefs.GetInt(diamandKey1, 0);
            if (diamandNum >= levelPost)
            {
                diamandNum -= levelPost;

                int d = (int)Mathf.Floor(Random.value * 9);

                PlayerPrefs.SetInt(diamandKey0, d);
                PlayerPrefs.SetInt(diamandKey1, diamandNum - d);

                lev++;
                PlayerPrefs.SetInt(equipLevKey[equipId], lev);
                SetLevel();

                GameObject.Find("musicLevelUp").GetComponent<AudioSource>().Play();

                // Each successful level-up adds one to the achievement counter stored under this
                // key.
                string achiKey = "achiDate_4";
                PlayerPrefs.SetInt(achiKey, PlayerPrefs.GetInt(achiKey, 0) + 1);
            }
            else
            {
                // Chooses the first panel whose threshold exceeds the cost, falling back to the
                // last; a cost of 9 is below 20 and opens panel 0.
                int m = 0;
                for (int i = 0; i < 4; i++)
                {
                    if (levelPost < needNum[i])
                    {
                        m = i;
                        break;
                    }

                    if (i == 3)
                    {
                        m = i;
                    }
                }
                GameObject obj = Instantiate(objCreateBuyDia[m]);
                obj.transform.parent = objParent.transform;
                obj.transform.localPosition = new Vector3(0, 0, 0);
                obj.transform.localScale = new Vector3(1, 1, 1);
                Transform board = obj.transform.Find("Board");
                board.localScale = new Vector3(1, 1, 1);
            }
        }
        else
        {
            goldNum = PlayerPrefs.GetInt(goldKey0, 0) + PlayerPrefs.GetInt(goldKey1, 0);
            if (goldNum >= levelPost)
            {
                goldNum -= levelPost;

                // Same split as for diamonds, with a random 0 to 98 kept in the first key.
                int g = (int)Mathf.Floor(Random.value * 99);

                PlayerPrefs.SetInt(goldKey0, g);
                PlayerPrefs.SetInt(goldKey1, goldNum - g);

                lev++;
                PlayerPrefs.SetInt(equipLevKey[equipId], lev);
                SetLevel();

                GameObject.Find("musicLevelUp").GetComponent<AudioSource>().Play();
                Debug.Log("musicLevelUp");

                string achiKey = "achiDate_4";
                PlayerPrefs.SetInt(achiKey, PlayerPrefs.GetInt(achiKey, 0) + 1);
            }
            else
            {
                int m = 0;
                for (int i = 0; i < 4; i++)
                {
                    // Gold thresholds are 2000, 5000, 15000 and 31500; a cost of 475 opens panel 0
                    // and any cost of 15000 or more opens panel 3.
                    if (levelPost < needNum[i] * 100)
                    {
                        m = i;
                        break;
                    }

                    if (i == 3)
                    {
                        m = i;
                    }
                }
                GameObject obj = Instantiate(objCreateBuyGold[m]);
                obj.transform.parent = objParent.transform;
                obj.transform.localPosition = new Vector3(0, 0, 0);
                obj.transform.localScale = new Vector3(1, 1, 1);
                Transform board = obj.transform.Find("Board");
                board.localScale = new Vector3(1, 1, 1);
            }
        }
    }

    public void LevelUpFullDia()
    {
        // Needs 150 diamonds in total; 55 is taken from the first key and 95 from the second, and
        // the two results are written to the opposite keys, which leaves the sum 150 lower.
        int num = PlayerPrefs.GetInt(diamandKey0, 0) + PlayerPrefs.GetInt(diamandKey1, 0);
        if (num >= 150)
        {
            int num0 = PlayerPrefs.GetInt(diamandKey0, 0) - 55;
            int num1 = PlayerPrefs.GetInt(diamandKey1, 0) - 95;

            PlayerPrefs.SetInt(diamandKey0, num1);
            PlayerPrefs.SetInt(diamandKey1, num0);
            LevelUpFull();

        }
        else
        {
            GameObject obj = Instantiate(objCreateBuyDia[2]);
            obj.transform.parent = objParent.transform;
            obj.transform.localPosition = new Vector3(0, 0, 0);
            obj.transform.localScale = new Vector3(1, 1, 1);
            Transform board = obj.transform.Find("Board");
            board.localScale = new Vector3(1, 1, 1);
        }
    }

    public void LevelUpFull()
    {
        if (lev < 20)
        {
            string achiKey = "achiDate_4";
            // The achievement counter gains one for each skipped level, so from level 12 it rises
            // by 8.
            PlayerPrefs.SetInt(achiKey, PlayerPrefs.GetInt(achiKey, 0) + 20 - lev);

            lev = 20;
            if (equipId == 0 || equipId == 4)
            {
                // For equipment 0 and 4 the count stored under the first equipNum key is set to
                // 1000000.
                PlayerPrefs.SetInt(equipNumKey[0], 1000000);
            }
            PlayerPrefs.SetInt(equipLevKey[equipId], lev);
            SetLevel();

            
            GameObject.Find("musicLevelUpFull").GetComponent<AudioSource>().Play();
        }

        
    }
}
