/*
 * Moves one answer character through its trip on screen and can fling it away with physics. Start
 * instantiates the render model and a run-effect particle as children, then copies
 * CharacterManager's host animation clips onto the model. PositionSet must run before each trip to
 * lay out the paths and read the speed. RunFlag brings the character in and, on arrival, runs the
 * pattern's next step and enables the choice colliders. GoFlag carries it forward until ModelReset
 * parks it, and BlowFlag launches it.
 */
using UnityEngine;
using System.Collections;

public class ModelManager : MonoBehaviour {

	// 問題１以下のインスタンスとプレハブ
	private GameObject m_ModelInstance;
	private GameObject m_RugModelInstance;

	public GameObject m_RenderModelPrefab;
	public GameObject m_RugModelPrefab;

	public Animation m_LegacyAnimation;

	private float TIME_SPEED;
	// 移動目標などの数値
	private Vector3 ComeToPos;
	private Vector3 ComeFromPos;
	private Vector3 GoToPos;
	private Vector3 GoFromPos;
	private Vector3 BlowToPos;
	private Vector3 BlowFromPos;
	private Vector3 NowPos;
	private Vector3 DefPos; // キャラを待機させ置く場所
	private float ComeTime;
	private float GoTime;
	private float BlowTime;

	// 移動の為のフラグ
	public bool RunFlag;
	/// <summary>
	/// RuningFlag and GoingFlag stay true until their phase's first frame starts the run animation,
	/// and are set back to true when that phase ends.
	/// </summary>
	public bool RuningFlag;
	public bool GoFlag;
	public bool GoingFlag;
	public bool BlowFlag;
	public bool BlowingFlag;

	public GameObject RunEffect;
	private GameObject InsRunEffect;

	void Start () {
		// キャラクターの初期設定
		m_ModelInstance = Instantiate( m_RenderModelPrefab ) as GameObject;
		InsRunEffect = Instantiate( RunEffect ) as GameObject;

		if( InsRunEffect != null ){
			InsRunEffect.transform.name = "RunEffect";
			InsRunEffect.transform.parent = this.transform;
			InsRunEffect.transform.localPosition = new Vector3(0,0.2f,-0.1f);
			InsRunEffect.transform.localScale = new Vector3(2,2,1);
		}

		if( m_ModelInstance != null ) {
			m_ModelInstance.transform.parent = this.transform;
			m_ModelInstance.transform.localPosition = Vector3.zero;
			m_ModelInstance.transform.localRotation = Quaternion.Euler(0, 0, 0);
			m_ModelInstance.layer = gameObject.layer;
			foreach( AnimationState animationState in CharacterManager.sInstance.m_HostLegacyAnimation ){
				m_ModelInstance.animation.AddClip( animationState.clip, animationState.name );
			}
			m_LegacyAnimation = m_ModelInstance.animation;

			CharacterManager.sInstance.SetLayer(m_ModelInstance, 11);
		}

		if( m_RugModelInstance != null ) {
			m_RugModelInstance.transform.parent = this.transform;
			m_RugModelInstance.transform.localRotation = Quaternion.Euler(0, 0, 0);
			m_RugModelInstance.SetActive(false);
		}

		//テンポラリ
		DefPos = new Vector3 (0, 1100, 4500);
		//各フラグ、時間の設定
		ComeTime = 0;
		GoTime = 0;
		BlowTime = 0;
		
		RunFlag = false;
		GoFlag = false;
		BlowFlag = false;
		RuningFlag = true;
		BlowingFlag = true;
		GoingFlag = true;
		
		rigidbody.isKinematic = true;
		collider.enabled = false;
	}
	
