/*
 * Drives aiming and shooting for a ball launcher, including a beginner guide. Start lays out the
 * arrow's dot balls and listens for "initguide". Update skips touches that begin over UI and moves
 * the dots. It then starts a drag on press, or runs the guide animation while a ball waits and the
 * guide is on. Otherwise it fires on release and turns toward the pointer while the button is
 * held. initGuideHandler clears haveGudie to start the guide, and a press with a waiting ball sets
 * it again.
 */
using UnityEngine;
using System.Collections;
using com.bribevex.Context.Game3D.responder;
using com.bribevex.Context.Game3D.constants;
using com.bribevex.Context.Game3D.manager;
using com.bribevex.Context.Game.Ball;
using com.bribevex.Common;
using com.bribevex.Context.Game3D;
using DG.Tweening;

public class ArrowControl : MonoBehaviour {

	//箭头物体
	public GameObject arrowObject;
	//球的容器
	public GameObject ballContainer;
	//新手引导动画隐藏的手指动画
	public GameObject handObj;

	public GameObject fingerObj;

	//点击箭头相关变量
	private bool isDraging = false;
	private Vector3 offect;
	public float speed = 5f;
	//开始拖动时基本位置的坐标(暂未使用)
	private float baseX;

	//上一次按下鼠标的坐标
	private Vector3 oldMousePos;

	//弹球相对于屏幕的坐标
	private Vector3 screenBallPos;
	//弹球在空间中的旋转角度
	private float rotatey = 0;
	private bool haveGudie = true;
	private float rotateoffset = 2f;
	//是否需要出现新手引导的标志
	private int guideFlag = 0;

	//缩放比例
	private float scaleOffset = 0.05f;
	//当前缩放的大小
	private float scaleS = 1f;

	// Use this for initialization
	void Start () {
		initBalls();
		arrowObject.SetActive(false);
		baseX = Screen.width * 0.125f;
		Singleton<NResponder>.Instance.addEventListener("initguide",initGuideHandler);
	}

	/// <summary>
	/// 更改引导方式
	/// </summary>
	/// <param name="arr">Arr.</param>
	private void initGuideHandler(ArrayList arr){
		//1:初始化球数量没满 2:已满
		guideFlag = (int)arr[0];
		// Flag 1 puts the hand midway in z between the two given balls and turns this object along
		// the line joining them. An x difference of 1 and a z difference of 1 give 45°.
		if(guideFlag == 1){
			BallControl obj1 = arr[1] as BallControl;
			BallControl obj2 = arr[2] as BallControl;
			float offsetX = obj1.gameObject.transform.position.x - obj2.gameObject.transform.position.x;
			float offsetZ = obj1.gameObject.transform.position.z - obj2.gameObject.transform.position.z;
			float positionZ = (obj1.gameObject.transform.position.z + obj2.gameObject.transform.position.z)/2; 
			handObj.transform.position = new Vector3(0.19f,1.32f,positionZ);
			fingerObj.transform.localScale = new Vector3(1f,1f,1f);
			float angle = Mathf.Atan(offsetX / offsetZ) * 180 / Mathf.PI;
			transform.rotation = Quaternion.Euler(0,angle,0);
		}else{
			// Any other flag resets the hand, enlarges the finger fivefold and faces this object
			// straight ahead.
			handObj.transform.localPosition = new Vector3(0.19f,1.32f,-2.64f);
			fingerObj.transform.localScale = new Vector3(5f,5f,1f);
			transform.rotation = Quaternion.Euler(0,0,0);
		}
		// Clearing this lets Update run the guide animation once a ball is waiting.
		haveGudie = false;
	}

	/// <summary>
	/// 初始化弹球
	/// </summary>
	private void initBalls(){
		// z runs from -4 to 4.5 in steps of 0.5, which gives 18 dots.
		for(float i = -4f;i < 5f; i += 0.5f){
			GameObject obj = PrefabPool3DManager.createPrefab(Game3DConfig.arrowSpherePath);
			obj.transform.localPosition = new Vector3(0,0.1f,i);
			obj.transform.parent = arrowObject.transform;
		}
	}
	
