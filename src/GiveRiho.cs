/*
 * On click, adds a fixed bundle from the giveNum row chosen by rihoId to stored equipment counts,
 * gold and diamonds, then destroys the given object.
 */
using UnityEngine;
using UnityEngine.EventSystems;

public class GiveRiho : MonoBehaviour, IPointerClickHandler
{
    public int rihoId;
    public GameObject destroyObj;
    string[] equipNumKey = { "equipNum_0", "equipNum_1", "equipNum_2", "equipNum_3" };
    string goldKey0 = "gold_0";
    string goldKey1 = "gold_1";
    string diamandKey0 = "diamand_0";
    string diamandKey1 = "diamand_1";
    /// <summary>
    /// Row layout: counts for equipNum_1, equipNum_2 and equipNum_3, then gold, then diamonds.
    /// </summary>
    int[][] giveNum = { new int[] { 3, 5, 3,    3000,  0 }, new int[] { }};

    // Use this for initialization
    void Start()
    {

    }

    // Update is called once per frame
    void Update()
    {

    }

    public void OnPointerClick(PointerEventData eventData)
    {
        int num = PlayerPrefs.GetInt(equipNumKey[1],0);
        num += giveNum[rihoId][0];
        PlayerPrefs.SetInt(equipNumKey[1], num);

        int num1 = PlayerPrefs.GetInt(equipNumKey[2], 0);
        num1 += giveNum[rihoId][1];
        PlayerPrefs.SetInt(equipNumKey[2], num1);

        int num2 = PlayerPrefs.GetInt(equipNumKey[3], 0);
        num2 += giveNum[rihoId][2];
        PlayerPrefs.SetInt(equipNumKey[3], num2);

        // Gold and diamonds are stored as two keys whose sum is the total, so moving 88 or 18 from
        // the first key to the second raises each total by exactly the row's amount: 3000 more
        // gold and no more diamonds.
        PlayerPrefs.SetInt(goldKey0, PlayerPrefs.GetInt(goldKey0,0)+giveNum[rihoId][3]-88);
        PlayerPrefs.SetInt(goldKey1, PlayerPrefs.GetInt(goldKey1, 0)+88);
        PlayerPrefs.SetInt(diamandKey0, PlayerPrefs.GetInt(diamandKey0, 0)+giveNum[rihoId][4] - 18);
        PlayerPrefs.SetInt(diamandKey1, PlayerPrefs.GetInt(diamandKey1, 0) + 18);

        Destroy(destroyObj);
    }
}
