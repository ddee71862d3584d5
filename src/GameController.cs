/*
 * Runs one timed round of a tap-the-right-choice game and connects it to the base class's fade,
 * ranking, share and pause callbacks. Fade callbacks reset the board through SetGameStart, then
 * turn on touch and music, and GameStart launches the TimeCounter coroutine that counts the
 * remaining time down to zero. At zero, GameFinish plays the ending and GoResult saves and opens
 * the result screen. A tap goes through CheckTouch to GameSuccess, which scores, speeds characters
 * up and requests the next one, or to GameMiss, which ends the round on the next tick. TouchFlag
 * gates all input.
 */
using UnityEngine;
using System.Collections;

public class GameController : GameControllerBase {
	/// <summary>
	/// Set in Awake so the static PlayCount property and other scripts can reach this controller;
	/// PlayCount throws a null reference until then.
	/// </summary>
	public static GameController sInstance;

	public exSpriteFont TimeLabel;
	public exSpriteFont CountLabel;
	public exSpriteFont HighScoreText;

	public exSpriteFont TimeTextLabel;
	public exSpriteFont HighScoreTextLabel;
	public exSpriteFont GuideTextLabel;
	public exSpriteFont GuideNumTextLabel;

	/// <summary>
	/// Tick length of TimeCounter in seconds, set to 0.1 in Start, and also the amount added to
	/// Elapsed_time on each tick.
	/// </summary>
	private float TIME_SPAN;
	private bool IsTimeCountStop;
	/// <summary>
	/// Seconds used up in the round: GameSuccess can lower it by 5 and GameMiss jumps it to
	/// LimitTime, which changes the remaining time that TimeCounter reports.
	/// </summary>
	private float Elapsed_time;
	private float LimitTime;
	
	private UIResultClear GameResult_Obj;

	/// <summary>
	/// True only while the player may tap or pause; Update ignores input otherwise, and CheckTouch
	/// clears it as soon as a choice is hit.
	/// </summary>
	private bool TouchFlag;
	public GameObject[] ChoiceColliderList;

	/// <summary>
	/// Index into ChoiceColliderList of the last tapped choice, -1 before any tap.
	/// </summary>
	private int ChoiceNum = -1;

	public int SuccessCount;
	/// <summary>
	/// Correct answers since the last time bonus; GameSuccess resets it to 0 when it reaches 10.
	/// </summary>
	private int ComboCount;

	public bool ColliderFlag;
	public bool FinishFlag;

	public static int PlayCount{
		get{
			return sInstance.m_PlayCount;
		}
		set{
			sInstance.m_PlayCount = value;
		}
	}

	public bool m_PoseFlag;

	public GameObject m_Bga;
	public GameObject m_Bgb;
	public GameObject m_SunObj;
	public GameObject m_SchoolObj;
	public GameObject m_CloudObj;
	public GameObject m_Effect01;
	public GameObject m_EffectFlare10;
	public GameObject SpeedUpObj;
	public bool SpeedUpFlag;
	public GameObject SpeedTex;
	public GameObject ShidouTex;
	public GameObject SpeedUpBg;
	public GameObject MoreTex;
	public GameObject CharaTex;
	public GameObject m_2DUIPanel;
	public GameObject m_3DUIPanel;
	public GameObject m_HighScoreObj;

	public Camera m_2DCamera;
	public Camera m_3DCamera;

	private int m_SumPoint;
	private bool m_InstantiateFlag;
	private bool m_MissFlag;
	private bool m_CharaAnimFlag;

	public GameObject m_EffectSpark06;
	public GameObject m_NewRecode;
	/// <summary>
	/// Lets the new-record banner appear at most once per round; SetGameStart sets it back to true.
	/// </summary>
	public bool m_NewRecodeFlag;
	public GameObject m_TimePluseObj;
	public GameObject m_FinishTex;

	protected Vector3 mBeginInputPosition;
	protected Vector3 mPrevInputPosition;
	protected Vector3 mEndInputPosition;
	protected string mBeginInputButton;

