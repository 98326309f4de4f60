/*
 * Controls one physics cube in a merge game, holding its level, its displayed value, its mass, its
 * scale and its material. One of the four Set methods must run first: it picks the cube kind,
 * stores brickManager, plays a pulse tween on Box and loads a skin through ResetCubeSkin. After
 * that, collisions add bounce, spin and sound. OnTriggerStay against another cube either makes a
 * hammer explode or asks brickManager.CubeTogether to merge the two. Update spins the cube while
 * rotateFrame counts down.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using DG.Tweening;
using TMPro;
using com.bribevex.SDK;
using com.bribevex.Common;

namespace com.bribevex.Context.Game.Brick
{
	public class BrickCube : MonoBehaviour
	{
		/// <summary>
		/// Position where the collision sound last played, used to space out repeated sounds.
		/// </summary>
		Vector3 lastPosition = Vector3.zero;

		public float EnterDeadLine;

		public BrickManager brickManager;

		public bool freedom = false;

		int rotateSpeed = 20;
		/// <summary>
		/// Cached in Start, so the collision callbacks depend on Start having run.
		/// </summary>
		Rigidbody rigidbody;

		/// <summary>
		/// Marks that the hammer already exploded, so DestoryHammer does not destroy it a second
		/// time.
		/// </summary>
		bool isDsty = false;

		/// <summary>
		/// 是否为锤子
		/// </summary>
		public bool isHammer = false;

		/// <summary>
		/// 是否是彩色格子
		/// </summary>
		public bool isColorfull = false;

		/// <summary>
		/// 座位等级
		/// </summary>
		public int level;

		/// <summary>
		/// 座位数字展示
		/// </summary>
		public int number;

		/// <summary>
		/// 颜色
		/// </summary>
		public Color color;

		public Transform Box;

		/// <summary>
		/// 待开启的状态，之后遍历过后才会认为是红包格子
		/// </summary>
		public bool isRedPacketCube = false;

		/// <summary>
		/// 颜色池
		/// </summary>
		Color noColor = new Color(1,1,1,0);
		Color[] cubeColors = {
			new Color(255/255.0f,185/255.0f,10/255.0f),
			new Color(132/255.0f,215/255.0f,30/255.0f),
			new Color(6/255.0f,223/255.0f,252/255.0f),

			new Color(94/255.0f,137/255.0f,248/255.0f),
			new Color(189/255.0f,114/255.0f,255/255.0f),
			new Color(255/255.0f,85/255.0f,169/255.0f),

			new Color(6/255.0f,248/255.0f,148/255.0f),
			new Color(255/255.0f,255/255.0f,20/255.0f),
			new Color(255/255.0f,113/255.0f,8/255.0f),

			new Color(255/255.0f,25/255.0f,2/255.0f),
		};
		Vector3 m_preVelocity = Vector3.zero;

		/// <summary>
		/// Frames of spin left. Update uses one per frame, and CubeRotateFrame adds to it rather
		/// than replacing it.
		/// </summary>
		public int rotateFrame = 0;

		TextMeshPro _textMeshPro = null;

		private void Start()
		{
			rigidbody = transform.GetComponent<Rigidbody>();
		}

		private void Update()
		{
			if(rotateFrame>0)
			{
				// Spins mostly around world Y at 1000 degrees per second, with random X and Z
				// jitter of up to 100 degrees per second.
				transform.Rotate(
					UnityEngine.Random.Range(-100*Time.deltaTime,100*Time.deltaTime),
					1000*Time.deltaTime,
					UnityEngine.Random.Range(-100*Time.deltaTime,100*Time.deltaTime),
					Space.World);
				rotateFrame--;
			}
		}

		public void CubeRotateFrame(int frame)
		{
			rotateFrame += frame;
		}

		public void OnCollisionEnter(Collision other)
		{
			if(other.transform.tag == "Cube" ){
				// A cube-on-cube hit faster than 0.5 gets a small upward push scaled by mass.
				float velocity =  rigidbody.velocity.magnitude;
				if(velocity>0.5f)
				{
					velocity = velocity<0.5f?velocity:0.5f;
					rigidbody.AddForce(Vector3.up*velocity*rigidbody.mass*10);
				}
			}
			// Plays the sound only when the cube has moved more than 1.5 units since the last
			// sound, so a resting cube does not keep sounding.
			if((lastPosition-transform.position).magnitude > 1.5f){
				ManagerMediator.AudioManager.PlayAudio(AudioId.BrickCollision, true);
				lastPosition = transform.position;
			}
			// Random here is UnityEngine.Random, whose int overload excludes the max, so each axis
			// gets a torque from -10 to 9.
			rigidbody.AddTorque( new Vector3( Random.Range(-10,10),Random.Range(-10,10),Random.Range(-10,10) ) );
		}

		private void OnTriggerStay(Collider other)
		{
			// Cube colliders sit on a child of the object that holds BrickCube, so the parent is
			// checked and later passed on.
			if(other.tag == "Cube" && other.transform.parent.GetComponent<BrickCube>()!=null)
			{
				// A hammer explodes only once freedom is set. Any rigidbody within 6 units gets an
				// impulse, and its Box width times 2.8 sets the upward lift.
				if(isHammer && transform.GetComponent<BrickCube>().freedom){
					Collider[] cs = Physics.OverlapSphere(transform.position,6);
					foreach(var c in cs)
					{
						if(c.GetComponent<Rigidbody>())
						{
							float radius = c.transform.Find("Box").localScale.x*2.8f;
							c.GetComponent<Rigidbody>().AddExplosionForce(2,transform.position,10,radius,ForceMode.Impulse);
						}
					}
					// Set before Destroy so the pending DestoryHammer coroutine skips its own
					// Destroy.
					isDsty = true;
					Destroy(transform.gameObject);
				}
				else if(other.transform.parent.GetComponent<BrickCube>().level == this.level || isColorfull)
				{
					// Merges with an equal-level cube. A colorful cube merges with any cube.
					brickManager.CubeTogether(transform,other.transform.parent);
				}
				
			}
		}

		/// <summary>
		/// 碰撞提升时间后锤子消失
		/// </summary>
		public IEnumerator DestoryHammer()
		{
			// A hammer that has not exploded within 0.8 seconds removes itself.
			yield return new WaitForSeconds(0.8f);
			if(isHammer && !isDsty)
			{
				Destroy(transform.gameObject);
			}
		}

		/// <summary>
		/// 设置座位数据
		/// </summary>
		/// <param name="value1">等级</param>
		/// <param name="value2">数值</param>
		public void SetCube(BrickManager manager,int value1,int value2,bool isStatic=false)
		{
			level = value1;
			number = value2;
			// Mass and scale grow 20% per level: level 1 gives 0.1 and 1, and level 3 gives 0.14
			// and 1.4.
			float mass 	= 0.1f*(1+(level-1)*0.2f);
			float scale = 1+(level-1)*0.2f;
			// The Rigidbody sits on Box's parent, not on Box.
			Box.parent.GetComponent<Rigidbody>().mass = mass;
			brickManager = manager;
			// Runs after number is assigned, because the material choice depends on number.
			ResetCubeSkin(Singleton<BrickModel>.Instance.SelectBall);
			if(isStatic){
				Box.localScale = Vector3.one*scale;
			}else{
				// Five 0.15-second tweens start at 0, 0.15, 0.3, 0.45 and 0.6 seconds. They pulse
				// between 0.7 and 1.3 times the scale and settle on the full scale at 0.75
				// seconds.
				Box.DOScale( Vector3.one*scale*0.7f, 0.15f).SetEase( Ease.OutQuad);
				Box.DOScale( Vector3.one*scale*1.3f, 0.15f).SetEase( Ease.OutQuad ).SetDelay(0.15f);
				Box.DOScale( Vector3.one*scale*0.7f, 0.15f).SetEase( Ease.OutQuad ).SetDelay(0.3f);

				Box.DOScale( Vector3.one*scale*1.3f, 0.15f).SetEase( Ease.OutQuad ).SetDelay(0.45f);
				Box.DOScale( Vector3.one*scale*1, 0.15f).SetEase( Ease.OutQuad ).SetDelay(0.6f);
			}
			TextMeshPro[] mTextMeshProArray = GetComponentsInChildren<TextMeshPro>();
			foreach(var mTextMeshPro in mTextMeshProArray){
				string num = null;
				// The label shows 2 to the power of number. Values 1 and 2 map directly, and
				// higher values use a suffix for every ten powers.
				if(number==1)
				{
					num = "2";
				}
				else if(number==2)
				{
					num = "4";
				}
				else
				{
					//计算第几位值的级别
					int gClass = (number-2)/10;
					//计算后10数字
					int last = (number-2)%10;

					string str = "";
					string gstr = "";

					// Traces: number 3 gives last 1 and "8", and number 12 gives gClass 1 with
					// last 0, so "4k".
					switch(last)
					{
						case 0: str = "4";break;
						case 1: str = "8";break;
						case 2: str = "16";break;
						case 3: str = "32";break;
						case 4: str = "64";break;
						case 5: str = "128";break;
						case 6: str = "256";break;
						case 7: str = "512";break;
						// From number 20, the 1024 case is shown as "1" of the next suffix, so 20
						// gives gClass 2 and "1m". Number 10 stays "1024".
						case 8: str = "1024";if(number>10){
							str = "1";
							gClass+=1;
						}break;
						// In the same way, number 21 gives "2m", while number 11 stays "2048".
						case 9: str = "2048";if(number>11){
							str = "2";
							gClass+=1;
						}break;}

					switch(gClass)
					{
						case 0: gstr = ""; break;
						case 1: gstr = "k"; break;
						case 2: gstr = "m"; break;
						case 3: gstr = "g"; break;

						case 4: gstr = "t"; break;
						case 5: gstr = "p"; break;
						case 6: gstr = "e"; break;

						default:
							{
								if(gClass>6)
								{
									string glose = "siondulcqajbfhrvxwzy";
									// Classes above 6 pick a letter from the string by (gClass-6)
									// modulo its length, so gClass 7 uses index 1.
									int index = (gClass-6)%glose.Length;
									gstr = glose[index]+"";
								}
								break;
							}
					}
					num = str+gstr;
				}
				mTextMeshPro.SetText(num);
			}

		}

		public void SetHammerCube(BrickManager manager)
		{
			float mass = 5;
			// Level 0 and a mass of 5 make the hammer a heavy cube. It shows no number and pulses
			// toward a scale of 2.
			level = 0;
			isHammer = true;
			Box.parent.GetComponent<Rigidbody>().mass = mass;
			brickManager = manager;
			// Clears the visible color until ResetCubeSkin loads the hammer material.
			Box.GetComponent<MeshRenderer>().material.SetColor("_Color" ,noColor);
			float scale = 2;
			Box.DOScale( Vector3.one*scale*0.7f, 0.15f).SetEase( Ease.OutQuad);
			Box.DOScale( Vector3.one*scale*1.3f, 0.15f).SetEase( Ease.OutQuad ).SetDelay(0.15f);
			Box.DOScale( Vector3.one*scale*0.7f, 0.15f).SetEase( Ease.OutQuad ).SetDelay(0.3f);

			Box.DOScale( Vector3.one*scale*1.3f, 0.15f).SetEase( Ease.OutQuad ).SetDelay(0.45f);
			Box.DOScale( Vector3.one*scale*1, 0.15f).SetEase( Ease.OutQuad ).SetDelay(0.6f);
			TextMeshPro[] mTextMeshProArray = GetComponentsInChildren<TextMeshPro>();
			foreach(var mTextMeshPro in mTextMeshProArray){
				string num = null;
				mTextMeshPro.SetText(num);
			}
			ResetCubeSkin(Singleton<BrickModel>.Instance.SelectBall);
		}

		/// <summary>
		/// 设置彩色格子，可以和任意格子合并
		/// </summary>
		public void SetColorFullCube(BrickManager manager)
		{
			// A mass of 50 makes the colorful cube push lighter cubes aside. isColorfull lets
			// OnTriggerStay merge it with any level.
			float mass = 50;
			isColorfull = true;
			Box.parent.GetComponent<Rigidbody>().mass = mass;
			brickManager = manager;
			Box.GetComponent<MeshRenderer>().material.SetColor("_Color" ,noColor);
			float scale = 1.4f;
			Box.DOScale( Vector3.one*scale*0.7f, 0.15f).SetEase( Ease.OutQuad);
			Box.DOScale( Vector3.one*scale*1.3f, 0.15f).SetEase( Ease.OutQuad ).SetDelay(0.15f);
			Box.DOScale( Vector3.one*scale*0.7f, 0.15f).SetEase( Ease.OutQuad ).SetDelay(0.3f);

			Box.DOScale( Vector3.one*scale*1.3f, 0.15f).SetEase( Ease.OutQuad ).SetDelay(0.45f);
			Box.DOScale( Vector3.one*scale*1, 0.15f).SetEase( Ease.OutQuad ).SetDelay(0.6f);
			TextMeshPro[] mTextMeshProArray = GetComponentsInChildren<TextMeshPro>();
			foreach(var mTextMeshPro in mTextMeshProArray){
				string num = null;
				mTextMeshPro.SetText(num);
			}
			ResetCubeSkin(Singleton<BrickModel>.Instance.SelectBall);
		}	

		public void SetRedPacketCube(BrickManager manager)
		{
			// Uses the colorful flag and skin, but keeps its current mass.
			isColorfull = true;
			brickManager = manager;
			Box.GetComponent<MeshRenderer>().material.SetColor("_Color" ,noColor);
			float scale = 1.4f;
			Box.DOScale( Vector3.one*scale*0.7f, 0.15f).SetEase( Ease.OutQuad);
			Box.DOScale( Vector3.one*scale*1.3f, 0.15f).SetEase( Ease.OutQuad ).SetDelay(0.15f);
			Box.DOScale( Vector3.one*scale*0.7f, 0.15f).SetEase( Ease.OutQuad ).SetDelay(0.3f);

			Box.DOScale( Vector3.one*scale*1.3f, 0.15f).SetEase( Ease.OutQuad ).SetDelay(0.45f);
			Box.DOScale( Vector3.one*scale*1, 0.15f).SetEase( Ease.OutQuad ).SetDelay(0.6f);
			TextMeshPro[] mTextMeshProArray = GetComponentsInChildren<TextMeshPro>();
			foreach(var mTextMeshPro in mTextMeshProArray){
				string num = null;
				mTextMeshPro.SetText(num);
			}
			ResetCubeSkin(Singleton<BrickModel>.Instance.SelectBall);

			// isRedPacketCube becomes true only in the load callback, once the prefab has loaded
			// under this cube.
			RInstancePrefabLoader.Load( PathUtils.BrickPrefabResourcePath+"RedPacketCube" , true ,transform,(bool ok,UnityEngine.Object go)=>{
				if(ok){
					isRedPacketCube = true;
				}
			}, false);
		}

		/// <summary>
		/// index selects the skin folder. The material is assigned when the asynchronous load calls
		/// back.
		/// </summary>
		public void ResetCubeSkin(int index)
		{
			if(isColorfull || isRedPacketCube)
			{
				RSimpleResourceLoader<RMaterialLoader,Material>.Load(PathUtils.CombinePath(new string[]{PathUtils.BrickMaterialResourcePath,"Skin"+index+"/ColorFullCube"}),(bool isOK,UnityEngine.Material material)=>{
					Box.GetComponent<MeshRenderer>().material = material;
					
				}, false);
			}
			else if(isHammer)
			{
				RSimpleResourceLoader<RMaterialLoader,Material>.Load(PathUtils.CombinePath(new string[]{PathUtils.BrickMaterialResourcePath,"Skin"+index+"/HammerCube"}),(bool isOK,UnityEngine.Material material)=>{
					Box.GetComponent<MeshRenderer>().material = material;
				}, false);
			}
			else
			{
				// Number 1 uses the BrickCube10 material and a fixed color. Other numbers share
				// one slot, (number-2)%10, for both the color pool and the material name.
				if(number==1)
				{
					color = new Color(255/255.0f,105/255.0f,105/255.0f);
					RSimpleResourceLoader<RMaterialLoader,Material>.Load(PathUtils.CombinePath(new string[]{PathUtils.BrickMaterialResourcePath,"Skin"+index+"/BrickCube10"}),(bool isOK,UnityEngine.Material material)=>{
						Box.GetComponent<MeshRenderer>().material = material;
					}, false);
				}
				else
				{
					// Example: number 5 gives slot 3, which picks the fourth pool color and
					// BrickCube3.
					color = cubeColors[(number-2)%10];
					RSimpleResourceLoader<RMaterialLoader,Material>.Load(PathUtils.CombinePath(new string[]{PathUtils.BrickMaterialResourcePath,"Skin"+index+"/BrickCube"+(number-2)%10}),(bool isOK,UnityEngine.Material material)=>{
						Box.GetComponent<MeshRenderer>().material = material;
					}, false);
				}
			}	
		}
	}
}
