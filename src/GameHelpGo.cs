/*
 * Go creates a copy of the help panel under the root of this object's hierarchy, at zero local
 * position and unit scale.
 */
using UnityEngine;

public class GameHelpGo : MonoBehaviour
{
    public GameObject gameHelpPanel;

    public void Go()
    {
        GameObject obj = Instantiate(gameHelpPanel);
        obj.transform.parent = transform.root;
        obj.transform.localScale = new Vector3(1, 1, 1);
        obj.transform.localPosition = new Vector3(0, 0, 0);
    }

    void Start()
    {

    }

    // Update is called once per frame
    void Update()
    {

    }
}