	public int m_PlayCount;

	//************************************//

	void Awake () {
		sInstance = this;

		// BaseInstanceの設定は必ず行わないといけない
		BaseInstance = this;

		// PlayCount goes through sInstance, so this assignment has to come after sInstance is set.
		PlayCount = 0;
		CustomSaveData.Load();
	}

	// Use this for initialization
	void Start () {

		Application.targetFrameRate = 30;

		TIME_SPAN = 0.1f;
		LimitTime = 30f;
		ColliderOff();

		// Both cameras clear to black until SetGameStart switches them to depth-only clearing.
		m_2DCamera.clearFlags = CameraClearFlags.SolidColor;
		m_2DCamera.backgroundColor = Color.black;
		m_3DCamera.clearFlags = CameraClearFlags.SolidColor;
		m_3DCamera.backgroundColor = Color.black;
		
		m_2DUIPanel.SetActive(false);
		m_3DUIPanel.SetActive(false);
		// Lets OnCompleteGameStartFadeOut start character creation only on the first game start;
		// later starts skip it.
		m_InstantiateFlag = true;

		// Facebookの登録URLを設定
		Facebook.LinkName = App.UI.GetGameMessage( Message.Game_msg.GAME_TITLE );
	}
	
	// Update is called once per frame
	void Update () {
		// Taps are handled only while TouchFlag is set, so a tap made during a choice's handling
		// or a pause is dropped.
		if( TouchFlag && Input.GetButtonDown("Fire1") ) {
			CheckTouch();
		}
		if( TouchFlag && Input.GetKeyUp( KeyCode.Escape ) ) {
			PauseOn();
		}
	}

	protected override void OnCompleteGameStartFadeOut() {
		SetGameStart();
		if( m_InstantiateFlag ){
			CharacterManager.sInstance.CharacterCreateStart();
			m_InstantiateFlag = false;
		}
	}
	
	protected override void OnCompleteGameStartFadeIn() {
		ColliderOff();

		TouchFlag = true;

		// BGM
		App.Sound.StopBGM( "", 1.0f, SoundManager.SOUND_KIND.BGM_00 );
		App.Sound.PlayBGM( "BGM_01", 1.0f, SoundManager.SOUND_KIND.BGM_00 );

		// The countdown runs as a coroutine on StartCount's own object, started by name.
		StartCount.sInstance.StartCoroutine("CountStart");
	}
	
	// リトライのフェードアウト時に呼ばれる
	protected override void OnCompleteRetryFadeOut() {
		SetGameStart();
	}
	
	// リトライのフェードイン時に呼ばれる
	protected override void OnCompleteRetryFadeIn() {
		ColliderOff();

		TouchFlag = true;

			// BGM
		App.Sound.StopBGM( "", 1.0f, SoundManager.SOUND_KIND.BGM_00 );
		App.Sound.PlayBGM( "BGM_01", 1.0f, SoundManager.SOUND_KIND.BGM_00 );

		StartCount.sInstance.StartCoroutine("CountStart");
	}
	
	// リトライ開始時に呼ばれる
	protected override void OnRequestRetryFadeStart() {
		// String-based StopCoroutine matches the string-based StartCoroutine in GameStart;
		// timeScale goes back to 1 in case PauseOn had set it to 0.
		StopCoroutine("TimeCounter");
		App.Sound.StopBGM( "", 1.0f, SoundManager.SOUND_KIND.BGM_00 );
		StartCount.sInstance.CountReSet();
		GameFinishSet();
		Time.timeScale = 1f;
	}
	
	// タイトルへ戻るフェード開始時に呼ばれる
	protected override void OnRequestTitleFadeStart() {
		StopCoroutine("TimeCounter");
		GameFinishSet();
		StartCount.sInstance.CountReSet();
		Time.timeScale = 1f;
	}
	
	// ポーズメニュー項目の決定時に呼ばれる
	protected override void OnRequestClosePauseMenu() {
		PauseOff();
	}
	
