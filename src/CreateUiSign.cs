/*
 * Opens the sign-in panel with a five-step grow-in animation, either on click or automatically in
 * Start, where it first stores signIf as 0; FixedUpdate runs the animation that Create starts.
 */
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.EventSystems;

public class CreateUiSign : MonoBehaviour, IPointerClickHandler
{
    public GameObject objCreate;
    public GameObject objParent;

    /// <summary>
    /// -1 while idle; counts animation steps from 0 up to 5 once Create has run.
    /// </summary>
    private int timeUpdate = -1;
    private Transform board;
    private float s;
    private GameObject obj;

    string signIfKey = "signIf";
    int signIf;
    string signDayLastKey = "signDayLast";
    int signDayLast;

    string guideStepKey = "guideStep";

    // Use this for initialization
    void Start()
    {
        signIf = PlayerPrefs.GetInt(signIfKey, 0);
        signDayLast = PlayerPrefs.GetInt(signDayLastKey, 0);
        int day = System.DateTime.Now.DayOfYear;
        // Shows automatically only after the guide step is past 0 and the day of the year is not
        // the last sign-in day, which may lie late in the year before.
        if (PlayerPrefs.GetInt(guideStepKey, 0) > 0 && day != signDayLast)
        {
            signIf = 0;
            PlayerPrefs.SetInt(signIfKey, signIf);
            Create();
        }
    }

    void FixedUpdate()
    {
        if (timeUpdate >= 0)
        {
            timeUpdate++;
            // Scale goes from 0.2 to 1.0 across five fixed steps before the counter is set back to
            // -1.
            s += 0.2f;
            board.transform.localScale = new Vector3(s, s, 1);
            if (timeUpdate == 5)
            {
                timeUpdate = -1;
                s = 0;
            }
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
        // Resetting the accumulator here restarts the grow-in from zero even if a click arrives
        // mid-animation.
        s = 0;
    }
}
