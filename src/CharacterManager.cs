/*
 * Builds each round of three on-screen models and drives their animations. CharacterCreateStart
 * must run first: it fills m_ModelInstance with three copies of every ModelList prefab, and the
 * pattern builders then reuse these by index instead of instantiating new ones. SetCreateCharacter
 * picks a weighted pattern for the current success count. CreateCharacter then hands it to
 * PatternA_1, PatternB_1 or PatternC_1, which choose models, place them by answer slot and start
 * them running in. The current trio and the previous round's trio are kept in fields, so later
 * pose, finish, go and reset calls act on those same objects.
 */
using UnityEngine;

/// <summary>
/// One selectable round setup: which builder runs, and the slot number (0, 1 or 2) passed to it as
/// aAnswerNum to decide where the a model stands.
/// </summary>
[System.Serializable]
public class PatternList{
	public CreatePattern	CreatePattern;
	public int				AnswerNum;
	public int				Point;			//消えるとき用に残しておく
}

public class CharacterManager : MonoBehaviour {

	/// <summary>
	/// Set in Awake so other scripts can reach the live manager; a second instance would overwrite
	/// it.
	/// </summary>
	public static CharacterManager sInstance;

	public PatternParamList	PatternParamList;
	public PatternList[]	Pattern;

	private int AnswerNum;
	private int MistakeNum;

	/// <summary>
	/// Model indices used last round. Each builder rerolls until its picks avoid all three, so
	/// consecutive rounds do not reuse a model index. A value of -1 matches no index.
	/// </summary>
	private int Last_AnswerNum = -1;
	private int Last_MistakeNum = -1;
	private int Last_OtherNum = -1;

	/// <summary>
	/// Local positions under aPanel that differ only in x (-120, 0, 120); they are assigned in
	/// Start.
	/// </summary>
	private Vector3	AnswerPos0; //中央
	private Vector3	AnswerPos1; //右
	private Vector3	AnswerPos2; //左

	/// <summary>
	/// The trio shown this round; a's position follows the answer slot, and b and c fill the rest.
	/// </summary>
	private GameObject aModelObject;
	private GameObject bModelObject;	//今回のポイント
	private GameObject cModelObject;

	/// <summary>
	/// Previous trio, kept so finish and reset calls can still reach it after a new round replaces
	/// the current one.
	/// </summary>
	private GameObject a_LastModelObject;
	private GameObject b_LastModelObject;	//前回のポイント
	private GameObject c_LastModelObject;

	public GameObject[] ModelList; //間違えの方

	/// <summary>
	/// Pool of 30 instances indexed model*3 + copy, so ModelList can hold at most 10 prefabs.
	/// </summary>
	public GameObject[] m_ModelInstance;


	public Animation m_HostLegacyAnimation;		// アニメーション（外部から値受け取り）
	private Animation m_LegacyAnimation;		// アニメーション
	
	/// <summary>
	/// Range for Random.Range's int form, whose upper bound is exclusive: rolls run 0 to 11, giving
	/// clip names pose00 to pose11.
	/// </summary>
	private int m_AnimMinNum=0;					// アニメ番号：最小値
	private int m_AnimMaxNum=12;				// アニメ番号：最大値+1

	public Transform aPanel;

	/// <summary>
	/// Pattern entry chosen by the last SetCreateCharacter call, for other scripts to read.
	/// </summary>
	public int JustAnswerNum;
	public CreatePattern JustPattern;

	public float CharacterSpeedDefo = 0.7f;
	public float CharacterSpeed;

	void Awake() {
		sInstance = this;
	}

	// Use this for initialization
	void Start () {
		// Sized here, so CharacterCreateStart, which writes into this array, has to run after
		// Start.
		m_ModelInstance = new GameObject[30];

		AnswerPos0 = new Vector3 (-120f, 1100f, 4500f);
		AnswerPos1 = new Vector3 ( 0f  , 1100f, 4500f);
		AnswerPos2 = new Vector3 (120f, 1100f, 4500f);

		Last_AnswerNum = -1;
		Last_MistakeNum = -1;
	}
	
	// Update is called once per frame
	void Update () {
		
	}