	// タイトルへ戻るフェードアウト時に呼ばれる
	protected override void OnCompleteTitleFadeOut() {
		GameFinishSet();
		// Ends the TimeCounter loop at its next check, so the label stops changing.
		IsTimeCountStop = true;
		CharacterManager.sInstance.ModelDestroy();

			// BGM
		App.Sound.StopBGM( "BGM_01", 0.1f, SoundManager.SOUND_KIND.BGM_00 );
		App.Sound.PlayBGM( "BGM_00", 1.0f, SoundManager.SOUND_KIND.BGM_00 );
	}
	
	// ランキングに送るデータ
	protected override int OnRequestEncodeRankingSendData() {
		// The stored high score is what gets ranked, not the current round's score.
		return CustomSaveData.save_field.highScore;
	}
	
	// ランキングから受け取ったデータ
	// 引数はOnRequestEncodeRankingSendDataと同じものが戻る
	protected override string OnRequestDecodeRankingReceiveData(int data) {
		return data + "";
	}
	
	// Twitter送信メッセージ作成開始時に呼ばれる
	protected override void OnRequestCreateTwitterMessage() {
		m_TwitterMessage = GetSNSMessage(true);
	}
	
	// 結果画面用Twitter送信メッセージ作成開始時に呼ばれる
	protected override void OnRequestCreateResultTwitterMessage() {
		m_TwitterMessage = GetSNSMessageResult(true);
	}
	
	// Line送信メッセージ作成開始時に呼ばれる
	protected override void OnRequestCreateLineMessage() {
		m_LineMessage = GetSNSMessage(false);
	}
	
	// 結果画面用Line送信メッセージ作成開始時に呼ばれる
	protected override void OnRequestCreateResultLineMessage() {
		m_LineMessage = GetSNSMessageResult(false);
	}
	
	protected override void OnRequestCreateFacebookInfo() {
		// Facebookのメッセージを作成
		// メッセージに' 'が入っていると送信エラーになります
		Facebook.Description = App.UI.GetGameMessage(Message.Game_msg.SNS_MSG_TITLE);
		Facebook.LinkURL = App.UI.GetGameMessage(Message.Game_msg.ANDROID_URL);
	}

	// リザルト画面でボタンを押したとき
	protected override void OnRequestCreateResultFacebookInfo() {
		// Facebookのメッセージを作成
		// メッセージに' 'が入っていると送信エラーになります
		Facebook.Description = string.Format( App.UI.GetGameMessage( Message.Game_msg.SNS_MSG_RESULT ), GetScore(), GetTitle());
		Facebook.LinkURL = App.UI.GetGameMessage(Message.Game_msg.ANDROID_URL);
	}
	
	// Google+送信メッセージ作成開始時に呼ばれる
	protected override void OnRequestCreateGooglePlusMessage() {
		m_GooglePlusMessage = GetSNSMessage(false);
	}
	
	// 結果画面用Google+送信メッセージ作成開始時に呼ばれる
	protected override void OnRequestCreateResultGooglePlusMessage() {
		m_GooglePlusMessage = GetSNSMessageResult(false);
	}
	
	// ハイスコア送信開始時に呼ばれる
	protected override void OnRequestCreateMyHighScore() {
		RankingHighScore = CustomSaveData.save_field.highScore + "";
	}
	
	// SNSで送信するメッセージを作成(タイトル用)
	public string GetSNSMessage( bool isTwitter ) {
		// シェアするURLを取得
		string ret = App.UI.GetGameMessage(Message.Game_msg.SNS_MSG_TITLE) +" "+ App.UI.GetGameMessage(Message.Game_msg.ANDROID_URL);
		
		// Title share text is the title message, a space and the store URL; only Twitter adds a
		// line break and the hash tag.
		if( isTwitter ) {
			ret += App.UI.GetCommonMessage(Message.Common_msg.BR) + App.UI.GetGameMessage(Message.Game_msg.SNS_HASH_TAG);
		}

		return ret;
	}
	
