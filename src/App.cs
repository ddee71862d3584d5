/// <summary>
/// シーン共通の管理クラスへの入口。App オブジェクトの各コンポーネントが Awake で設定する
/// </summary>
public static class App {
	public static SoundManager Sound;
	public static UIManager UI;
}