	public void SetCreateCharacter(){
		// SuccessCount indexes the parameter table directly, so PatternParamList.Param needs an
		// entry for every count that is reached.
		int PatternSpeed = GameController.sInstance.SuccessCount;

		int a = PatternParamList.Param[PatternSpeed].Pattern_A_Probability;
		int b = PatternParamList.Param[PatternSpeed].Pattern_B_Probability;
		int c = PatternParamList.Param[PatternSpeed].Pattern_C_Probability; //合計は100じゃなくてもよい

		int Prob = a + b + c;
		// Weighted pick, for example a=50, b=30, c=20 gives Prob=100; a roll of 65 fails <50 but
		// passes <80, so an entry from indices 3 to 5 is used. The roll is always below Prob, so
		// when Prob is positive one branch always matches.
		int Probabilityrate = Random.Range (0, Prob);
		int PatternIndex = -1;
		
		if (Probabilityrate < a) {
			// Pattern is read in groups of three (0–2, 3–5, 6–8), so it needs at least nine
			// entries. The chosen entry's own CreatePattern, not its group, decides which builder
			// runs.
			PatternIndex = Random.Range (0, 3);
		}else if(Probabilityrate < a + b)
		{
			PatternIndex = Random.Range (3, 6);
		}else if(Probabilityrate <= Prob)
		{
			PatternIndex = Random.Range (6, 9);
		}

		CreateCharacter (Pattern[PatternIndex]);

		JustAnswerNum = Pattern [PatternIndex].AnswerNum;
		JustPattern = Pattern [PatternIndex].CreatePattern;
}

	//答えのキャライベント
	public void CreateCharacter(PatternList aPattern){
		// An enum value outside these three cases builds nothing.
		switch (aPattern.CreatePattern) {
			case CreatePattern.PATTERN_A:
				PatternA_1 (aPattern.AnswerNum);
				break;
			case CreatePattern.PATTERN_B:
				PatternB_1 (aPattern.AnswerNum);
				break;
			case CreatePattern.PATTERN_C:
				PatternC_1 (aPattern.AnswerNum);
				break;
		}
	}

	/// <summary>
	/// Uses two distinct models: the answer model once (copy 0) and a second model twice (copies 0
	/// and 1).
	/// </summary>
	public void PatternA_1(int aAnswerNum){
		//モデル
		int answerTemp = Random.Range(0,ModelList.Length);
		//被らないようにする(重複すれば何でもいい)
		if(answerTemp == Last_AnswerNum || answerTemp == Last_MistakeNum
		    || answerTemp == Last_OtherNum){
			// Rerolls until the index matches none of last round's indices. ModelList must hold
			// more models than the excluded indices, or this loop never ends.
			while(answerTemp == Last_AnswerNum || answerTemp == Last_MistakeNum || answerTemp == Last_OtherNum)
			{
				answerTemp = Random.Range(0,ModelList.Length);
			}
		}

		// The second model must also differ from this round's answer model.
		int MistakeTemp = Random.Range(0,ModelList.Length);
		if(MistakeTemp == answerTemp || MistakeTemp == Last_AnswerNum || MistakeTemp == Last_MistakeNum
		    || MistakeTemp == Last_OtherNum){
			while(MistakeTemp == answerTemp || MistakeTemp == Last_AnswerNum || MistakeTemp == Last_MistakeNum
			      || MistakeTemp == Last_OtherNum)
			{
				MistakeTemp = Random.Range(0,ModelList.Length);
			}
		}

		Last_AnswerNum = answerTemp;
		Last_MistakeNum = MistakeTemp;
		// Only two models are used, so no third index is excluded next round.
		Last_OtherNum = -1;

		//前回の追従用に前回のオブジェクトを持たせておく
		if (aModelObject != null && bModelObject != null && cModelObject != null) {
			a_LastModelObject = aModelObject;
			b_LastModelObject = bModelObject;
			c_LastModelObject = cModelObject;
		}
		
			// Copies 0 and 1 of the second model become b and c; both must already exist from
			// CharacterCreateStart.
			aModelObject = m_ModelInstance [answerTemp * 3];	//配列で取得＝0
			bModelObject = m_ModelInstance [MistakeTemp * 3];	//配列で取得＝0
			cModelObject = m_ModelInstance [MistakeTemp * 3 + 1];	//配列で取得＝0

		if (aModelObject != null && bModelObject != null && cModelObject != null) {
			aModelObject.transform.parent = aPanel;		//親取得
			bModelObject.transform.parent = aPanel;		//親取得
			cModelObject.transform.parent = aPanel;		//親取得

			// aAnswerNum 0, 1 or 2 puts a at x -120, 0 or 120, and b and c take the other two
			// positions from left to right. Any other value leaves the positions unchanged.
			switch (aAnswerNum) {
				case 0:
					aModelObject.transform.localPosition = AnswerPos0;
					bModelObject.transform.localPosition = AnswerPos1;
					cModelObject.transform.localPosition = AnswerPos2;
					break;
				case 1:
					aModelObject.transform.localPosition = AnswerPos1;
					bModelObject.transform.localPosition = AnswerPos0;
					cModelObject.transform.localPosition = AnswerPos2;
					break;
				case 2:
					aModelObject.transform.localPosition = AnswerPos2;
					bModelObject.transform.localPosition = AnswerPos0;
					cModelObject.transform.localPosition = AnswerPos1;
					break;
			}
		}

		//SetPosition
		aModelObject.GetComponent<ModelManager> ().PositionSet (aModelObject.transform.localPosition.x);
		bModelObject.GetComponent<ModelManager> ().PositionSet (bModelObject.transform.localPosition.x);
		cModelObject.GetComponent<ModelManager> ().PositionSet (cModelObject.transform.localPosition.x);
	
		AllModelCome ();
	}