	// SNSで送信するメッセージを作成(リザルト)
	public string GetSNSMessageResult( bool isTwitter ) {
		// The result template receives the score as {0} and the title from GetTitle as {1}.
		string ret = string.Format( App.UI.GetGameMessage( Message.Game_msg.SNS_MSG_RESULT ), GetScore(), GetTitle() ) + " " + App.UI.GetGameMessage(Message.Game_msg.ANDROID_URL);
		
		if( isTwitter ) {
			ret += App.UI.GetCommonMessage(Message.Common_msg.BR) + App.UI.GetGameMessage(Message.Game_msg.SNS_HASH_TAG);
		}
		return ret;
	}
	
	
	// レビューに誘導
	public void Review() {
		
		// すでにレビューを表示したことがある場合は表示しない
		if( CustomSaveData.save_field.reviewFlag == false && CustomSaveData.save_field.resultCount >= 3 ) {
			// Example: the third finished round raises resultCount to 3 in GoResult, so the prompt
			// opens then; reviewFlag is set before GoResult's Save, so it is stored with that
			// result.
			StartCoroutine( GoReview() );
			CustomSaveData.save_field.reviewFlag = true;
		}
	}
	
	public IEnumerator GoReview() {
		yield return new WaitForSeconds(0.1f);
		// レビューサイトに飛ばす
		Native.goReview();
	}
	
	//******************以下ゲーム用メソッド***********************//
	
	// タイトルからゲーム開始
	private void SetGameStart() {

		// Depth-only clearing lets each camera draw over what is already on screen instead of over
		// black.
		m_2DCamera.clearFlags = CameraClearFlags.Depth;
		m_3DCamera.clearFlags = CameraClearFlags.Depth;

		m_2DUIPanel.SetActive(true);
		m_3DUIPanel.SetActive(true);

		ColliderOff();

		StartCount.sInstance.CountReSet();

		// LimitTime 30 formats as "30.0", and dropping the point shows "300"; the label always
		// keeps exactly one decimal digit, without the point.
		string tmp = string.Format("{0,0:0.0}",GetLimitTime());
		TimeLabel.text = tmp.Replace(".","");
		CountLabel.text = "0";

		TimeTextLabel.text = App.UI.GetGameMessage( Message.Game_msg.TIME );
		GuideNumTextLabel.text = App.UI.GetGameMessage( Message.Game_msg.GUIDE_NUM );
		HighScoreTextLabel.text = App.UI.GetGameMessage( Message.Game_msg.HIGHSCORE );
		GuideTextLabel.text = App.UI.GetGameMessage( Message.Game_msg.GUIDE );

		// Resets every per-round counter; IsTimeCountStop stays true until GameStart launches
		// TimeCounter.
		Elapsed_time = 0;
		SuccessCount = 0;
		ComboCount =0;
		FinishFlag = false;
		IsTimeCountStop = true;
		m_MissFlag = false;
		m_NewRecodeFlag = true;

		StartCount.sInstance.CountBg.SetActive(true);
		m_TimePluseObj.SetActive(false);
		m_NewRecode.SetActive(false);
		m_FinishTex.SetActive(false);

		// A stored high score of 0 counts as none, so the high-score box stays hidden.
		if( CustomSaveData.save_field.highScore != 0 ) {
			m_HighScoreObj.SetActive(true);
			HighScoreText.text = CustomSaveData.save_field.highScore.ToString();
		} else {
			m_HighScoreObj.SetActive(false);
		}

		CharacterManager.sInstance.CharacterSpeed = CharacterManager.sInstance.CharacterSpeedDefo;

		CharacterManager.sInstance.ModelDestroy();
		
		// Stop before Play rewinds each background clip so it starts over with the round.
		m_Bga.animation.Stop("BackgroundColorChange");
		m_Bga.animation.Play("BackgroundColorChange");
		m_Bgb.animation.Stop("BackgroundColorChange");
		m_Bgb.animation.Play("BackgroundColorChange");
		m_SunObj.animation.Stop("SunAnim");
		m_SunObj.animation.Play("SunAnim");
		m_CloudObj.animation.Stop("CloudAnim");
		m_CloudObj.animation.Play("CloudAnim");
		m_SchoolObj.animation.Stop("SchoolAnim");
		m_SchoolObj.animation.Play("SchoolAnim");

		// Counts rounds started, retries included.
		PlayCount++;
	}
	
