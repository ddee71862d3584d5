using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// 画面(タイトル・リザルト・ポーズ・ランキング)とメッセージの管理
/// 画面は exSpriteFont のラベルを持つ GameObject
/// </summary>
public class UIManager : MonoBehaviour {

	public GameObject Title;
	public GameObject Ranking;
	public UIResultClear Result;
	public PauseMenu PauseMenu;

	private string[] m_GameMessage;
	private string[] m_CommonMessage;

	void Awake() {
		App.UI = this;

		Title = Label( "Title", transform, GetGameMessage( Message.Game_msg.GAME_TITLE ) ).gameObject;
		// ランキングはタイトル画面の上に出す
		Ranking = Label( "Ranking", Title.transform, "" ).gameObject;
		Ranking.SetActive( false );

		// Each screen is created and then hidden, so only the title shows at start.
		Result = Label( "Result", transform, "" ).gameObject.AddComponent<UIResultClear>();
		Result.Score = Label( "ResultScore", Result.transform, "" );
		Result.Title = Label( "ResultTitle", Result.transform, "" );
		Result.NewRecord = Label( "ResultNewRecord", Result.transform, "NEW RECORD" ).gameObject;
		Result.gameObject.SetActive( false );

		PauseMenu = Label( "PauseMenu", transform, GetCommonMessage( Message.Common_msg.MENU ) ).gameObject.AddComponent<PauseMenu>();
		PauseMenu.Close();
	}

	public string GetGameMessage( Message.Game_msg key ) {
		// The enum value is the line index. A key past the last line throws
		// IndexOutOfRangeException.
		return Messages( "Game_msg", ref m_GameMessage )[(int)key];
	}

	public string GetCommonMessage( Message.Common_msg key ) {
		return Messages( "Common_msg", ref m_CommonMessage )[(int)key];
	}

	public UIResultClear CreateResult( string score, string title, bool highScore ) {
		Result.gameObject.SetActive( true );
		Result.Score.text = score;
		Result.Title.text = title;
		Result.NewRecord.SetActive( highScore );
		return Result;
	}

	// ランキングの各行とハイスコアを表示
	public void ShowRanking( List<RankingData> rows, string highScore ) {
		Ranking.SetActive( true );
		// The old rows are removed first, so a second ranking does not pile onto the first.
		foreach( Transform row in Ranking.transform ) {
			Destroy( row.gameObject );
		}
		Ranking.GetComponent<exSpriteFont>().text = GetCommonMessage( Message.Common_msg.BEST_SCORE ) + " " + highScore;
		foreach( RankingData data in rows ) {
			Label( "Rank" + data.rank, Ranking.transform, data.rank + " " + data.name + " " + data.score );
		}
	}

	// 言語ごとのファイルを1行1メッセージ(enumの順)で読む。\n は改行
	private string[] Messages( string file, ref string[] cache ) {
		// Each file is read once and cached, so a later change of Property.language is not picked
		// up.
		if( cache == null ) {
			TextAsset text = Resources.Load<TextAsset>( "Message/" + Property.language + "/" + file );
			// \r is removed so that CRLF files split cleanly, and the two characters \n become a
			// line break.
			cache = text.text.Replace( "\r", "" ).Split( '\n' );
			for( int i = 0; i < cache.Length; i++ ) {
				cache[i] = cache[i].Replace( "\\n", "\n" );
			}
		}
		return cache;
	}

	private exSpriteFont Label( string name, Transform parent, string text ) {
		GameObject obj = new GameObject( name );
		obj.transform.parent = parent;
		exSpriteFont label = obj.AddComponent<exSpriteFont>();
		label.text = text;
		return label;
	}
}
