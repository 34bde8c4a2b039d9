/*
 * A click-driven pager that slides moveTransform one moveLength step along x or y. Clicks are
 * ignored while a slide runs. Otherwise a click checks the bounds, records the start coordinate
 * and a target one step away, and FixedUpdate moves beginXY by moveSpeed per step, clamping at the
 * target. Left and up head toward -(mapNum-1)*moveLength; right and down head back toward 0.
 */
using UnityEngine;
using UnityEngine.EventSystems;

public class MoveLayer : MonoBehaviour, IPointerClickHandler{
	public enum MoveForwords{left,right,up,down};
	public MoveForwords moveForwords;
	public Transform moveTransform;
	public float moveLength;
	public int mapNum;
	public float moveSpeed;
	/// <summary>
	/// Holds the x or y coordinate being animated, depending on moveForwords.
	/// </summary>
	private float beginXY;
	private float targetXY;
	private bool go;
	/// <summary>
	/// Start this instance.
	/// </summary>
	void Start () {
		beginXY=0;
		targetXY=0;
		go=false;
	}
	
	/// <summary>
	/// Fixeds the update.
	/// </summary>
	void FixedUpdate () {
		if(go){
			switch(moveForwords){
				case MoveForwords.left:
					beginXY-=moveSpeed;
					// Overshoot is clamped to the target. With moveLength 100 and moveSpeed 30
					// from 0, the steps are -30, -60, -90, then -100.
					if(beginXY<targetXY){
						beginXY=targetXY;
						go=false;
					}
					moveTransform.localPosition=new Vector3(beginXY,moveTransform.localPosition.y,moveTransform.localPosition.z);
					break;
				case MoveForwords.right:
					beginXY+=moveSpeed;
					if(beginXY>targetXY){
						beginXY=targetXY;
						go=false;
					}
					moveTransform.localPosition=new Vector3(beginXY,moveTransform.localPosition.y,moveTransform.localPosition.z);
					break;
				case MoveForwords.up:
					// Up decreases y just as left decreases x, so the most negative y is the last
					// page.
					beginXY-=moveSpeed;
					if(beginXY<targetXY){
						beginXY=targetXY;
						go=false;
					}
					moveTransform.localPosition=new Vector3(moveTransform.localPosition.x,beginXY,moveTransform.localPosition.z);
					break;
				case MoveForwords.down:
					beginXY+=moveSpeed;
					if(beginXY>targetXY){
						beginXY=targetXY;
						go=false;
					}
					moveTransform.localPosition=new Vector3(moveTransform.localPosition.x,beginXY,moveTransform.localPosition.z);
					break;
			}
		}
	}
	
	/// <summary>
	/// 点击时的响应
	/// </summary>
	/// <param name="eventData">Event data.</param>
	public void OnPointerClick(PointerEventData eventData){
		if(!go){
			switch(moveForwords){
				case MoveForwords.left:
					// Example: with mapNum 3 and moveLength 800, left is allowed while x is above
					// -1600, that is from 0 and from -800.
					if(moveTransform.localPosition.x>-(mapNum-1)*moveLength){
						go=true;
						beginXY=moveTransform.localPosition.x;
						targetXY=beginXY-moveLength;
					}
					break;
				case MoveForwords.right:
					// Right is allowed only while x is below 0, the position of the first page.
					if(moveTransform.localPosition.x<0){
						go=true;
						beginXY=moveTransform.localPosition.x;
						targetXY=beginXY+moveLength;
					}
					break;
				case MoveForwords.up:
					if(moveTransform.localPosition.y>-(mapNum-1)*moveLength){
						go=true;
						beginXY=moveTransform.localPosition.y;
						targetXY=beginXY-moveLength;
					}
					break;
				case MoveForwords.down:
					if(moveTransform.localPosition.y<0){
						go=true;
						beginXY=moveTransform.localPosition.y;
						targetXY=beginXY+moveLength;
					}
					break;
			}
		Debug.Log(beginXY);
		}
	}
}
