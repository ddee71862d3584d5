using UnityEngine;

/// <summary>
/// ネイティブ機能の呼び出し
/// </summary>
public static class Native {

	// ストアのレビューページを開く
	public static void goReview() {
		// The URL is a line of the current language's game message file.
		Application.OpenURL( App.UI.GetGameMessage( Message.Game_msg.ANDROID_URL ) );
	}
}
