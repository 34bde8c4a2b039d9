/*
 * Shows one description panel at a time, hiding the previous one by flattening its x scale, and
 * moves a selection frame to the chosen tab.
 */
using UnityEngine;
using UnityEngine.EventSystems;

public class ChooseNotic : MonoBehaviour {
	public enum NoticMode{Horizontal,vertical};//横排模式  垂直模拟
	public NoticMode noticMode;//选择的模式
	public GameObject[] noticTextBoard;//描述面板的数组
	private int noticsId;//当前描述面板的ID
	public GameObject buttonKuang;//选择框
	public float startXY;//选择框的起始位置
	public float lengthXY;//选择框位置的相隔距离

	//初始化
	void Start () {
	
	}
	
	void Update () {
	
	}
	//切换描述面板
	public void chooseNotic(int i){
		if(i!=noticsId){
			noticTextBoard[noticsId].transform.localScale=new Vector3(0,1,1);//隐藏
			noticsId=i;
			noticTextBoard[noticsId].transform.localScale=new Vector3(1,1,1);//显示
			if(noticMode==NoticMode.vertical){//两种方式
				// In vertical mode the frame steps down from startXY, and in horizontal mode it
				// steps right. For example, startXY 100, lengthXY 50 and i 2 give y 0.
				buttonKuang.transform.localPosition=new Vector3(0,startXY-i*lengthXY,0);//改变框的位置
			}else if(noticMode==NoticMode.Horizontal){
				buttonKuang.transform.localPosition=new Vector3(startXY+i*lengthXY,0,0);//改变框的位置
			}
		}
	}
}
