using UnityEngine;
using UnityEngine.EventSystems;

public class GetSign : MonoBehaviour, IPointerClickHandler
{
    public GameObject destroyObj;

    string signIfKey = "signIf";
    int signIf;
    string daysSignKey = "daysSign";
    int daysSign;
    string signDayLastKey = "signDayLast";
    int signDayLast;
    string signOkKey = "signOk";
    int signOk;
    bool getCan;

    int timeUpdate = -1;

    string[] equipNumKey = { "equipNum_0", "equipNum_1", "equipNum_2", "equipNum_3", "equipNum_4" };
    string foodKey = "food";
    string goldKey0 = "gold_0";
    string goldKey1 = "gold_1";
    string diamandKey0 = "diamand_0";
    string diamandKey1 = "diamand_1";
    string[] heroOpenKey = {"heroOpen_0" , "heroOpen_1" , "heroOpen_2" , "heroOpen_3" };
    int[][] signThing = {   new int[] { 3000, 0, 0, 0, 0, 0, 0, 0, 0, 0 },
                            new int[] { 0, 0, 0, 0, 0, 0, 0, 1, 0, 0 },
                            new int[] { 0, 0, 0, 0, 0, 200, 0, 0, 0, 0 },
                            new int[] { 0, 5000, 0, 0, 0, 0, 0, 0, 0, 0 },
                            new int[] { 10000, 0, 0, 0, 0, 0, 0, 0, 0, 0 },
                            new int[] { 0, 0, 0, 0, 0, 0, 0, 0, 1, 0 },
                            new int[] { 0, 0, 10, 0, 0, 0, 0, 0, 0, 0 },
                            new int[] { 0, 0, 0, 0, 0, 200, 0, 0, 0, 0 },
                            new int[] { 30000, 0, 0, 0, 0, 0, 0, 0, 0, 0 },
                            new int[] { 0, 0, 0, 0, 0, 0, 0, 0, 0, 1 },
                            new int[] { 0, 0, 0, 100, 0, 0, 0, 0, 0, 0 },
                            new int[] { 0, 0, 0, 0, 0, 300, 0, 0, 0, 0 },
                            new int[] { 0, 0, 0, 0, 100, 0, 0, 0, 0, 0 },
                            new int[] { 50000, 0, 0, 0, 0, 0, 0, 0, 0, 0 },
                            new int[] { 0, 1000000, 0, 0, 0, 0, 0, 0, 0, 0 },
                            new int[] { 0, 0, 0, 0, 0, 1000, 0, 0, 0, 0 } };

    public GameObject objGiveView;
    // Use this for initialization
    void Start()
    {
        signDayLast = PlayerPrefs.GetInt(signDayLastKey, 0);
        int day = System.DateTime.Now.DayOfYear;
        if (day != signDayLast)
        {
            signIf = 0;
            PlayerPrefs.SetInt(signIfKey, signIf);
            getCan = true;
        }
        else
        {
            getCan = false;
        }

        daysSign = PlayerPrefs.GetInt(daysSignKey, 0);
        GameObject[] days = new GameObject[16];
        for (int i = 0; i < 10; i++)
        {
            days[i] = GameObject.Find("Day_" + i).gameObject;
            if (i == daysSign)
            {
                if (getCan)
                {
                    days[i].GetComponent<SmallBigLoop>().bigNum = 1.1f;
                    days[i].GetComponent<SmallBigLoop>().reStart();
                }

                GameObject obj = GameObject.Find("DayYes_" + i).gameObject;
                obj.transform.localScale = new Vector3(0, 0, 1);
            }
            else if (i > daysSign)
            {
                GameObject obj = GameObject.Find("DayYes_" + i).gameObject;
                obj.transform.localScale = new Vector3(0, 0, 1);
            }
        }
    }

