using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// Wraps an NPC image and the UiZoomIn on its ring object.
/// </summary>
public class NpcSignControl : MonoBehaviour {
	public GameObject ring;
	private UiZoomIn uiZoomIn;
	/// <summary>
	/// Awake this instance.
	/// </summary>
	void Awake()
	{
		// Cached once; ring must carry UiZoomIn before the setters below are called.
		uiZoomIn=ring.GetComponent<UiZoomIn>();
	}
	
	/// <summary>
	/// Update this instance.
	/// </summary>
	void Update () {
	
	}
	/// <summary>
	/// 颜色渐变效果控制
	/// </summary>
	/// <param name="b">If set to <c>true</c> b.</param>
	public void SetZoomIn(bool b){
		if(b){
			uiZoomIn.go();
		}
		else{
			uiZoomIn.stop();
		}
	}
	/// <summary>
	/// 外环颜色
	/// </summary>
	/// <param name="c">C.</param>
	public void SetRingColor(Color c){
		uiZoomIn.setColor(c);
	}
	/// <summary>
	/// ncp颜色
	/// </summary>
	/// <param name="c">C.</param>
	public void SetColor(Color c){
		GetComponent<Image>().color=c;
	}
}
