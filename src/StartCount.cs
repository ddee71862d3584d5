/*
 * Runs the pre-game countdown as coroutines: CountStart shows each Count_Obj entry for 0.9
 * seconds, then CountGo shows the Go object for 0.85 seconds and calls GameStart. For three count
 * objects that is about 2.7 + 0.85 seconds. Awake publishes sInstance for other callers.
 */
#region usings

using UnityEngine;
using System.Collections;

#endregion

public class StartCount : MonoBehaviour
{
	public static	StartCount	sInstance;

	/// <summary>
	/// カウント３、２、１用Obj
	/// </summary>
	public GameObject[]	Count_Obj;
	/// <summary>
	/// GoObj
	/// </summary>
	public GameObject	Go_Obj;

	//カウント
	private int		Count_Num		= 0;

	public GameObject	CountBg;
	void Awake()
	{
		sInstance		= this;
	}

	// Use this for initialization
	void Start()
	{
	}
	
	// Update is called once per frame
	void Update ()
	{
	}

	/// <summary>
	/// カウントスタート 
	/// </summary>
	public IEnumerator CountStart()
	{
		// Count_Obj must hold at least one entry, and Count_Num must be 0 on the first call.
		Count_Obj [Count_Num].SetActive (true);

		yield return 	new WaitForSeconds(0.9f);
		Count_Obj [Count_Num].SetActive (false);

		Count_Num		+= 1;

		if (Count_Num != Count_Obj.Length) {
			// Started by name so that CountReSet can stop it by name.
			StartCoroutine ("CountStart");
		} else {
			StartCoroutine ("CountGo");
		}
	}

	public IEnumerator CountGo()
	{
		CountBg.SetActive (false);

		//ハイスコアボード
		GameController.sInstance.m_HighScoreObj.SetActive(false);

		Go_Obj.SetActive (true);
		Go_Obj.animation.Play ("GoAnim");

		//カウントサウンド再生
		App.Sound.PlaySE ("START", -1f, 0f, false);

		yield return 	new WaitForSeconds(0.85f);

		Go_Obj.SetActive (false);

		GameController.sInstance.GameStart ();

		// Clears every object and sets Count_Num back to 0 so the countdown can run again.
		CountReSet ();
	}

	//リセット用
	public void CountReSet()
	{
		StopCoroutine ("CountStart");
		StopCoroutine ("CountGo");

		for (int i = 0; i< Count_Obj.Length; i++) {
			Count_Obj [i].SetActive (false);
		}
		CountBg.SetActive (false);
		Go_Obj.SetActive (false);
		Count_Num = 0;
	}
}
