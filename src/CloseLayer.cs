using UnityEngine;
using UnityEngine.EventSystems;

public class CloseLayer : MonoBehaviour,IPointerClickHandler {
	public Transform closeLayer;//关闭谁 变为0 缩小关闭

	// Use this for initialization
	void Start () {
	
	}
	
	// Update is called once per frame
	void Update () {
	
	}

	//触发点击事件
	public void OnPointerClick(PointerEventData eventData){
		// Closing means scaling to zero, so the layer can be reopened by restoring its scale.
		closeLayer.localScale=new Vector3(0,0,1);
	}
}