	/// <summary>
	/// All three play the same pose; a roll of 7, for example, plays pose07 on each model.
	/// </summary>
	public void PatternA_2(){
		string MotionNo = string.Format("{0:D2}", Random.Range(m_AnimMinNum,m_AnimMaxNum));

		aModelObject.GetComponent<ModelManager>().m_LegacyAnimation.Play ("pose" + MotionNo);
		bModelObject.GetComponent<ModelManager>().m_LegacyAnimation.Play ("pose" + MotionNo);
		cModelObject.GetComponent<ModelManager>().m_LegacyAnimation.Play ("pose" + MotionNo);
	}

	//３人同じだがアニメがそれぞれ違う
	public void PatternB_1(int aAnswerNum){
		AnswerNum = aAnswerNum;

		//あえて一つしか使わないことにした
		int answerTemp = Random.Range(0,ModelList.Length);
		//被らないようにする(重複すれば何でもいい)
		if(answerTemp == Last_AnswerNum || answerTemp == Last_MistakeNum
		   || answerTemp == Last_OtherNum){
			// Same reroll as in PatternA_1, but only this one index is recorded, so next round
			// excludes just this index.
			while(answerTemp == Last_AnswerNum || answerTemp == Last_MistakeNum || answerTemp == Last_OtherNum)
			{
				answerTemp = Random.Range(0,ModelList.Length);
			}
		}
		Last_AnswerNum = answerTemp;
		Last_MistakeNum = -1;
		Last_OtherNum = -1;

		//前回の追従用に前回のオブジェクトを持たせておく
		if (aModelObject != null && bModelObject != null && cModelObject != null) {
			a_LastModelObject = aModelObject;
			b_LastModelObject = bModelObject;
			c_LastModelObject = cModelObject;
		}

		// Three copies of one model, so the trio looks identical and only the poses from
		// PatternB_2 tell them apart.
		aModelObject = m_ModelInstance [answerTemp * 3];	//配列で取得＝0
		bModelObject = m_ModelInstance [answerTemp * 3 + 1];	//配列で取得＝0
		cModelObject = m_ModelInstance [answerTemp * 3 + 2];	//配列で取得＝0

		if (aModelObject != null && bModelObject != null && cModelObject != null) {

			aModelObject.transform.parent = aPanel;		//親取得
			bModelObject.transform.parent = aPanel;		//親取得
			cModelObject.transform.parent = aPanel;		//親取得

			switch (aAnswerNum) {
				case 0:
					aModelObject.transform.localPosition = AnswerPos0;
					bModelObject.transform.localPosition = AnswerPos1;
					cModelObject.transform.localPosition = AnswerPos2;
					break;
				case 1:
					aModelObject.transform.localPosition = AnswerPos1;
					bModelObject.transform.localPosition = AnswerPos0;
					cModelObject.transform.localPosition = AnswerPos2;
					break;
				case 2:
					aModelObject.transform.localPosition = AnswerPos2;
					bModelObject.transform.localPosition = AnswerPos0;
					cModelObject.transform.localPosition = AnswerPos1;
					break;
			}
		}

		//SetPosition
		aModelObject.GetComponent<ModelManager> ().PositionSet (aModelObject.transform.localPosition.x);
		bModelObject.GetComponent<ModelManager> ().PositionSet (bModelObject.transform.localPosition.x);
		cModelObject.GetComponent<ModelManager> ().PositionSet (cModelObject.transform.localPosition.x);
		
		AllModelCome ();
	}

