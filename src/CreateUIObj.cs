using UnityEngine;
using UnityEngine.EventSystems;

public class CreateUIObj : MonoBehaviour,IPointerClickHandler {
	private int heroId;//英雄ID
	private string heroIdKey="hero_Id";//玩家选择的英雄的 key
	private string[] heroOpenKey = { "heroOpen_0", "heroOpen_1", "heroOpen_2", "heroOpen_3" };//英雄解锁的 key
	private string foodKey="food";//food的 key

	public GameObject objCreate;//创建的UI
	public GameObject objParent;//创建的UI 母体
	/// <summary>
	/// pos.z selects the click behaviour: -1 starts a match, -2 opens the skill upgrade, -3 opens
	/// the equipment upgrade, and 1 opens the hero purchase. Any other value simply opens the
	/// panel.
	/// </summary>
	public Vector3 pos;//相对位置  多用在点击按钮的 监听点击事件   pos.z == -1时表示开始游戏

	private int timeUpdate = -1;//缩放动画系统
	private Transform board;//动画系统
	private float s;//动画系统

	public bool buyIf;//用游戏的别的UI创建方式创建
	public int buyId;//  参考 public enum NoticePage{buyRiho,JieSho,everyDayTask(3),openFactory(4),toTheExchange(5),Exchange(6),maintenance(7),buyHeroTwo(8),noticEquip,themeOne,themeTwo,themeThree,heroSkill_1_0,heroSkill_1_1,heroSkill_1_2,heroSkill_1_3,CSkill_1,CSkill_2,CSkill_3,CSkill_4,gaiyaosuodingwancheng,maintenanceIsOK,buyHeroOne,openSkill,heroOpenMore};//这个枚举值 选择购买分享的对象
	public bool rihoIf;//多用在点击打开礼包的选择礼包的面板
	public int rihoId;//对应的礼包的ID
	public bool destoryMe;//执行后是否销毁自己

	private GameObject obj;//创建的UI 对象 用作创建后的 共外访问用

	void Start () {

	}

	void FixedUpdate () {
		//缩放动画系统
		if(timeUpdate>=0){
			// Scale-in runs over 10 fixed ticks, growing by 0.1 each, from 0 to 1.0.
			timeUpdate++;
			s+=0.1f;
			board.localScale=new Vector3(s,s,1);
			if(timeUpdate==10){
				timeUpdate=-1;
				s=0;
			}
		}
    }

	//触发点击事件
	public void OnPointerClick(PointerEventData eventData){
		if(pos.z==-1){//如果时开始游戏的按钮
			int heroId=PlayerPrefs.GetInt(heroIdKey,0);
			int isOpen=PlayerPrefs.GetInt(heroOpenKey[heroId],0);//是否已经解锁
			// A locked hero opens the purchase panel instead of starting.
			if(isOpen==0){//未解锁
				create( );
			}else{//以解锁  检查食物是否够
				int food=PlayerPrefs.GetInt(foodKey,0);
				// A match costs 6 food. With too little food the click does nothing.
				if(food>=6){
					food-=6;
					PlayerPrefs.SetInt(foodKey,food);
					string toSceneKey="toScene";//设置加载层场景固定设置
					PlayerPrefs.SetInt(toSceneKey,0);//读取 SceneMain.unity 场景
					Application.LoadLevel("LoadScene");
				}
			}
		}else if(pos.z==-2){//觉醒技能栏
			int heroId=PlayerPrefs.GetInt(heroIdKey,0);
			int isOpen=PlayerPrefs.GetInt(heroOpenKey[heroId],0);//是否已经解锁
			if(isOpen==0){//未解锁
				return ;
			}
			//选择的技能
			int chooseId=PlayerPrefs.GetInt("chooseSkillId_"+heroId,0);
			//技能等级是否可以创建售卖面板
			int skillLev=PlayerPrefs.GetInt("heroSkill_"+heroId+"_"+chooseId,0);
			// Upgrade panels open only below level 20, which acts as the cap.
			if(skillLev<20){//检查 玩家 是否可以购买
				create( );
			}
		}else if(pos.z==-3){//觉醒栏
			//选择的装备
			int chooseId=PlayerPrefs.GetInt("equip_Id",0);
			//装备等级是否可以创建售卖面板
			int skillLev=PlayerPrefs.GetInt("equipLev_"+chooseId,0);
			if(skillLev<20){//检查 玩家 是否可以购买
				create( );
			}
		}else if(pos.z==1){//购买英雄二的超链接
			int heroId=PlayerPrefs.GetInt("hero_Id",0);
			int isOpen=PlayerPrefs.GetInt(heroOpenKey[heroId],0);//是否已经解锁
			if(isOpen==0){//未解锁
				create( );
			}
		}else{
			create( );
		}
	}
	//创建
	public void create( ){
		Debug.Log("create");
		if(destoryMe){
			// The delay of 2 seconds lets the new panel be created before the old parent
			// disappears.
			Destroy(objParent,2);//如果执行后是否销毁自己 就销毁
		}
		if(buyIf){//用游戏的别的UI创建方式创建
			// Buy id 8 becomes 9 for hero 1 and 19 for hero 3. The purchase panel reads the result
			// from the buyIdKey preference.
			int id=buyId;
			if(id==8){//购买英雄二的超链接
				heroId=PlayerPrefs.GetInt(heroIdKey,0);
				if(heroId==1){
					id=9;
				}else if(heroId==3){
					id=19;
				}
			}
			if(id>=15&&id<=18){//觉醒技能栏
				heroId=PlayerPrefs.GetInt(heroIdKey,0);
				int chooseId=PlayerPrefs.GetInt("chooseSkillId_"+heroId,0);
				// Skill ids 15 to 18 are recalculated from the hero's chosen skill, so 15 plus
				// index 0..3.
				id=15+chooseId;
			}
			string buyIdKey="buyIdKey";
			PlayerPrefs.SetInt(buyIdKey,id);
			obj=Instantiate(objCreate);
			// Placed as a sibling of objParent, so it outlives a destroyMe parent.
			obj.transform.parent=objParent.transform.parent;//创建UI的母体 与 此处的 母体的母体  母体的兄弟关系  尽量按这种创建的共外对外的联系方式
			obj.transform.localPosition=pos;//专卖位置
			obj.transform.localScale=new Vector3(1,1,1);
		}else{
			obj=Instantiate(objCreate);
			obj.transform.parent=objParent.transform;//创建UI的母体 与 此处的 母体的母体  母体的兄弟关系  尽量按这种创建的共外对外的联系方式
			obj.transform.localPosition=pos;//专卖位置
			obj.transform.localScale=new Vector3(1,1,1);
			board=obj.transform.Find("Board");
			// Board starts at zero scale for the FixedUpdate scale-in. The prefab must contain a
			// child named "Board".
			board.localScale=new Vector3(0,0,1);
			timeUpdate=0;//动画系统
			s=0;
			if(rihoIf){//设置礼包
				obj.GetComponent<ChooseNotic>().chooseNotic(rihoId);
			}
		}
	}
	//取创建的UI 对象 用作创建后的 共外访问用
	public GameObject GetObj(){
		return obj;
	}
}
