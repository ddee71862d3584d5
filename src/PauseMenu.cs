using UnityEngine;

/// <summary>
/// ポーズメニュー
/// </summary>
public class PauseMenu : MonoBehaviour {

	public void Open() {
		// UIManager.Awake closes the menu at start-up, so it begins hidden.
		gameObject.SetActive( true );
	}

	public void Close() {
		gameObject.SetActive( false );
	}
}