	// Update is called once per frame
	void Update () {
		if(IsClickUI()){
			return;
		}

		moveBalls();
		//当鼠标在ui 以外的范围点击，并且当前没有拖动的时候
		if(Input.GetMouseButtonDown(0) && !isDraging && !Singleton<Game3DModelLocator>.Instance.isSuccess){
			// A press starts a drag only when no drag is in progress and isSuccess is false.
			isDraging = true;
			Singleton<BallSignalManager>.Instance.ViewSignalManager.BallSetPanelBeginnerGuidSignal.Dispatch(false);
			//关闭新手引导
			if(Singleton<Game3DModelLocator>.Instance.waitBall != null){
				haveGudie = true;
				//显示小箭头
				activeArrow();
				//关闭新手引导点击界面
				handObj.SetActive(false);
			}
			Vector3 pos = transform.position;
			//获取小球世界坐标并转为屏幕坐标
			screenBallPos = Camera.main.WorldToScreenPoint(pos);
			// The stored point takes the ball's screen x and the pointer's y. Screen y grows
			// upward, so the finger grows only when the press is below the ball.
			oldMousePos = new Vector3(screenBallPos.x,Input.mousePosition.y,0);
			//开始滑动时放大手指
			if(oldMousePos.y < screenBallPos.y){
				fingerObj.transform.DOScale(new Vector3(6f,6f,1f),0.2f);
			}
		}

		// While a ball waits and the guide is on, this branch returns, so release and aiming are
		// skipped for that frame.
		if(Singleton<Game3DModelLocator>.Instance.waitBall != null && !haveGudie){
			if(!arrowObject.active){
				activeArrow();
			}
			//用于新手引导小手放大缩小
			if(guideFlag == 1){
				// The hand pulses by 0.05 per frame between about 0.45 and 1.55, and its y scale
				// is 1.3 times larger.
				scaleS += scaleOffset;
				if(scaleS > 1.5f){
					scaleOffset = -0.05f;
				}else if(scaleS < 0.5f){
					scaleOffset = 0.05f;
				}
				handObj.transform.localScale = new Vector3(scaleS,scaleS * 1.3f,1f);
			}else{
				//往球来回旋转
				rotatey += rotateoffset;
				if(rotatey > 60f){
					rotateoffset = -2f;
				}else if(rotatey < -60f){
					rotateoffset = 2f;
				}
				transform.rotation = Quaternion.Euler(0,rotatey,0);
			}
			return;
		}else if(Input.GetMouseButtonUp(0) && isDraging){//放开鼠标
			//如果此时有点击发射的操作
			//投出的球数目加1，判断是否抽红包
			Singleton<BallModel>.Instance.BallNums ++;
			if(Singleton<BallModel>.Instance.BallNums >= 10){
				Singleton<BallModel>.Instance.BallNums = 0;
				Singleton<BallModel>.Instance.CheckRedPackage();
			}
			isDraging = false;
			ArrayList arr = new ArrayList();
			// The shot direction is this object's forward vector, which the aiming code below
			// sets.
			arr.Add(transform.forward);
			//广播投球
			Singleton<NResponder>.Instance.dispatchEvent("castball",arr);
			//滑动结束不缩放
			arrowObject.SetActive(false);
			fingerObj.transform.DOScale(new Vector3(1f,1f,1f),0.1f);
		}
		//鼠标在箭头范围按下切鼠标未松开
		if(Input.GetMouseButton(0)){
			if(!isDraging){
				return ;
			}
			//获取鼠标相对于屏幕的坐标
			Vector3 mouseScreenPos = new Vector3 (Input.mousePosition.x,Input.mousePosition.y ,Input.mousePosition.z);
			//根据球相对于屏幕坐标和鼠标相对于屏幕的坐标求出向量，用于求角度
			float x = mouseScreenPos.x - screenBallPos.x;
			// Pointer 100 px right of and 100 px above the ball gives atan(1) = 45°. Below the
			// ball the sign flips, so 100 right and 100 below gives -45°. The result is then
			// clamped to ±80°.
			float y = mouseScreenPos.y - screenBallPos.y;
			//角度计算公式
			float angle = Mathf.Atan(x / y) * 180 / Mathf.PI;
			//限制旋转范围
			if(angle < -80){
				angle = -80;	
			}
			if(angle > 80){
				angle = 80;
			}
			//旋转这个物体，箭头为它的子物体
			transform.rotation = Quaternion.Euler(0,angle,0);
		}

	}