	public void PatternB_2(){
		string MotionNo = string.Format("{0:D2}", Random.Range(m_AnimMinNum,m_AnimMaxNum));
		string MotionNo2 = string.Format("{0:D2}", Random.Range(m_AnimMinNum,m_AnimMaxNum));

		// b and c share MotionNo2, which is rerolled until it differs from a's pose; the
		// twelve-clip range leaves other values to pick.
		if(MotionNo == MotionNo2){
			while(MotionNo == MotionNo2)
			{
				MotionNo2 = string.Format("{0:D2}", Random.Range(m_AnimMinNum,m_AnimMaxNum));
			}
		}

		aModelObject.GetComponent<ModelManager>().m_LegacyAnimation.Play ("pose" + MotionNo);
		bModelObject.GetComponent<ModelManager>().m_LegacyAnimation.Play ("pose" + MotionNo2);
		cModelObject.GetComponent<ModelManager>().m_LegacyAnimation.Play ("pose" + MotionNo2);
	}

	//全員違うキャラ・違うアニメ＝ポイント
	public void PatternC_1(int aAnswerNum){
		AnswerNum = aAnswerNum;

		//モデル
		int answerTemp = Random.Range(0,ModelList.Length);
		//被らないようにする(重複すれば何でもいい)
		if(answerTemp == Last_AnswerNum || answerTemp == Last_MistakeNum
		   || answerTemp == Last_OtherNum){
			while(answerTemp == Last_AnswerNum || answerTemp == Last_MistakeNum || answerTemp == Last_OtherNum)
			{
				answerTemp = Random.Range(0,ModelList.Length);
			}
		}
		int MistakeTemp = Random.Range(0,ModelList.Length);
		if(MistakeTemp == answerTemp || MistakeTemp == Last_AnswerNum || MistakeTemp == Last_MistakeNum
		   || MistakeTemp == Last_OtherNum){
			while(MistakeTemp == answerTemp || MistakeTemp == Last_AnswerNum || MistakeTemp == Last_MistakeNum
			      || MistakeTemp == Last_OtherNum)
			{
				MistakeTemp = Random.Range(0,ModelList.Length);
			}
		}
		// The third model must differ from both picks this round and from all three of last round,
		// so up to five indices are excluded.
		int OtherTemp = Random.Range(0,ModelList.Length);
		if(OtherTemp == answerTemp || OtherTemp == MistakeTemp  || OtherTemp == Last_AnswerNum 
		   || OtherTemp == Last_MistakeNum || OtherTemp == Last_OtherNum){
			while(OtherTemp == answerTemp || OtherTemp == MistakeTemp || OtherTemp == Last_AnswerNum 
			      || OtherTemp == Last_MistakeNum || OtherTemp == Last_OtherNum)
			{
				OtherTemp = Random.Range(0,ModelList.Length);
			}
		}
		Last_AnswerNum = answerTemp;
		Last_MistakeNum = MistakeTemp;
		Last_OtherNum = OtherTemp;

		//前回の追従用に前回のオブジェクトを持たせておく
		if (aModelObject != null && bModelObject != null && cModelObject != null) {
			a_LastModelObject = aModelObject;
			b_LastModelObject = bModelObject;
			c_LastModelObject = cModelObject;
		}

		// Copy 0 of three different models.
		aModelObject = m_ModelInstance [answerTemp * 3];	//配列で取得＝0
		bModelObject = m_ModelInstance [MistakeTemp * 3];	//配列で取得＝0
		cModelObject = m_ModelInstance [OtherTemp * 3];	//配列で取得＝0

		if (aModelObject != null && bModelObject != null && cModelObject != null) {
			aModelObject.transform.parent = aPanel;		//親取得
			bModelObject.transform.parent = aPanel;		//親取得
			cModelObject.transform.parent = aPanel;		//親取得

			switch (aAnswerNum) {
				case 0:
					aModelObject.transform.localPosition = AnswerPos0;
					bModelObject.transform.localPosition = AnswerPos1;
					cModelObject.transform.localPosition = AnswerPos2;
					break;
				case 1:
					aModelObject.transform.localPosition = AnswerPos1;
					bModelObject.transform.localPosition = AnswerPos0;
					cModelObject.transform.localPosition = AnswerPos2;
					break;
				case 2:
					aModelObject.transform.localPosition = AnswerPos2;
					bModelObject.transform.localPosition = AnswerPos0;
					cModelObject.transform.localPosition = AnswerPos1;
					break;
			}
		}

		//SetPosition
		aModelObject.GetComponent<ModelManager> ().PositionSet (aModelObject.transform.localPosition.x);
		bModelObject.GetComponent<ModelManager> ().PositionSet (bModelObject.transform.localPosition.x);
		cModelObject.GetComponent<ModelManager> ().PositionSet (cModelObject.transform.localPosition.x);
		
		AllModelCome ();
	}