	// スタートボタンの入力でゲーム開始
	public void GameStart() {
		// Stopping first keeps a second TimeCounter from running alongside, which would add two
		// ticks per interval and run the clock out twice as fast.
		StopCoroutine("TimeCounter");
		IsTimeCountStop = false;
		StartCoroutine("TimeCounter");
		GameInit();
	}

	private void GameFinishSet() {
		ColliderOff();
		TouchFlag = false;
	}

	/// <summary>
	/// Started by TimeOverCheck once the remaining time reaches zero. A round ended by a miss gets
	/// only the START sound, with no finish texture or character motion. After 2.3 scaled seconds
	/// it hands off to GoResult.
	/// </summary>
	private IEnumerator GameFinish() {
		CharacterManager.sInstance.RunEffectDestroy();
		if( !m_MissFlag ) {
			m_FinishTex.SetActive(true);
			m_FinishTex.animation.Play("FinishAnimation");
			CharacterManager.sInstance.MotionStop();
			CharacterManager.sInstance.MotionFinish();
			App.Sound.PlaySE( "FINISH", -1, 0f, false );
		} else {
			App.Sound.PlaySE( "START", -1, 0f, false );
		}
		TouchFlag = false;
		yield return new WaitForSeconds( 2.3f );

		m_FinishTex.SetActive(false);
		GoResult();

		yield break;
	}
	
	private void GoResult() {
		// The high score is updated before Save so the new record, resultCount and any reviewFlag
		// change are written together.
		bool hs = CheckHighScore();

		CustomSaveData.save_field.resultCount++;
		Review();
		CustomSaveData.Save();

		if( hs ) {
			App.Sound.PlaySE( "GAME_06", -1, 0f, false );
			App.Sound.StopBGM( "BGM_01", 0f, SoundManager.SOUND_KIND.BGM_00 );
			App.Sound.PlayBGM( "BGM_00", 2f, SoundManager.SOUND_KIND.BGM_00 );
		} else {
			App.Sound.StopBGM( "BGM_01", 0f, SoundManager.SOUND_KIND.BGM_00 );
			App.Sound.PlayBGM( "BGM_00", 1.0f, SoundManager.SOUND_KIND.BGM_00 );
		}
		GameResult_Obj = App.UI.CreateResult( GetScore().ToString(), GetTitle(), hs );
	}

	private void PauseOn() {
		TouchFlag = false;
		m_PoseFlag = true;
		// timeScale 0 stops WaitForSeconds-based coroutines until PauseOff sets it back to 1.
		Time.timeScale = 0;
		App.UI.PauseMenu.Open();
	}

	private void PauseOff() {
		TouchFlag = true;
		Time.timeScale = 1;
		m_PoseFlag = false;
	}
	
	// ゲームの経過時間を計時するコルーチン
	private IEnumerator TimeCounter() {
		// Adds TIME_SPAN to the elapsed time every TIME_SPAN scaled seconds until IsTimeCountStop
		// is set; with timeScale at 0 the wait never ends, so pausing freezes the clock.
		while( !IsTimeCountStop ) {
			if( !IsTimeCountStop ) {
				yield return new WaitForSeconds( TIME_SPAN );
				SetElapsedTime( GetElapsedTime() + TIME_SPAN );
			}
		}
	}

	// 純粋な経過時間の取得
	private float GetElapsedTime() {
		return Elapsed_time;
	}

