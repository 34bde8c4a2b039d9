/*
 * Destroys a target object either automatically a set number of seconds after start, or on click
 * when automatic mode is off.
 */
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.EventSystems;

public class DestroyUIObj : MonoBehaviour, IPointerClickHandler
{
    public GameObject destroyObj;
    public int waitTime;
    public bool autoIf;

    // Use this for initialization
    void Start()
    {
        if (autoIf)
        {
            Destroy(destroyObj, waitTime);
        }
    }

    // Update is called once per frame
    void Update()
    {

    }

    public void OnPointerClick(PointerEventData eventData)
    {
        if (!autoIf)
        {
            des();
        }
    }

    public void des()
    {
        Debug.Log("des");
        // A wait of 0 destroys at once; otherwise the int is taken as a delay in seconds.
        if (waitTime == 0)
        {
            Destroy(destroyObj);
        }
        else
        {
            Destroy(destroyObj, waitTime);
        }
    }
}