	/// <summary>
	/// Same pose split as PatternB_2: a plays one pose, and b and c share a different one.
	/// </summary>
	public void PatternC_2(){
		string MotionNo = string.Format("{0:D2}", Random.Range(m_AnimMinNum,m_AnimMaxNum));
		string MotionNo2 = string.Format("{0:D2}", Random.Range(m_AnimMinNum,m_AnimMaxNum));
		
		if(MotionNo == MotionNo2){
			while(MotionNo == MotionNo2)
			{
				MotionNo2 = string.Format("{0:D2}", Random.Range(m_AnimMinNum,m_AnimMaxNum));
			}
		}
		
		aModelObject.GetComponent<ModelManager>().m_LegacyAnimation.Play ("pose" + MotionNo);
		bModelObject.GetComponent<ModelManager>().m_LegacyAnimation.Play ("pose" + MotionNo2);
		cModelObject.GetComponent<ModelManager>().m_LegacyAnimation.Play ("pose" + MotionNo2);
	}



public void MotionLaugh(){
		aModelObject.GetComponent<ModelManager> ().m_LegacyAnimation.Play ("laugh");
		bModelObject.GetComponent<ModelManager> ().m_LegacyAnimation.Play ("laugh");
		cModelObject.GetComponent<ModelManager> ().m_LegacyAnimation.Play ("laugh");
	}

	//成功したらアニメ移行
	public void MotionStop(){
		aModelObject.GetComponent<ModelManager> ().m_LegacyAnimation.Stop ();
		bModelObject.GetComponent<ModelManager> ().m_LegacyAnimation.Stop ();
		cModelObject.GetComponent<ModelManager> ().m_LegacyAnimation.Stop ();
	}

	/// <summary>
	/// Plays finish on the current trio and on the previous one. The else branch covers a previous
	/// trio whose a model is null while b and c are set.
	/// </summary>
	public void MotionFinish(){

		aModelObject.GetComponent<ModelManager>().m_LegacyAnimation.Play ("finish");
		bModelObject.GetComponent<ModelManager>().m_LegacyAnimation.Play ("finish");
		cModelObject.GetComponent<ModelManager>().m_LegacyAnimation.Play ("finish");

		if (a_LastModelObject != null && b_LastModelObject != null && c_LastModelObject != null) {
			a_LastModelObject.GetComponent<ModelManager> ().m_LegacyAnimation.Play ("finish");
			b_LastModelObject.GetComponent<ModelManager> ().m_LegacyAnimation.Play ("finish");
			c_LastModelObject.GetComponent<ModelManager> ().m_LegacyAnimation.Play ("finish");
		} else if(b_LastModelObject != null && c_LastModelObject != null) {
			//初回のみフリーズするので暫定処置
			b_LastModelObject.GetComponent<ModelManager> ().m_LegacyAnimation.Play ("finish");
			c_LastModelObject.GetComponent<ModelManager> ().m_LegacyAnimation.Play ("finish");
		}
	}

	/// <summary>
	/// Each model's RunFlag is set before its ModelCome call.
	/// </summary>
	public void AllModelCome(){
		aModelObject.GetComponent<ModelManager> ().RunFlag = true;
		aModelObject.GetComponent<ModelManager> ().ModelCome ();
		bModelObject.GetComponent<ModelManager> ().RunFlag = true;
		bModelObject.GetComponent<ModelManager> ().ModelCome ();
		cModelObject.GetComponent<ModelManager> ().RunFlag = true;
		cModelObject.GetComponent<ModelManager> ().ModelCome ();
	}

	public void AllModelGo(){
		aModelObject.GetComponent<ModelManager> ().GoFlag = true;
		aModelObject.GetComponent<ModelManager> ().ModelGo ();
		bModelObject.GetComponent<ModelManager> ().GoFlag = true;
		bModelObject.GetComponent<ModelManager> ().ModelGo ();
		cModelObject.GetComponent<ModelManager> ().GoFlag = true;
		cModelObject.GetComponent<ModelManager> ().ModelGo ();
	}

