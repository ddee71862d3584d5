using System;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// ゲーム画面の共通処理。タイトル・リザルト・ポーズの各ボタン(SendMessageで呼ばれる)から
/// フェードを挟んで派生クラスのフックを呼ぶ
/// </summary>
public class GameControllerBase : MonoBehaviour {
	public static GameControllerBase BaseInstance;

	protected string m_TwitterMessage;
	protected string m_LineMessage;
	protected string m_GooglePlusMessage;
	protected string RankingHighScore;

	// フェードの時間(フェード画像はなし)
	private const float FADE_TIME = 0.5f;

	// タイトルのスタートボタン
	public void Play() {
		StartCoroutine( PlayFade() );
	}

	// リザルト・ポーズメニューのリトライボタン
	public void Retry() {
		// The retry hook runs before the fade. The screens close after FADE_TIME, and the fade-in
		// hook runs FADE_TIME later.
		OnRequestRetryFadeStart();
		StartCoroutine( RetryFade() );
	}

	// リザルト・ポーズメニューのタイトルへ戻るボタン
	public void ToTitle() {
		// Unlike retry there is no fade-in step: the title comes back right after the fade-out
		// hook.
		OnRequestTitleFadeStart();
		StartCoroutine( TitleFade() );
	}

	// ポーズメニューの再開ボタン
	public void Resume() {
		App.UI.PauseMenu.Close();
		OnRequestClosePauseMenu();
	}

	// タイトル・リザルトのシェアボタン：Twitter, LINE, GooglePlus, Facebook
	public void Share( string service ) {
		// The result screen being active picks the result message over the title one.
		bool result = App.UI.Result.gameObject.activeSelf;
		switch( service ) {
			case "Twitter":
				CreateMessage( result, OnRequestCreateResultTwitterMessage, OnRequestCreateTwitterMessage );
				// The hook must set m_TwitterMessage, because Uri.EscapeDataString throws on null.
				// Escaping keeps spaces and & from breaking the query.
				Application.OpenURL( "https://twitter.com/intent/tweet?text=" + Uri.EscapeDataString( m_TwitterMessage ) );
				break;
			case "LINE":
				CreateMessage( result, OnRequestCreateResultLineMessage, OnRequestCreateLineMessage );
				Application.OpenURL( "http://line.me/R/msg/text/?" + Uri.EscapeDataString( m_LineMessage ) );
				break;
			case "GooglePlus":
				CreateMessage( result, OnRequestCreateResultGooglePlusMessage, OnRequestCreateGooglePlusMessage );
				Application.OpenURL( "https://plus.google.com/share?text=" + Uri.EscapeDataString( m_GooglePlusMessage ) );
				break;
			case "Facebook":
				CreateMessage( result, OnRequestCreateResultFacebookInfo, OnRequestCreateFacebookInfo );
				Facebook.Post();
				// Any other service name does nothing.
				break;
		}
	}

	// リザルト画面ならリザルト用、それ以外はタイトル用のメッセージを作る
	private void CreateMessage( bool result, Action resultHook, Action titleHook ) {
		if( result ) {
			resultHook();
		} else {
			titleHook();
		}
	}

	// ランキングボタン：ハイスコアを名前で送り、返ってきた順位を表示
	public void Ranking( string name ) {
		// This hook runs first so that RankingHighScore and the data to send are ready.
		OnRequestCreateMyHighScore();
		List<RankingData> rows = new List<RankingData>();
		foreach( KeyValuePair<string, int> row in RankingServer.Send( Property.ApiUrl, name, OnRequestEncodeRankingSendData() ) ) {
			// Rank is counted before the row is added, so the first row returned gets rank 1.
			rows.Add( new RankingData { rank = rows.Count + 1, name = row.Key, score = OnRequestDecodeRankingReceiveData( row.Value ) } );
		}
		App.UI.ShowRanking( rows, RankingHighScore );
	}

	private IEnumerator PlayFade() {
		yield return new WaitForSeconds( FADE_TIME );
		// The title is hidden only after the first wait, and the game-start hooks come on either
		// side of the second.
		App.UI.Title.SetActive( false );
		OnCompleteGameStartFadeOut();
		yield return new WaitForSeconds( FADE_TIME );
		OnCompleteGameStartFadeIn();
	}

	private IEnumerator RetryFade() {
		yield return new WaitForSeconds( FADE_TIME );
		CloseScreens();
		OnCompleteRetryFadeOut();
		yield return new WaitForSeconds( FADE_TIME );
		OnCompleteRetryFadeIn();
	}

	private IEnumerator TitleFade() {
		yield return new WaitForSeconds( FADE_TIME );
		CloseScreens();
		OnCompleteTitleFadeOut();
		App.UI.Title.SetActive( true );
	}

	private void CloseScreens() {
		App.UI.Result.gameObject.SetActive( false );
		App.UI.PauseMenu.Close();
	}

	protected virtual void OnCompleteGameStartFadeOut() { }
	protected virtual void OnCompleteGameStartFadeIn() { }
	protected virtual void OnRequestRetryFadeStart() { }
	protected virtual void OnCompleteRetryFadeOut() { }
	protected virtual void OnCompleteRetryFadeIn() { }
	protected virtual void OnRequestTitleFadeStart() { }
	protected virtual void OnCompleteTitleFadeOut() { }
	protected virtual void OnRequestClosePauseMenu() { }
	/// <summary>
	/// By default 0 is sent and each received value is shown as its number.
	/// </summary>
	protected virtual int OnRequestEncodeRankingSendData() { return 0; }
	protected virtual string OnRequestDecodeRankingReceiveData( int data ) { return data + ""; }
	protected virtual void OnRequestCreateTwitterMessage() { }
	protected virtual void OnRequestCreateResultTwitterMessage() { }
	protected virtual void OnRequestCreateLineMessage() { }
	protected virtual void OnRequestCreateResultLineMessage() { }
	protected virtual void OnRequestCreateGooglePlusMessage() { }
	protected virtual void OnRequestCreateResultGooglePlusMessage() { }
	protected virtual void OnRequestCreateFacebookInfo() { }
	protected virtual void OnRequestCreateResultFacebookInfo() { }
	protected virtual void OnRequestCreateMyHighScore() { }
}