    void GiveThing(int i)
    {
        for (int j = 0; j < 10; j++)
        {
            if (signThing[i][j] > 0)
            {
                CreateGiveView(j, signThing[i][j]);
                switch (j)
                {
                    case 0:
                        PlayerPrefs.SetInt(goldKey0, PlayerPrefs.GetInt(goldKey0, 0) + signThing[i][j]-3155);
                        PlayerPrefs.SetInt(goldKey1, PlayerPrefs.GetInt(goldKey1, 0)+3155);
                        break;
                    case 1:
                    case 2:
                    case 3:
                    case 4:
                        PlayerPrefs.SetInt(equipNumKey[j - 1], PlayerPrefs.GetInt(equipNumKey[j - 1], 0) + signThing[i][j]);
                        break;
                    case 5:
                        PlayerPrefs.SetInt(diamandKey0, PlayerPrefs.GetInt(diamandKey0, 0) + signThing[i][j]-155);
                        PlayerPrefs.SetInt(diamandKey1, PlayerPrefs.GetInt(diamandKey1, 0)+155);
                        break;
                    case 6:
                        PlayerPrefs.SetInt(foodKey, PlayerPrefs.GetInt(foodKey, 0) + signThing[i][j]);
                        break;
                    case 7:
                        PlayerPrefs.SetInt(heroOpenKey[1], signThing[i][j]);
                        break;
                    case 8:
                        PlayerPrefs.SetInt(heroOpenKey[3], signThing[i][j]);
                        break;
                    case 9:
                        PlayerPrefs.SetInt(heroOpenKey[0], signThing[i][j]);
                        break;
                }
                break;
            }
        }
    }

    void GiveOk()
    {
        if (getCan)
        {
            GiveThing(daysSign);

            signDayLast = System.DateTime.Now.DayOfYear;
            signIf = 1;
            daysSign++;
            daysSign = Mathf.Clamp(daysSign, 0, 15);
            PlayerPrefs.SetInt(signIfKey, signIf);
            PlayerPrefs.SetInt(daysSignKey, daysSign);
            PlayerPrefs.SetInt(signDayLastKey, signDayLast);
        }
    }

    void FixedUpdate()
    {
        if (timeUpdate >= 0 && timeUpdate < 60)
        {
            timeUpdate++;
            if (timeUpdate%20 == 0)
            {
                signOk = PlayerPrefs.GetInt(signOkKey, 0);
                if (signOk == 1)
                {
                    GiveOk();
                    timeUpdate = 60;
                    Destroy(destroyObj);
                }
            }
        }
    }

    public void OnPointerClick(PointerEventData eventData)
    {
        if (timeUpdate < 0)
        {
            GiveOk();

            Destroy(destroyObj);
        }
        else if (timeUpdate >= 60)
        {
            signOk = PlayerPrefs.GetInt(signOkKey, 0);
            if (signOk == 1)
            {
                GiveOk();
                Destroy(destroyObj);
            }
            else if (signOk == 0)
            {
                Destroy(destroyObj);
            }
        }     
    }

    void CreateGiveView(int i,int n)
    {
        GameObject obj = Instantiate(objGiveView);
        obj.transform.parent = GameObject.Find("Canvas").transform;
        obj.transform.localPosition = new Vector3(0, 0, 0);
        obj.transform.localScale = new Vector3(1, 1, 1);
        obj.GetComponent<GiveView>().SetType(i);
        if (i == 1 && n == 1000000)
        {
            obj.GetComponent<GiveView>().bulletsMost = true;
        }
        obj.GetComponent<GiveView>().SetNum(n);
    }

    void JniLogin()
    {
#if UNITY_ANDROID
        using (AndroidJavaClass pluginClass = new AndroidJavaClass("com.unity3d.player.UnityPlayer"))
        {
            using (AndroidJavaObject activity = pluginClass.GetStatic<AndroidJavaObject>("currentActivity"))
            {
                activity.Call("login");
            }
        }
#endif
    }
}
