/*
 * setText shows the given string with "ss" appended; thisTest scales this object uniformly by a
 * parsed integer, and int.Parse throws on non-numeric input.
 */
using UnityEngine;
using UnityEngine.UI;

public class test : MonoBehaviour {

	public Transform thisText;

	void Start () {
		
	}

	void Update () {
		
	}
	
	public void setText(string s){
		thisText.GetComponent<Text>().text = s + "ss";
	}

	public void thisTest(string s){
		int a = int.Parse (s);
		this.transform.localScale = new Vector3 (a, a, a);
	}

	void OnGUI () {
	}
}