	/// <summary>
	/// Unlike AllModelGo, a is sent to ModelBlow while b and c leave through ModelGo.
	/// </summary>
	public void ModelGo(){
		aModelObject.GetComponent<ModelManager> ().BlowFlag = true;
		aModelObject.GetComponent<ModelManager> ().ModelBlow ();

		bModelObject.GetComponent<ModelManager> ().GoFlag = true;
		bModelObject.GetComponent<ModelManager> ().ModelGo ();
		cModelObject.GetComponent<ModelManager> ().GoFlag = true;
		cModelObject.GetComponent<ModelManager> ().ModelGo ();
	}

	/// <summary>
	/// Resets the current trio and then the previous one. The pooled instances are reset here, not
	/// destroyed.
	/// </summary>
	public void ModelDestroy(){

		if (aModelObject != null && bModelObject != null && cModelObject != null) {
			aModelObject.GetComponent<ModelManager> ().ModelReset ();
			bModelObject.GetComponent<ModelManager> ().ModelReset ();
			cModelObject.GetComponent<ModelManager> ().ModelReset ();
		}

		if (a_LastModelObject != null && b_LastModelObject != null && c_LastModelObject != null) {
			a_LastModelObject.GetComponent<ModelManager> ().ModelReset ();
			b_LastModelObject.GetComponent<ModelManager> ().ModelReset ();
			c_LastModelObject.GetComponent<ModelManager> ().ModelReset ();
		}else if(b_LastModelObject != null && c_LastModelObject != null) {
			//初回のみフリーズするので暫定処置
			b_LastModelObject.GetComponent<ModelManager> ().ModelReset ();
			c_LastModelObject.GetComponent<ModelManager> ().ModelReset ();
		}
	}

	/// <summary>
	/// Resets only the previous trio and leaves the current one in place.
	/// </summary>
	public void BackModelDestroy(){
		
		if (a_LastModelObject != null && b_LastModelObject != null && c_LastModelObject != null) {
			a_LastModelObject.GetComponent<ModelManager> ().ModelReset ();
			b_LastModelObject.GetComponent<ModelManager> ().ModelReset ();
			c_LastModelObject.GetComponent<ModelManager> ().ModelReset ();
		}else if(b_LastModelObject != null && c_LastModelObject != null) {
			//初回のみフリーズするので暫定処置
			b_LastModelObject.GetComponent<ModelManager> ().ModelReset ();
			c_LastModelObject.GetComponent<ModelManager> ().ModelReset ();
		}
	}

	/// <summary>
	/// Turns off emission on each model's RunEffect child, and only when all three children are
	/// found.
	/// </summary>
	public void RunEffectDestroy(){
		Transform RunEffect_A = aModelObject.transform.FindChild ("RunEffect");
		Transform RunEffect_B = bModelObject.transform.FindChild ("RunEffect");
		Transform RunEffect_C = cModelObject.transform.FindChild ("RunEffect");

			if(RunEffect_A != null && RunEffect_B != null && RunEffect_C != null){
			RunEffect_A.GetComponent<ParticleEmitter>().emit = false;
			RunEffect_B.GetComponent<ParticleEmitter>().emit = false;
			RunEffect_C.GetComponent<ParticleEmitter>().emit = false;
		}
	}

	/// <summary>
	/// Fills the pool: prefab i gets slots i*3 to i*3+2, named, for example, Model2_1 for the
	/// second copy of prefab 2, and each copy is parented under GameController's 3D UI panel.
	/// </summary>
	public void CharacterCreateStart(){
		//モデルの数だけPrefab化
		for (int i = 0; i < ModelList.Length; i++) {
			for (int j = 0; j < 3; j++) {
				m_ModelInstance[i * 3 + j] = Instantiate (ModelList [i]) as GameObject;
				m_ModelInstance [i * 3 + j].transform.name = "Model" + i + "_" + j;

			SetLayer (gameObject, 12);

			//親取得
			m_ModelInstance [i * 3 + j].transform.parent = GameController.sInstance.m_3DUIPanel.transform;
			}
		}
	}

	/// <summary>
	/// Recursively sets the layer on every descendant of parentObj, but not on parentObj itself.
	/// </summary>
	public void SetLayer(GameObject parentObj, int layer){
		foreach (Transform n in parentObj.transform) {
			n.gameObject.layer = layer;
			SetLayer (n.gameObject, layer);
		}
	}
}
