using System;
using UnityEngine;

/// <summary>
/// The field initializers are the development values; when release is true, init overwrites them
/// once, before first use.
/// </summary>
public static class Property
{
	//================================
	//
	//Identifier
	//
	//================================
	//	日本
	public static string	BundleIdentifier = "jp.example.enkaere";
	//	海外
	public static bool		enBinary		= true;
	public static string	enIdentifier	= "jp.example.enkaere";


	// API
	public static string	DEVELOPMENT_API_URL				= "https://stg.api.example/";
	public static string	PRODUCTION_API_URL				= "https://api.example/";

	/// <summary>
	/// セーブ用バージョン
	/// Major X.X.X Minor
	/// 10000 ビルド検証用
	/// 10010 本番申請用
	/// 10020 発売後		★
	/// </summary>
	public static string	SAVE_VERSION					= "10020";

	//================================
	// システム関係
	//================================
	/// <summary>
	/// releaseがtrueならトラゲット設定値が反映される
	/// 
	/// falseになっていないと審査の都合で却下されたりする危険性あり
	/// </summary>
	public static bool	release								= true;


	//================================
	// ゲーム関係
	//================================
	/// <summary>
	/// 言語設定サブシステム
	/// </summary>
	public static SystemLanguage language					= SystemLanguage.English;
	/// <summary>
	/// 言語選択
	/// </summary>
	public static SystemLanguage targetLanguage				= SystemLanguage.English;

	/// <summary>
	/// ランゲージ切り替えリスト
	/// </summary>
	public static int				LanguageIndex			= 1;

	/// <summary>
	/// analyticsをオンにするか
	/// </summary>
	public static bool	analytics							= false;

	/// <summary>
	/// デバック用スクリプト
	/// </summary>
	public static bool	debugMax							= false;
	public static bool	debugLog							= true;

	//全体サイズ
	public static Vector3		screen						= new Vector3(480f, 800f, 0f);

	/// <summary>
	/// Static initializers run before the static constructor, so this holds the development URL
	/// until init replaces it.
	/// </summary>
	public static String		ApiUrl						= DEVELOPMENT_API_URL;

	static Property()
	{
		// 各ターゲットパターン
		init ();
	}

	/// <summary>
	/// セーブバージョン
	/// </summary>
	public static string SaveVersion()
	{
		// Appends an underscore: "10020" gives "10020_", and with release true init makes it
		// "9999_".
		return SAVE_VERSION + "_";
	}

	/// <summary>
	/// releaseのboolがtrueならば商品版用値を代入
	/// </summary>
	public static void init()
	{
		// Nothing is set back when release is false, so the initializer values stay.
		if(release)
		{
			//発売後
			SAVE_VERSION	= "9999";

			analytics		= true;

			debugMax		= false;
			debugLog		= false;

			//本番データベースと連動
			ApiUrl			= PRODUCTION_API_URL;

			// BundleIdentifier changes only when both release and enBinary are true.
			if(enBinary)
			{
				BundleIdentifier	= enIdentifier;
			}

		}
	}


}