	/// <summary>
	/// The label and TimeOverCheck read GetRemainingTime before aTime is stored, so they use the
	/// elapsed value from before this tick. Example: with Elapsed_time at LimitTime, as GameMiss
	/// sets it, the next tick shows "00" and ends the round.
	/// </summary>
	private void SetElapsedTime( float aTime) {
		string tmp = string.Format("{0,0:0.0}",GetRemainingTime());
		TimeLabel.text = tmp.Replace(".","");

		TimeOverCheck();
		Elapsed_time = aTime;
	}

	// ゲームの制限時間を取得
	private float GetLimitTime() {
		return LimitTime;
	}
	
	// ゲームの残り時間を返す
	private float GetRemainingTime() {
		// Rounds to hundredths below 10 seconds and to tenths otherwise, and clamps negatives to
		// 0. Example: limit 30 and elapsed 25.456 give 4.544, rounded to 4.54; elapsed 12.34 gives
		// 17.66, rounded to 17.7.
		float ret = 0f;
		float tmp = GetLimitTime() - GetElapsedTime ();

		if( tmp < 10f ) {
			ret = Mathf.Round( tmp * 100)* 0.01f;
		} else {
			ret = Mathf.Round( tmp * 10)* 0.1f;
		}

		if (ret <= 0f) {
			ret = 0f;
		}
		return ret;
	}

	// ゲームオーバーのチェック
	private void TimeOverCheck() {
		// 経過時間が30秒以上ならゲームオーバー
		if( GetRemainingTime () == 0f ) {
			// An exact 0 is reachable because GetRemainingTime turns anything under 0.005 into 0f,
			// through rounding or the clamp.
			FinishFlag = true;
			IsTimeCountStop = true;
			StartCoroutine( "GameFinish" );
		}
	}

	/// <summary>
	/// Casts a ray from the 2D camera through the tap, up to 1000 units. A hit on a
	/// ChoiceColliderNum object closes input, disables every choice collider and compares the
	/// choice with CharacterManager's JustAnswerNum. A hit object named PoseButton pauses the game.
	/// </summary>
	protected void CheckTouch(){
		Vector3 touchPos = Input.mousePosition;
		Ray ray = m_2DCamera.ScreenPointToRay(touchPos);
		RaycastHit hit;
		if(Physics.Raycast( ray, out hit, 1000 )){
			ChoiceColliderNum colliderNum = hit.collider.gameObject.GetComponent<ChoiceColliderNum>();
			if(colliderNum != null){
				ChoiceNum = colliderNum.ChoiceNum;
				TouchFlag = false;
				if(ChoiceNum == CharacterManager.sInstance.JustAnswerNum){
					ColliderOff();
					GameSuccess();
					CreateEffect(ChoiceNum);
				} else {
					ColliderOff();
					CreateEffect(ChoiceNum);
					StartCoroutine("GameMiss");
				}
			}
			Transform objHit = hit.collider.gameObject.transform;
			if( objHit != null ){
				if( objHit.name == "PoseButton" ) {
					PauseOn();
				}
			}
		}
	}

	/// <summary>
	/// Reopens input and asks CharacterManager to set up the next character; GameStart calls it at
	/// the start and GameSuccess calls it after each correct answer.
	/// </summary>
	public void GameInit(){
		TouchFlag = true;
		CharacterManager.sInstance.SetCreateCharacter();
	}

