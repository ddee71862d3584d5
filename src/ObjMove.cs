#region usings

using UnityEngine;

#endregion

/// <summary>
/// Glides the object along a curved path from far back and high up to its goal, then turns
/// colliders on once it arrives.
/// </summary>
public class ObjMove : MonoBehaviour
{
	//  移動時間
	private float TIME_SPEED;
	//==========================================================
	//キャラクターの開始位置と終了位置------------------------------ここから
	private Vector3 ComeToPos;		//キャラクターのゴール位置

	private Vector3 ComeFromPos;	//キャラクターのスタート位置
	//キャラクターの開始位置と終了位置------------------------------ここまで
	//==========================================================

	//==========================================================
	//キャラクターの開始位置と終了位置------------------------------ここから
	private Vector3 GoToPos;		//キャラクターのゴール位置

	private Vector3 GoFromPos;		//キャラクターのスタート位置
	//キャラクターの開始位置と終了位置------------------------------ここまで
	//==========================================================

	//	現在の位置
	private Vector3 NowPos;

	//	線形補間用変数
	private float aTime			= 0;
	//	フラグ
	bool RunFlag				= false;

	// Use this for initialization
	void Start ()
	{
		//	移動速度取得
		TIME_SPEED				= CharacterManager.sInstance.CharacterSpeed;

		//	設定
		ComeFromPos				= new Vector3(transform.localPosition.x, 1100, 4500);
		// Only y and z are set; x keeps the position the object was placed at in the scene.
		ComeToPos				= new Vector3(transform.localPosition.x, 300, 550);


		aTime					= 0;
		RunFlag					= true;
	}
	
	// Update is called once per frame
	void Update ()
	{
		if(RunFlag)
		{
			// aTime runs from 0 to 1; with CharacterSpeed 2 the glide takes about 0.5 s.
			aTime				+= Time.deltaTime * TIME_SPEED;

			// Clamping lands the last frame exactly on ComeToPos, and clearing RunFlag makes
			// ColliderOn run only once.
			if(aTime > 1)
			{
				aTime			=1;
				RunFlag			=false;
				GameController.sInstance.ColliderOn ();
			}
			ModelCome ();
		}
	}

	public void ModelCome ()
	{
		// Slerp treats the two positions as vectors from the origin, so the path curves instead of
		// running straight.
		NowPos				= Vector3.Slerp(ComeFromPos,ComeToPos,aTime);
		transform.localPosition	= NowPos;
	}
	
}
