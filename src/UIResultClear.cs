using UnityEngine;

/// <summary>
/// リザルト画面：スコア、称号、新記録マーク
/// </summary>
public class UIResultClear : MonoBehaviour {
	public exSpriteFont Score;
	public exSpriteFont Title;
	/// <summary>
	/// UIManager.Awake creates these fields, and CreateResult fills them.
	/// </summary>
	public GameObject NewRecord;
}