	/// <summary>
	/// Runs on each correct tap: the score and combo rise, the speed steps up, effects, sound and
	/// the label update, and the next character is requested.
	/// </summary>
	public void GameSuccess(){
		SuccessCount++;
		ComboCount++;
		// A tenth straight hit gives the time bonus and still takes its speed step.
		if(ComboCount == 10){
			Elapsed_time = Elapsed_time - 5;
			TimePlus(ChoiceNum);
			ComboCount = 0;
		}
		// Speed steps: 5 successes give 1, 10 give 1.25, 15 give 1.5, 20 give 2, 25 give 2.5, 30
		// give 3, 35 give 3.5 and 40 give 4. Past 40 the speed stays at 4.
		if(SuccessCount == 5){
			CharacterManager.sInstance.CharacterSpeed = 1;
			SpeedUpFlag = true;
		} else if(SuccessCount == 10){
			CharacterManager.sInstance.CharacterSpeed = 1.25f;
			SpeedUpFlag = true;
		} else if(SuccessCount == 15){
			CharacterManager.sInstance.CharacterSpeed = 1.5f;
			SpeedUpFlag = true;
		} else if(SuccessCount == 20){
			CharacterManager.sInstance.CharacterSpeed = 2;
			SpeedUpFlag = true;
		} else if(SuccessCount == 25){
			CharacterManager.sInstance.CharacterSpeed = 2.5f;
			SpeedUpFlag = true;
		} else if(SuccessCount == 30){
			CharacterManager.sInstance.CharacterSpeed = 3;
			SpeedUpFlag = true;
		} else if(SuccessCount == 35){
			CharacterManager.sInstance.CharacterSpeed = 3.5f;
			SpeedUpFlag = true;
		} else if(SuccessCount == 40){
			CharacterManager.sInstance.CharacterSpeed = 4;
			SpeedUpFlag = true;
		}
		// From speed 1.5 the SpeedUp coroutine shows the banner and hides it again itself; below
		// that, SpeedUpObj is only switched on and plays the CharaIn animation.
		if( CharacterManager.sInstance.CharacterSpeed >= 1.5f ) {
			StartCoroutine("SpeedUp");
		} else {
			SpeedUpObj.SetActive(true);
			CharaTex.SetActive(true);
			CharaTex.animation.Play("CharaIn");
		}
		
		CharacterManager.sInstance.BackModelDestroy();
		GameObject Obj;
		Obj = Instantiate(m_EffectSpark06) as GameObject;
		Obj.transform.parent = m_2DUIPanel.transform;
		Obj.transform.localScale = new Vector3(200,200,200);
		Obj.transform.localPosition = new Vector3(0,0,0);
		
		CountLabel.text = SuccessCount.ToString();

		App.Sound.PlaySE( "SHIDOU", -1, 0f, false );
		App.Sound.PlaySE( "SE_06", -1, 0f, false );
		
		// 新記録の表示
		if( SuccessCount > CustomSaveData.save_field.highScore && m_NewRecodeFlag && CustomSaveData.save_field.highScore != 0) {
			// Shown the first time this round's score passes a nonzero stored high score, so a
			// player's first record gets no banner mid-round.
			m_NewRecode.SetActive(true);
			m_NewRecode.animation.Play("NewRecord");
			m_NewRecodeFlag = false;
		}

		CharacterManager.sInstance.ModelGo ();
		GameInit();
	}
	
	/// <summary>
	/// Setting Elapsed_time to LimitTime makes the next TimeCounter tick see zero remaining and
	/// start GameFinish, where m_MissFlag changes what is shown.
	/// </summary>
	private IEnumerator GameMiss(){
		m_MissFlag = true;
		Elapsed_time = LimitTime;
		App.Sound.PlaySE( "SE_06", -1, 0f, false );
		yield return new WaitForSeconds(0.5f);
		CharacterManager.sInstance.MotionStop();
		CharacterManager.sInstance.MotionLaugh();
		App.Sound.PlaySE( "GRIN", -1, 0f, false );
	}

	/// <summary>
	/// Every entry in ChoiceColliderList must carry a BoxCollider, or GetComponent returns null
	/// here and in ColliderOff.
	/// </summary>
	public void ColliderOn(){
		ColliderFlag = true;
		for(int i = 0; i < ChoiceColliderList.Length; i++){
			ChoiceColliderList[i].GetComponent<BoxCollider>().enabled = true;
		}
	}
	
	public void ColliderOff(){
		ColliderFlag = false;
		for(int i = 0; i < ChoiceColliderList.Length; i++){
			ChoiceColliderList[i].GetComponent<BoxCollider>().enabled = false;
		}
	}