	void Update () {
		// キャラクターが登場するときのアニメーション
		if (GameController.sInstance.FinishFlag == false) {
			if (RunFlag) {
				if(RuningFlag){
					m_LegacyAnimation.Play("run");
					App.Sound.PlaySE( "RUN", -1, 0f, false );
					RuningFlag = false;
				}
				// Progress rises by deltaTime times TIME_SPEED, so a trip takes 1/TIME_SPEED
				// seconds, and speed 2 gives 0.5 s. The clamp to 1 happens before ModelCome, so
				// the last frame lands exactly on ComeToPos.
				ComeTime += Time.deltaTime * TIME_SPEED;
				if (ComeTime > 1) {
					ComeTime = 1;
					RunFlag = false;
					RuningFlag = true;
					m_LegacyAnimation.Stop();
					App.Sound.StopSE( "RUN", 0f );
					InsRunEffect.GetComponent<ParticleEmitter>().emit=false;
					if( CharacterManager.sInstance.JustPattern == CreatePattern.PATTERN_A ) {
						CharacterManager.sInstance.PatternA_2 ();
					} else if ( CharacterManager.sInstance.JustPattern == CreatePattern.PATTERN_B ){
						CharacterManager.sInstance.PatternB_2();
					} else if ( CharacterManager.sInstance.JustPattern == CreatePattern.PATTERN_C ) {
						CharacterManager.sInstance.PatternC_2();
					}
					GameController.sInstance.ColliderOn();
				}
				ModelCome ();
			}

			if (GoFlag) {
				if(GoingFlag){
					m_LegacyAnimation.Play("run");
					GoingFlag = false;
				}
				GoTime += Time.deltaTime * TIME_SPEED;
				ModelGo ();
				if (GoTime > 1) {
					GoTime = 1;
					GoFlag = false;
					GoingFlag = true;
					ModelReset();
				}
			}
		}

		// Runs even after FinishFlag is set. The body turns non-kinematic with gravity and gets
		// one random push. Integer Random.Range excludes its max, so x and the rotations fall
		// between -100 and 99 and zRot is always 99. TopBottom splits evenly between a low near
		// throw and a high far one.
		if (BlowFlag) {
			//吹きとばすキャラクター
			BlowFlag = false;
			collider.enabled = true;
			rigidbody.isKinematic = false;
			rigidbody.useGravity = true;

			float xPos = Random.Range(-100, 100);

			int TopBottom = Random.Range (0,2);
			float yPos,zPos;
			if( TopBottom == 0) {
				yPos = Random.Range(100, 250);
				zPos = Random.Range(700, 901);
			} else {
				yPos = Random.Range(600, 800);
				zPos = Random.Range(1200, 1601);
			}
			//回転用の変数
			float xRot = Random.Range (-100, 100);
			float yRot = Random.Range (-100, 100);
			float zRot = Random.Range (99, 100);
			
			//力とトルクを入力後、力とトルクを代入
			Vector3 force = new Vector3(xPos, yPos, zPos );
			Vector3 torque = new Vector3 (xRot, yRot, zRot);
			rigidbody.AddForce (force);
			rigidbody.AddTorque (torque);
		}
	}
	
	//キャラクターの現在地に関する計算を先にやってしまう
	public void PositionSet(float xPosition) {
		//各移動に必要な変数の初期化(進行目標値、移動進行の為の時間)
		ComeFromPos = new Vector3(xPosition, 1100, 4500);
		ComeToPos = new Vector3(xPosition, 300, 550);
		GoFromPos = new Vector3(xPosition, 300, 550);
		GoToPos = new Vector3(xPosition, 0, 0);
		BlowFromPos = new Vector3(xPosition, 300, 550);
		BlowToPos = new Vector3(xPosition, 1200, 2500);

		// Layerを登場時限定でずらす
		CharacterManager.sInstance.SetLayer(gameObject, 11);

		ComeTime = 0;
		GoTime = 0;
		BlowTime = 0;
		
		RunFlag = false;
		GoFlag = false;
		BlowFlag = false;

		TIME_SPEED = CharacterManager.sInstance.CharacterSpeed;
		InsRunEffect.GetComponent<ParticleEmitter>().emit=true;
	}
	
	//Comeで間の値を算出する
	public void ModelCome() {
		// Vector3.Slerp interpolates direction and length about the origin, so the entry follows
		// an arc rather than a straight line.
		NowPos = Vector3.Slerp (ComeFromPos, ComeToPos, ComeTime);
		transform.localPosition = NowPos;
	}

	public void ModelGo() {
		NowPos = Vector3.Lerp (GoFromPos, GoToPos, GoTime);
		transform.localPosition = NowPos;
	}

	public void ModelBlow() {
		NowPos = Vector3.Lerp (BlowFromPos, BlowToPos, BlowTime);
		transform.localPosition = NowPos;
	}


	/// <summary>
	/// Parks the character at DefPos, turned -180 degrees about y, kinematic, with gravity and the
	/// collider off.
	/// </summary>
	public void ModelReset() {
		collider.enabled = false;
		m_ModelInstance.transform.localPosition = new Vector3(0, 0, 0);
		transform.localRotation = Quaternion.Euler (0, -180, 0);
		transform.localPosition = DefPos;
		rigidbody.AddForce (Vector3.zero);
		rigidbody.AddTorque (Vector3.zero);
		rigidbody.useGravity = false;
		rigidbody.isKinematic = true;
		
		// Layerをいじる
		CharacterManager.sInstance.SetLayer(gameObject, 12);
	}

	public IEnumerator MotionFinish (){
		// Waits one trip's length, 1/TIME_SPEED scaled seconds, before parking the character.
		yield return new WaitForSeconds( 1 / TIME_SPEED );
		ModelReset();
	}
}
