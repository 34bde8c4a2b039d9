/*
 * After go, grows an Image from scale 0 toward bigNum while its alpha falls from 1 toward 0 over
 * lastTime*50 physics steps. With loopIf set it restarts from scale 0 and full alpha; otherwise it
 * holds its last state. stop returns it to scale 0 and halts it.
 */
using UnityEngine;
using UnityEngine.UI;

public class UiZoomIn : MonoBehaviour {

	public float bigNum;
	public float lastTime;
	public bool loopIf;

	private int timeUpdate = 0;
	private float speed;
	private float aSpeed;
	private Image c;

	public bool goIf = false;

	void Awake () {
		c = this.transform.GetComponent<Image>();
		this.transform.localScale = new Vector3(0,0,1);
		// Both rates are split over lastTime*50 steps, so a full cycle ends at scale bigNum and
		// alpha 0.
		speed = bigNum/(lastTime*50);
		aSpeed = 1f/(lastTime*50);
	}

	void Start () {
	}

	public void go(){
		goIf = true;
		// Only the first cycle starts partway, so it ends below bigNum and with alpha above zero.
		timeUpdate = (int)Mathf.Floor(Random.value * (lastTime*50));//根据lasttime添加一个随机的时间
		this.transform.localScale = new Vector3(0,0,1);
		c.color = new Color(c.color.r,c.color.g,c.color.b,1);
	}

	public void stop(){
		goIf = false;
		timeUpdate = 0;
		this.transform.localScale = new Vector3(0,0,1);
		c.color = new Color(c.color.r,c.color.g,c.color.b,1);
	}

	public void setColor(Color cc){
		c.color = new Color(cc.r,cc.g,cc.b, c.color.a);
	}
	
	void FixedUpdate () {
		if(goIf){
			if(timeUpdate >= 0){
				timeUpdate++;
				this.transform.localScale = new Vector3(this.transform.localScale.x + speed,this.transform.localScale.y + speed,1);
				c.color = new Color(c.color.r,c.color.g,c.color.b,c.color.a - aSpeed);
			}
			if(timeUpdate >= lastTime*50){
				if(loopIf){
					timeUpdate = 0;
					this.transform.localScale = new Vector3(0,0,1);
					c.color = new Color(c.color.r,c.color.g,c.color.b,1);
				}else{
					// A count of -1 skips the growth block, leaving the last scale and alpha until
					// go or stop is called.
					timeUpdate = -1;
				}
			}
		}
	}
}