	/// <summary>
	/// aColliderNum indexes ChoiceColliderList, so it must be within its bounds; the effect becomes
	/// a child of that choice at scale 250.
	/// </summary>
	public void CreateEffect(int aColliderNum){
		GameObject Obj;
		Obj = Instantiate(m_Effect01) as GameObject;
		Obj.transform.parent = ChoiceColliderList[aColliderNum].transform;
		Obj.transform.localScale = new Vector3(250,250,250);
		Obj.transform.localPosition = new Vector3(0,0,0);
	}
	
	// スピード変化の演出
	
	private IEnumerator SpeedUp() {
		// With SpeedUpFlag set by a speed step, SpeedTex shows for 1/speed seconds; otherwise
		// ShidouTex shows for 0.5/speed seconds. Example: speed 2 gives 0.5 s or 0.25 s.
		if( SpeedUpFlag ) {
			SpeedTex.SetActive(true);
			ShidouTex.SetActive(false);
			SpeedUpBg.SetActive(true);
			CharaTex.SetActive(true);
			CharaTex.transform.localPosition = new Vector3( 165,0,-2);
			SpeedUpFlag = false;
			SpeedUpObj.SetActive(true);
			yield return new WaitForSeconds (1.0f/CharacterManager.sInstance.CharacterSpeed);
		} else{
			SpeedTex.SetActive(false);
			ShidouTex.SetActive(true);
			SpeedUpBg.SetActive(true);
			CharaTex.SetActive(true);
			SpeedUpFlag = false;
			SpeedUpObj.SetActive(true);
			yield return new WaitForSeconds (0.5f/CharacterManager.sInstance.CharacterSpeed);
		}
		SpeedUpObj.SetActive(false);
	}

	// 今回の得点を返す
	public int GetScore() {
		return SuccessCount;
	}
	
	// 正解獲得数から取得できる称号を返す
	public string GetTitle () {
		// Integer division truncates toward zero, so scores 0 to 2 give TITLE_00, 3 and 4 give
		// TITLE_01, and any score of 101 or more is capped at TITLE_49.
		int number = (GetScore() - 1) / 2;
		if( number > 49 ) {
			number = 49;
		}
		
		string enumkey = "TITLE_" + number.ToString("00");
		// Enum.Parse throws if Message.Game_msg has no member with this name, so TITLE_00 through
		// TITLE_49 must all exist.
		Message.Game_msg enumdata = (Message.Game_msg)System.Enum.Parse(typeof(Message.Game_msg), enumkey);
		return App.UI.GetGameMessage( enumdata );
	}
	
	// リザルトに表示するハイスコア
	public bool CheckHighScore() {
		bool newHighScore = false;
		// Only a strictly higher score replaces the stored one; a tie returns false.
		if( GetScore() > CustomSaveData.save_field.highScore ){
			CustomSaveData.save_field.highScore = GetScore();
			newHighScore = true;
		}
		return newHighScore;
	}
	
	/// <summary>
	/// Jolts the 3D panel to a random offset within 50 on each axis, with y lowered a further 350,
	/// for 0.05 scaled seconds, then puts it back.
	/// </summary>
	public IEnumerator CameraMove() {
		Vector3 m_3DUIPanelDefo = m_3DUIPanel.transform.localPosition;
		float cameraPosX = Random.Range( -50f, 50f );
		float cameraPosY = Random.Range( -50f, 50f );
		float cameraPosZ = Random.Range( -50f, 50f );
		m_3DUIPanel.transform.localPosition = new Vector3( cameraPosX, cameraPosY - 350, cameraPosZ );
		yield return new WaitForSeconds (0.05f ); 
		m_3DUIPanel.transform.localPosition = m_3DUIPanelDefo;
	}

	/// <summary>
	/// Only shows the time-bonus animation; the 5 seconds themselves are taken off in GameSuccess,
	/// and Choice is not read.
	/// </summary>
	public void TimePlus( int Choice ) {
		m_TimePluseObj.SetActive(true);
		m_TimePluseObj.animation.Play("TimePulass");
	}
}
