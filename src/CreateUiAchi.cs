/*
 * Shows a popup panel with a grow-in animation when clicked, and keeps an indicator object lit
 * while any of the first four achievement counters stored in PlayerPrefs has reached its target.
 * Start stores those four levels and counters as zero on a new day of the year and otherwise
 * checks them at once. FixedUpdate rechecks them every 50 physics steps and drives the animation
 * that Create starts.
 */
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.EventSystems;

public class CreateUiAchi : MonoBehaviour, IPointerClickHandler
{
    public GameObject objCreate;
    public GameObject objParent;
    public GameObject lightCan;

    /// <summary>
    /// Steps of the open animation; -1 means idle, and Create sets it to 0.
    /// </summary>
    private int timeUpdate = -1;
    private int timeUpdate2;
    private Transform board;
    private float s;
    private GameObject obj;

    string[] achiLevKey = { "achiLev_0", "achiLev_1", "achiLev_2", "achiLev_3", "achiLev_4", "achiLev_5", "achiLev_6", "achiLev_7" };
    int[] achiLev = new int[8];
    string[] achiDateKey = { "achiDate_0", "achiDate_1", "achiDate_2", "achiDate_3", "achiDate_4", "achiDate_5", "achiDate_6", "achiDate_7" };
    int[] achiDate = new int[8];

    string achiDayLastKey = "achiDayLast";
    int lastDay;

    // Use this for initialization
    void Start()
    {
        // Only the day of the year is kept, so any other day number than the stored one (a lower
        // one in a new year) counts as a new day.
        lastDay = PlayerPrefs.GetInt(achiDayLastKey, 0);
        int day = System.DateTime.Now.DayOfYear;
        // On a new day the arrays still hold their initial zeros, so each of the first four levels
        // and counters is stored as zero.
        if (day != lastDay)
        {
            for (int i = 0; i < 4; i++)
            {
                PlayerPrefs.SetInt(achiLevKey[i], achiLev[i]);
                PlayerPrefs.SetInt(achiDateKey[i], achiDate[i]);
            }
            PlayerPrefs.SetInt(achiDayLastKey, day);
        }
        else
        {
            CanGet();
        }
    }

    void CanGet()
    {
        bool changeType = false;
        for (int i = 0; i < 4; i++)
        {
            achiLev[i] = PlayerPrefs.GetInt(achiLevKey[i], 0);
            achiDate[i] = PlayerPrefs.GetInt(achiDateKey[i], 0);
            // The target doubles with each level: level 0 needs 10, and level 2 needs 10 * 2 * 2 =
            // 40.
            int m = GetNum(10, achiLev[i]);
            if (achiDate[i] >= m)
            {
                changeType = true;
                break;
            }
        }
        lightCan.SetActive(changeType);
    }

    void FixedUpdate()
    {
        if (timeUpdate >= 0)
        {
            timeUpdate++;
            // Over five steps the board scales 0.2, 0.4, 0.6, 0.8 and 1.0, then the counter
            // returns to -1 and the scale accumulator to 0.
            s += 0.2f;
            board.transform.localScale = new Vector3(s, s, 1);
            if (timeUpdate == 5)
            {
                timeUpdate = -1;
                s = 0;
            }
        }

        timeUpdate2++;
        if (timeUpdate2 % 50 == 0)
        {
            CanGet();
        }
    }

    public void OnPointerClick(PointerEventData eventData)
    {
        Create();
    }

    void Create()
    {
        obj = Instantiate(objCreate);
        obj.transform.parent = objParent.transform;
        obj.transform.localPosition = new Vector3(0, 0, 0);
        obj.transform.localScale = new Vector3(1, 1, 1);
        board = obj.transform.Find("Board");
        board.transform.localScale = new Vector3(0, 0, 1);
        timeUpdate = 0;
    }

    int GetNum(int num, int lev)
    {
        int m = 1;
        for (int i = 0; i < lev; i++)
        {
            m *= 2;
        }
        m *= num;
        return m;
    }
}