	/// <summary>
	/// 显示小箭头
	/// </summary>
	private void activeArrow(){
		for(int i = 0;i < arrowObject.transform.childCount;i++){
			GameObject obj = arrowObject.transform.GetChild(i).gameObject;
			// Reading .material gives each dot its own material instance, which then takes the
			// waiting ball's colour.
			obj.GetComponent<Renderer>().material.color = Singleton<Game3DModelLocator>.Instance.newBallColor;
		}
		arrowObject.SetActive(true);
	}

	/// <summary>
	/// 箭头的弹球自动移动
	/// </summary>
	private void moveBalls(){
		//不在拖动且引导已关闭时不移动
		if(!isDraging && haveGudie){
			// Dots move only while dragging or while the guide is on.
			return;
		}
		//箭头弹球与箭头最近的不允许运动的小球距离
		float minDis = 10f;
		//遍历弹球，移动
		for(int i = 0;i < arrowObject.transform.childCount;i++){
			GameObject maskball = arrowObject.transform.GetChild(i).gameObject;
			// Each dot advances 0.01 in local z per frame and wraps back to 0 at 9.
			float zz = maskball.transform.localPosition.z + 0.01f;

			if(zz >= 9f){
				zz = 0;
			}
			//运动
			maskball.transform.localPosition = new Vector3(0,0.1f,zz);

			//移动停止
			if(isOutOfArea(maskball)){
				// minDis ends as the smallest z of any blocked dot. It starts at 10, above the
				// wrap point, so no dot is hidden when none is blocked.
				if(minDis > zz){
					minDis = zz;
				}
			}
		}

		//遍历球，隐藏不符合范围的球
		for(int i = 0;i < arrowObject.transform.childCount;i++){
			GameObject maskball = arrowObject.transform.GetChild(i).gameObject;
			// Dots beyond the nearest blocked one are hidden with zero scale, which ends the line
			// at the play-area edge or at a settled ball.
			if(maskball.transform.localPosition.z > minDis){
				maskball.transform.localScale = new Vector3(0,0,0);
			}else{
				maskball.transform.localScale = new Vector3(0.2f,0.2f,0.2f);		
			}
		}
		//生成小球
		if(Singleton<Game3DModelLocator>.Instance.waitBall != null && !arrowObject.active){
			activeArrow();
		}
	}

	/// <summary>
	/// 检查弹球是否进入合理范围
	/// </summary>
	/// <returns><c>true</c>, if out of area was ised, <c>false</c> otherwise.</returns>
	/// <param name="obj">Object.</param>
	private bool isOutOfArea(GameObject obj){
		Vector3 pos = obj.transform.position;

		if(pos.x <= -3.6 || pos.x >= 3.6){
			return true;
		}
		for(int i = 0;i < ballContainer.transform.childCount;i++){
			GameObject ball = ballContainer.transform.GetChild(i).gameObject;
			// Only balls whose isNewBall is false block the line. Each one counts as a sphere with
			// radius 0.8 times its x scale, compared by squared distance: an x scale of 0.5 gives
			// radius 0.4 and a threshold of 0.16.
			if(ball.GetComponent<BallControl>().isNewBall == false){
				float radius = ball.transform.localScale.x * 0.8f;
				float z = radius * radius;
				Vector3 center = ball.transform.position;
				if((pos.x - center.x) * (pos.x - center.x) + (pos.y - center.y) * (pos.y - center.y) 
					+ (pos.z - center.z) * (pos.z - center.z) < z)
				{
					return true;
				}
			}
		}
		return false;
	}

	/// <summary>
	/// 检查鼠标是否在ui之内
	/// </summary>
	/// <returns><c>true</c>, if click U was ised, <c>false</c> otherwise.</returns>
	private bool IsClickUI(){
		bool value = false;

		// Only the first touch, and only in the frame it begins, is tested. With no touches, as
		// with mouse input, the result is false.
		if (Input.touchCount > 0)
		{
			if (Input.GetTouch(0).phase == TouchPhase.Began)
			{
				//判断是否在UI上
				if (UnityEngine.EventSystems.EventSystem.current.IsPointerOverGameObject(Input.GetTouch(0).fingerId) == true)
				{
					//输入控制：点击，触屏等在UI上有效。
					value = true;
				}
			}
		}
		return value;
	}
}
