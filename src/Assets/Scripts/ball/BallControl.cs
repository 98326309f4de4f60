/*
 * Drives one ball on the table. Each frame it keeps its label and shadow following it, updates its
 * moving state, removes it once it falls away and, when IsDescBall is set, bobs it up and down.
 * setValue turns the value into the shown text, scale, colour or texture. setBuff attaches at most
 * one particle effect. On hitting another ball, a bomb ball dispatches "playbombball". Otherwise
 * two equal values, or a colour ball, merge: one ball keeps or raises its value and the other is
 * sent in a "removeball" event. Balls flagged isNewBall never merge.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;
using TMPro;
using DG.Tweening;
using com.bribevex.Common;
using com.bribevex.Context.Game3D.constants;
using com.bribevex.Context.Game3D;
using com.bribevex.Context.Game3D.manager;
using com.bribevex.Context.Game3D.responder;
using static com.bribevex.ManagerMediator;
using com.bribevex.ChannelSDK;

using com.bribevex.Context.Game.Ball;
/**
 * 小球控制类
 */

public class  BallControl : MonoBehaviour
{
    //数值
    public GameObject textObject;
	//标注值
	public int value = 0;
	//大小
	private float toScale = 1.0f;
	//问号小球需要的
	public GameObject ModelObj;
	public GameObject shadowObj;
	/// <summary>
	/// perRadian is the phase step per frame and radius the height of the bob; a full sine cycle
	/// takes about 2π/0.08 ≈ 79 frames and moves ±0.15 units around oldPos.
	/// </summary>
	private float perRadian = 0.08f;
	private float radius = 0.15f;
	public bool IsDescBall = false;
	private float radian;
	//开始球的位置
	private Vector3 oldPos;
	//球的类型
	public BallType ballType = BallType.number;
	//buff效果
	public BallBuffType buffType = BallBuffType.empty;
	public GameObject buffEffect;//当前小球特效
	public bool isMoving = false;//判断是否移动
    public bool isNewBall = false;//是否新生成的球 再生成第一个球后会被置为false
    public bool haveColid = false;//是否触碰游戏结束的区域
    /// <summary>
    /// 设置buff
    /// </summary>
    public bool setBuff(BallBuffType type){
		if(buffType == type){
			return false;
		}
		if(type == BallBuffType.empty){
			if(buffEffect != null){
				Destroy(buffEffect);
				buffEffect = null;
			}
			buffType = type;
			return true;
		}
		else if(buffType != BallBuffType.empty){
			return false;
		}
		buffType = type;
		if(buffType == BallBuffType.red){
			buffEffect = PrefabPool3DManager.createPrefab(Game3DConfig.prefabEffectRed);
		}
		else if(buffType == BallBuffType.star){
			buffEffect = PrefabPool3DManager.createPrefab(Game3DConfig.prefabEffectStar);
		}
		
		if(buffEffect != null){
			buffEffect.transform.parent = transform;
			buffEffect.transform.localPosition = new Vector3(0,0,0);
			var partShape = buffEffect.GetComponent<ParticleSystem>().shape;
			// The emitter radius follows the ball's scale so particles sit just outside it;
			// toScale 1.0 gives 1.05.
			partShape.radius = toScale + 0.05f;
			buffEffect.GetComponent<ParticleSystem>().Play();
		}
		return true;
    }
	private void Start()
	{
		// Captured once, so the bobbing in Update stays centred on the start position.
		oldPos = transform.position;
	}
    private void Update()
    {

        if (textObject != null)
		{
			Vector3 ballPos = transform.position;
			Vector3 cameraPos = Camera.main.transform.position;

			float yOffsetScale = toScale * 0.6f;
			float YPos = ballPos.y + yOffsetScale;
			// Moves the label toward the camera along the line of sight, in proportion to the lift
			// over the vertical gap. With toScale 1 the lift is 0.6; a camera 10 higher and 5
			// further in z gives a z offset of 0.3.
			float offsetXZScale = yOffsetScale * (cameraPos.x - ballPos.x) / (cameraPos.y - ballPos.y);
			float offsetZZScale = yOffsetScale * (cameraPos.z - ballPos.z) / (cameraPos.y - ballPos.y);
			float XPos = ballPos.x + offsetXZScale;
			float ZPos = ballPos.z + offsetZZScale;

			textObject.transform.position = new Vector3(XPos, YPos, ZPos);
			// Copying the camera's rotation keeps the label facing the viewer.
			textObject.transform.rotation = Camera.main.transform.rotation;
		}
		Rigidbody rg = this.GetComponent<Rigidbody>();
		if(shadowObj)
        {
			// The shadow keeps its own height and follows only x and z.
			shadowObj.transform.position = new Vector3(transform.position.x, shadowObj.transform.position.y, transform.position.z);
		}
        //球已经停止运动
        if (!rg.IsSleeping() && rg.velocity.magnitude < 0.05f && rg.velocity.magnitude != 0.0f && transform.position.z > -3.3f)
        {
            isMoving = false;
        }
        else if (transform.position.y < -2)//球掉下去了
        {
            Destroy(this.gameObject);
        }
		if(IsDescBall){//往上下运动
			// Bobbing overwrites the position every frame, around oldPos.
			radian += perRadian;
			float Y = Mathf.Sin(radian) * radius;
			transform.position = oldPos+new Vector3(0,Y,0);
		}
		
    }
	public void setShadowObj(GameObject obj){
		this.shadowObj = obj;
		// The shadow is scaled uniformly from the ball's x scale.
		this.shadowObj.transform.localScale = new Vector3(transform.localScale.x,transform.localScale.x,transform.localScale.x);
		this.shadowObj.transform.position = new Vector3(transform.position.x,shadowObj.transform.position.y,transform.position.z);
	}
    /// <summary>
    /// 两球碰撞
    /// </summary>
    /// <param name="collision"></param>
    private void OnCollisionEnter(Collision collision)
    {
		// Plays an impact sound only above 2 units/s of relative speed and not against the two
		// CubeBreak objects; the TableSide tag picks the other sound.
		if (Math.Abs(collision.relativeVelocity.magnitude) > 2f && !string.Equals("CubeBreak (1)", collision.gameObject.name) && !string.Equals("CubeBreak", collision.gameObject.name))
        {
			if (string.Equals("TableSide", collision.collider.tag))
            {
				AudioManager.PlayAudio(AudioId.Collide1);
            }
            else
            {
				AudioManager.PlayAudio(AudioId.Collide);
			}
		}
		if (collision.gameObject.name.Contains("Ball") || collision.gameObject.name.Contains("Sphere") || collision.gameObject.name.Contains("BombBall")){

            var controls = collision.gameObject.GetComponent<BallControl>();
            // Merging needs a BallControl on the other object, and neither ball may be new.
            if (controls == null || controls.isNewBall || this.isNewBall)
            {
                return;
            }
            if (ballType == BallType.bomb)
            {
                // Payload order is this ball, the other ball, then this ball's buff; bombs never
                // merge.
                ArrayList ar = new ArrayList();
                ar.Add(this.gameObject);
                ar.Add(collision.gameObject);
                ar.Add(this.buffType);
                NResponder.Instance.dispatchEvent("playbombball",ar);
				AudioManager.PlayAudio(AudioId.Boom);
				AllSDKManager.Vibrate();
			}
            else{

				if (controls.value == this.value || this.ballType == BallType.color || controls.ballType == BallType.color)
				{
					var ar = new ArrayList();
					// A colour ball takes on the other ball's value: setValue is called again only
					// for the scale pop, and the colour ball itself is removed.
					if (this.ballType == BallType.color)
                    {
                        if(controls.value > 1)
                        {
                            ///保存最大分数
                            BallModel.Instance.SaveScore(controls.value - 1);
                        }
                        
                        controls.setValue(controls.value, true);
						ar.Add(this.gameObject);
					}
					else
                    {
                        if(value > 1)
                        {
                            BallModel.Instance.SaveScore(value - 1);
                        }
                        // Two equal balls: this one rises by one and the other is removed. Two 3s
                        // make a 4 and save a score of 2.
                        this.setValue(this.value + 1, true);
						ar.Add(collision.gameObject);
					}
                    //碰撞点
                    Vector3 posPoint = new Vector3();
					// The merge point is the x/z midpoint, at twice the height of the higher ball.
					posPoint.x = (collision.gameObject.transform.position.x + transform.position.x) / 2;
					posPoint.z = (collision.gameObject.transform.position.z + transform.position.z) / 2;
					posPoint.y = collision.gameObject.transform.position.y < transform.position.y ? transform.position.y : collision.gameObject.transform.position.y;
					posPoint.y = posPoint.y * 2f;
					ar.Add(posPoint);
					// Buffs are recorded before being cleared, so the event still carries both.
					// The payload order is removed ball, point, this buff, other buff.
					ar.Add(this.buffType);
					this.setBuff(BallBuffType.empty);
					ar.Add(controls.buffType);
					controls.setBuff(BallBuffType.empty);
					AudioManager.PlayAudio(AudioId.Combine);

					if (collision.gameObject.GetComponent<Rigidbody>().isKinematic == true)
                    {
						// Merging into a kinematic ball makes this ball kinematic too and moves it
						// to a fixed spot.
						this.gameObject.GetComponent<Rigidbody>().isKinematic = true;
						this.transform.position = new Vector3(0, 0.8f, 6);
					}
                    else
                    {
						// Reaching the level's value marks success and dispatches "gamesuccess"
						// with this ball.
						if (value == Singleton<Game3DModelLocator>.Instance.level)
						{
                            BallModel.Instance.IsSuccess = true;
                            //胜利！！！
                            ArrayList sucar = new ArrayList();
							sucar.Add(this.gameObject);
							NResponder.Instance.dispatchEvent("gamesuccess", sucar);
						}
					}
					NResponder.Instance.dispatchEvent("removeball", ar);
                    if (!BallModel.Instance.IsSuccess)
                    {
						// Progress is incremented and saved on each merge until success is set.
						BallModel.Instance.SavePrgress(++BallModel.Instance.Progress);
					}
                    

                   
                }
            }
			
        }
	}
	/**
	 * 重置为普通小球
	 */
	public void reset(){
		// Marks the ball as new, which blocks merges and makes setValue record its colour in
		// newBallColor.
		this.isNewBall = true;
	}
	private void OnCollisionExit(Collision collision)
	{

	}
	private void OnCollisionStay(Collision collision)
	{

	}
	/**
	 * 设置数值
	 */
	public void setValue(int thevalue,bool needscale = true){

		this.value = thevalue;
		// Values below numberFrom are raised to it, which keeps the ballScales index at 0 or
		// above.
		if(value < Game3DModelLocator.Instance.numberFrom){
			value = Game3DModelLocator.Instance.numberFrom;
		}
		string str = Game3DModelLocator.Instance.getNameByValue(value);
		int strlen = str.Length;
		var textCom = textObject.GetComponent<TextMeshPro>();
		// Uses TextMeshPro when present, otherwise the UI Text component.
		if (textCom == null){
			var textCom2 = textObject.GetComponent<Text>();
			textCom2.text = str;
			// Font size shrinks with label length from 1 to 4 characters; longer labels keep their
			// current size.
			switch (strlen)
			{
				case 1:
					textCom2.fontSize = 50;
					break;
				case 2:
					textCom2.fontSize = 40;
					break;
				case 3:
					textCom2.fontSize = 35;
					break;
				case 4:
					textCom2.fontSize = 28;
					break;
				default:
					break;
			}
		}
		else{
			textCom.text = str;
			switch (strlen)
			{
				case 1:
					textCom.fontSize = 50;
					break;
				case 2:
					textCom.fontSize = 40;
					break;
				case 3:
					textCom.fontSize = 35;
					break;
				case 4:
					textCom.fontSize = 28;
					break;
			}
		}
		
		toScale = Game3DConfig.ballScales[value - Game3DModelLocator.Instance.numberFrom];
		// Colour and texture are chosen by the last decimal digit, so value 13 uses index 3.
		// Dividing by 255 converts 0–255 channels to Unity's 0–1 range.
		Color color = Game3DConfig.colors[value % 10];
		Color color2 = new Color(color.r / 255, color.g / 255, color.b / 255);
		if(isNewBall){
			Game3DModelLocator.Instance.newBallColor = color2;
		}
		if(ModelObj == null){
			gameObject.GetComponent<Renderer>().material.color = color2;
		}
		else{
			ModelObj.GetComponent<Renderer>().material.mainTexture = Game3DConfig.ballTextures[value % 10];
		}
		// With needscale the ball grows to 1.2× over 0.1 s and DelayCall settles it. Without it,
		// the scale is set at once and the shadow is not rescaled.
		if (needscale){
			var controlScale = toScale * 1.2f;
			this.transform.DOScale(new Vector3(controlScale,controlScale,controlScale), 0.1f);
			StartCoroutine(DelayCall());
		}
		else{
			this.transform.localScale = new Vector3(toScale, toScale, toScale);
		}
	}
	/// <summary>
	/// Waits for the grow tween to finish, then shrinks the ball back to toScale and matches the
	/// shadow to it.
	/// </summary>
	IEnumerator DelayCall() {
		yield return new WaitForSeconds(0.1f);
		this.transform.DOScale(new Vector3(toScale, toScale, toScale), 0.1f);
		if(shadowObj){
			shadowObj.transform.localScale = new Vector3(toScale, toScale, toScale);
		}
     }
}
