/*
 * Keeps one static SaveField with high score, result count, review flag and magazine invite flags,
 * and moves it to and from storage through SaveData.
 */
using UnityEngine;

public static class CustomSaveData {

	public const int MAGAZINE_INVITE_MAX = 10;//雑誌巻数
	public const int RESULT_COUNT_MAX = 2;
	public const int DISTANCE_MAX = 9999999;
	public const int COIN_MAX = 9999;/// 所持できるコインの上限

	[System.Serializable]
	public class SaveField {
		public int highScore = 0;	// ハイスコア
		public int resultCount = 0;	// リザルト回数
		public bool reviewFlag = false;	// レビューフラグ
		/// <summary>
		/// Ten flags, all set to false by the constructor.
		/// </summary>
		public bool[] magazineInvite = new bool[MAGAZINE_INVITE_MAX];
		
		public SaveField()
		{
			for(int i=0; i < MAGAZINE_INVITE_MAX; ++i) {
				magazineInvite[i] = false;
			}
		}
	}
	
	public static SaveField save_field = new SaveField();
	
	public static bool Save () {
		SaveData.Save( save_field );
		return true;
	}
	
	public static bool Load () {
		SaveField save = SaveData.Load<SaveField>();
		// A null load keeps the current fields; both paths return true.
		if( save != null ) {
			save_field = save;
			return true;
		}
		return true;
	}
}
