/*
 * Resets Time.timeScale to 1 when the scene wakes, because a timeScale of 0 set elsewhere would
 * otherwise carry into this scene. Escape calls exit on the current Android activity, and loginOk
 * stores the signed-in flag.
 */
using UnityEngine;
using UnityEngine.SocialPlatforms;

public class MainGameDate : MonoBehaviour {
	private string signOkKey="signOk";
	/// <summary>
	/// Awake this instance.
	/// </summary>
	void Awake(){
		Time.timeScale=1;
	}
	/// <summary>
	/// Start this instance.
	/// </summary>
	void Start () {
	
	}
	/// <summary>
	/// 响应游戏控制事件
	/// </summary>
	void Update () {
        if (Input.GetKeyDown(KeyCode.Escape))
        {
            Debug.Log("KeyCode.Escape");
            // On Android, the back button arrives as KeyCode.Escape; the using blocks dispose both
            // Java wrappers after the call.
            using (AndroidJavaClass jc = new AndroidJavaClass("com.unity3d.player.UnityPlayer"))
            {
                using (AndroidJavaObject jo = jc.GetStatic<AndroidJavaObject>("currentActivity"))
                {
                    jo.Call("exit", new object[0]);
                }
            }
        }
	}
	/// <summary>
	/// 登录okBut.
	/// </summary>
	public void loginOk(){
		Debug.Log("确认登录成功");
		// The flag is stored as 1 under signOk; this class never reads it back.
		PlayerPrefs.SetInt(signOkKey,1);
	}
}
