/*
 * Drives the hero selection screen. Start restores the saved hero and places its model, data board
 * and selection frames, and Choose swaps heroes and saves the new one. FixedUpdate spins the
 * preview, lets one finger drag it round and times an animation cycle. heroId indexes four-element
 * arrays that Awake allocates before Start fills them by name lookup.
 */
using UnityEngine;

public class ChooseHero : MonoBehaviour {
	private Transform c;//英雄选择框
	private Transform c2;
	private Transform[] heroKuangs;//所有英雄选择框Transform的数组
	private Transform[] heroGaines;//所有英雄Transform的数组
	private Transform[] heroDateBoard;//装备详细描述板Transform的数组
	public int heroId;//选择的英雄序号
	public Transform[] heroV;//可旋转预览的英雄的数组

	bool downIng;//触屏时的判断
	int downIngFingerId;
	float touchX;//touchX旋转英雄预览用
	private float downX;//touchX旋转英雄预览用
	private float ry;//touchX旋转英雄预览用

	int timeUpdate;
	/// <summary>
	/// For each hero, this gives the fixed step at which AnimatorId goes to 1 and the step at which
	/// it returns to 0. The counter wraps at 250.
	/// </summary>
	int[][] aTime = { new int[] { 5, 55 }, new int[] { 5, 55 }, new int[] { 5, 55 }, new int[] { 5, 55 } };//英雄动画配置

	void Awake(){
		heroKuangs=new Transform[4];
		heroGaines=new Transform[4];
		heroDateBoard=new Transform[4];
	}
	
	void Start () {
		// The saved value must be 0 to 3, or the array lookups below fail.
		heroId=PlayerPrefs.GetInt("hero_Id",0);//取玩家保存的英雄序号
		Debug.Log("Start heroId"+heroId);
		c=GameObject.Find("heroKuangC").transform;//查找 英雄选择框
		c2=GameObject.Find("heroKuangC2").transform;
		heroKuangs[0]=GameObject.Find("heroKuang0").transform;//查找 所有英雄选择框Transform的数组
		heroKuangs[1]=GameObject.Find("heroKuang1").transform;
		heroKuangs[2]=GameObject.Find("heroKuang2").transform;
		heroKuangs[3]=GameObject.Find("heroKuang3").transform;
		heroGaines[0]=GameObject.Find("heroGaine0").transform;//查找 所有英雄Transform的数组
		heroGaines[1]=GameObject.Find("heroGaine1").transform;
		heroGaines[2]=GameObject.Find("heroGaine2").transform;
		heroGaines[3]=GameObject.Find("heroGaine3").transform;
		heroDateBoard[0]=GameObject.Find("equipBoard_0").transform;//查找 装备详细描述板Transform的数组
		heroDateBoard[1]=GameObject.Find("equipBoard_1").transform;
		heroDateBoard[2]=GameObject.Find("equipBoard_2").transform;
		heroDateBoard[3]=GameObject.Find("equipBoard_3").transform;
		heroGaines[heroId].localPosition=new Vector3(0,0,0);//显示选中的英雄
		heroDateBoard[heroId].localPosition=new Vector3(260,40,0);//最显示选中的英雄装备详细描述板
		c.position = new Vector3(heroKuangs[heroId].position.x,heroKuangs[heroId].position.y,c.position.z);//英雄选择框对齐 选中的英雄
		c2.position=c.position;
	}
	
	void FixedUpdate () {
		timeUpdate++;//动画调用
		bool fingerOn=false;
		for(int i = 0; i <Input.touchCount; ++i) {
			Touch touch = Input.GetTouch(i);  
			switch (touch.phase) {
			case TouchPhase.Began:
				// Only the first finger down is tracked. Its start x and the model's current yaw
				// are kept as the base for the drag.
				if(!downIng){
					downIngFingerId=touch.fingerId;
					downIng=true;
					downX=touch.position.x;//触屏时的判断
					ry=heroV [heroId].eulerAngles.y;//接受当前英雄的旋转角度
				}
				break;
			case TouchPhase.Moved:
			case TouchPhase.Stationary:
				if(downIng && downIngFingerId==touch.fingerId){//触屏时的判断
					// The yaw is the base minus the horizontal drag in pixels. Starting at x 300
					// and now at 360 turns the model to 60 degrees below ry.
					touchX=touch.position.x-downX;//触屏时的判断
					heroV [heroId].eulerAngles=new Vector3 (heroV [heroId].eulerAngles.x,ry-touchX,heroV [heroId].eulerAngles.z);//旋转当前英雄
				}
				break;
			case TouchPhase.Ended:
				if(downIngFingerId==touch.fingerId){//触屏时的判断
					downIng=false;
				}
				break;
			case TouchPhase.Canceled:
				if(downIngFingerId==touch.fingerId){//触屏时的判断
					downIng=false;
				}
				break;
			}
			fingerOn|=touch.fingerId==downIngFingerId;
		}
		// A finger can lift in a frame with no physics step, so a finger that is gone ends the drag.
		if(!fingerOn){
			downIng=false;
		}
		// The idle spin of one degree per step is added after any drag. While a finger is held,
		// the model therefore sits one degree past the dragged angle.
		heroV [heroId].eulerAngles=new Vector3 (heroV [heroId].eulerAngles.x,heroV [heroId].eulerAngles.y+1,heroV [heroId].eulerAngles.z);
		//控制不同的英雄的动作
		if(timeUpdate==aTime[heroId][0]){
			SetAnimator(heroId,1);
		}else if(timeUpdate==aTime[heroId][1]){
			SetAnimator(heroId,0);
		}else if(timeUpdate==250){
			timeUpdate=0;
		}
    }

	void Update () {

	}
	//英雄选择方法
	public void Choose(int i){
		//英雄选择框动画添加
		if(heroId!=i){
			// Resetting the counter lets the newly chosen hero start its action at step 5.
			timeUpdate=0;//执行一次开始重新计算
			heroGaines[heroId].localPosition=new Vector3(0,-1500,0);//将选中的英雄移除出屏幕
			heroDateBoard[heroId].localPosition=new Vector3(2000,2000,0);//将装备详细描述板移除出屏幕
			heroId=i;
			PlayerPrefs.SetInt("hero_Id",heroId);//保存
			Debug.Log("选择英雄 "+heroId);
			heroGaines[heroId].localPosition=new Vector3(0,0,0);//将选中的英雄移入屏幕
			heroDateBoard[heroId].localPosition=new Vector3(260,40,0);//将选中的英雄装备详细描述板移入屏幕
			c.position = new Vector3(heroKuangs[i].position.x,heroKuangs[i].position.y,c.position.z);//英雄选择框对齐 选中的英雄
			c2.position=c.position;
			heroV [heroId].eulerAngles=new Vector3 (0,180,0);//选中的英雄回旋转到 正常的摆放方向
		}
	}
	//设置动作的方法
    //设置Animator为我们需要播放的动画
    private void SetAnimator(int i ,int j)
    {
		Debug.Log("英雄 动作 "+i+" "+j);
        heroV[i].GetComponent<Animator>().SetInteger("AnimatorId", j);
    }
}
