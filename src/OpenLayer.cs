using UnityEngine;

/// <summary>
/// Grows up to five panels from zero scale; one may pause the game when fully open.
/// </summary>
public class OpenLayer : MonoBehaviour {
	public Transform[] openLayers;
	private float[] xs=new float[5];
	private float[] ys=new float[5];
	private bool[] gos=new bool[5];
	private CameraMove cameraMove;
	public bool timePauseNeed;
	/// <summary>
	/// The change text.
	/// </summary>
	public bool changeText;
	/// <summary>
	/// 此对象是否需要显示信息。
	/// </summary>
	public GameObject TextChanged;
	/// <summary>
	/// 是否有OK按钮的显示。
	/// </summary>
	public GameObject okButton;
    private int layerId;
    # region 页面扩大缩小的使用函数 
    /// <summary>
    /// Start this instance.
    /// </summary>
    void Start () {
		if(timePauseNeed){
			cameraMove=GameObject.Find("MainCamera").GetComponent<CameraMove>();
		}
	}
	
	/// <summary>
	/// Fixeds the update.
	/// </summary>
	void FixedUpdate () {
		for(int i=0;i<5;i++){
			if(gos[i]){
				// Five steps of 0.2 reach full scale, after which open-finished logic runs.
				if(xs[i]<1){
					xs[i]+=0.2f;
					ys[i]+=0.2f;
					openLayers[i].localScale=new Vector3(xs[i],ys[i],1);
				}
				else{
					// Exact float equality gates the pause, so it runs only if the summed scale
					// lands exactly on 1.
					if(xs[i]==1){
						gos[i]=false;
						if(timePauseNeed){
							// Only panel 0 freezes time; others just pause the camera.
							if(i==0){
								Time.timeScale=0;
							}
							cameraMove.setPause(true);
						}
					}
				}
			}
		}
	}
    /// <summary>
    /// 弹出panel。
    /// </summary>
	public void PauseJni(){
		int i=0;
        this.layerId=i;
		if(changeText){
			Debug.Log("this.name "+this.name);
		}
		else{
			xs[i]=0;
			ys[i]=0;
			gos[i]=true;
		}
	}
    /// <summary>
    /// 根据Id弹出
    /// </summary>
    /// <param name="i">The index.</param>
    public void OpenLayerById(int i){
        this.layerId=i;
		if(changeText){
			Debug.Log("this.name "+this.name);
		}
		else{
			xs[i]=0;
			ys[i]=0;
			gos[i]=true;
		}
	}
    /// <summary>
    /// 根据Id关闭
    /// </summary>
    /// <param name="i">The index.</param>
	public void CloseLayerById(int i){
		// Closing any panel restores time to normal even if another panel is still open.
		openLayers[i].localScale=new Vector3(0,0,1);
		gos[i]=false;
		if(timePauseNeed){
			cameraMove.setPause(false);
		}
		Time.timeScale=1;
	}
    #endregion
}
