using System;
using System.Collections.Generic;
using System.Reflection;
using UnityEngine;

// The game's scene, built in code as the engine would load it: every field that the game reads is set,
// and the art is blank placeholders (a sprite is a blank quad, a clip has no frames, a sound is silent).
public static class GameScene
{
	/// <summary>
	/// These are the clip names SoundManager looks up by name. A name missing here leaves the clip
	/// null when it is played.
	/// </summary>
	static readonly string[] Sounds = { "BGM_00", "BGM_01", "START", "FINISH", "GAME_06", "SHIDOU", "SE_06", "GRIN", "RUN" };

	public static void Build()
	{
		GameObject app = Obj("App", null, 0, 0);
		app.AddComponent<SoundManager>().Clips = Array.ConvertAll(Sounds, n => new AudioClip { name = n });
		app.AddComponent<UIManager>();

		Camera camera2D = Obj("2DCamera", null, 0, 0, -100).AddComponent<Camera>();
		Camera camera3D = Obj("3DCamera", null, 0, 0, -100).AddComponent<Camera>();
		// Layer 12 is where the characters wait out of sight.
		camera2D.cullingMask = camera3D.cullingMask = ~(1 << 12);
		Transform panel2D = Obj("2DUIPanel", null, 0, 0).transform;
		Transform panel3D = Obj("3DUIPanel", null, 0, 0).transform;

		// Characters: nine patterns (A, B, C with answers 0, 1, 2), ten models.
		CharacterManager chara = Obj("CharacterManager", null, 0, 0).AddComponent<CharacterManager>();
		chara.aPanel = panel3D;
		chara.Pattern = new PatternList[9];
		for (int i = 0; i < 9; i++) {
			// The index is pattern * 3 + answer. For example, 5 gives (CreatePattern)1 with answer
			// 2.
			chara.Pattern[i] = new PatternList { CreatePattern = (CreatePattern)(i / 3), AnswerNum = i % 3 };
		}
		chara.PatternParamList = LoadPatternParam();
		List<string> clips = new List<string> { "run", "laugh", "finish" };
		// D2 pads to two digits, so the names run pose00 to pose11, after run, laugh and finish.
		for (int i = 0; i < 12; i++) {
			clips.Add(string.Format("pose{0:D2}", i));
		}
		chara.m_HostLegacyAnimation = Anim(Prefab("HostAnimation"), clips.ToArray()).animation;
		GameObject runEffect = Prefab("RunEffect");
		runEffect.AddComponent<ParticleEmitter>();
		chara.ModelList = new GameObject[10];
		for (int i = 0; i < 10; i++) {
			GameObject model = Prefab("Model" + i);
			ModelManager manager = model.AddComponent<ModelManager>();
			manager.m_RenderModelPrefab = Anim(Prefab("Chara" + i));
			// Every model shares this one RunEffect object.
			manager.RunEffect = runEffect;
			model.AddComponent<Rigidbody>();
			model.AddComponent<BoxCollider>().size = new Vector3(100, 100, 100);
			chara.ModelList[i] = model;
		}

		GameController game = Obj("GameController", null, 0, 0).AddComponent<GameController>();
		game.m_2DCamera = camera2D;
		game.m_3DCamera = camera3D;
		game.m_2DUIPanel = panel2D.gameObject;
		game.m_3DUIPanel = panel3D.gameObject;
		game.TimeTextLabel = Label("TimeTextLabel", panel2D, -150, 760);
		game.TimeLabel = Label("TimeLabel", panel2D, -150, 730);
		game.GuideNumTextLabel = Label("GuideNumTextLabel", panel2D, 150, 760);
		game.CountLabel = Label("CountLabel", panel2D, 150, 730);
		game.GuideTextLabel = Label("GuideTextLabel", panel2D, 0, 100);
		game.m_HighScoreObj = Obj("HighScoreObj", panel2D, 0, 680);
		game.HighScoreTextLabel = Label("HighScoreTextLabel", game.m_HighScoreObj.transform, -60, 0);
		game.HighScoreText = Label("HighScoreText", game.m_HighScoreObj.transform, 60, 0);
		game.ChoiceColliderList = new GameObject[3];
		for (int i = 0; i < 3; i++) {
			// The choices sit at x -120, 0 and 120. Each box is 100 wide, leaving gaps of 20, and
			// reaches from y 150 to 450.
			GameObject choice = Obj("Choice" + i, panel2D, -120 + 120 * i, 300);
			choice.AddComponent<BoxCollider>().size = new Vector3(100, 300, 10);
			choice.AddComponent<ChoiceColliderNum>().ChoiceNum = i;
			game.ChoiceColliderList[i] = choice;
		}
		// Only a collider is added, so a tap at (200, 760) lands on this box.
		Sprite("PoseButton", panel2D, 200, 760).AddComponent<BoxCollider>().size = new Vector3(60, 60, 10);

		// z 5000 keeps the backgrounds far behind the 2D items at z 0.
		game.m_Bga = Anim(Obj("Bga", panel3D, 0, 0, 5000), "BackgroundColorChange");
		game.m_Bgb = Anim(Obj("Bgb", panel3D, 0, 0, 5000), "BackgroundColorChange");
		game.m_SunObj = Anim(Obj("SunObj", panel3D, 150, 1500, 5000), "SunAnim");
		game.m_CloudObj = Anim(Obj("CloudObj", panel3D, -150, 1400, 5000), "CloudAnim");
		game.m_SchoolObj = Anim(Obj("SchoolObj", panel3D, 0, 1000, 5000), "SchoolAnim");
		game.m_Effect01 = Sprite("Effect01", null, 0, 0);
		game.m_EffectSpark06 = Sprite("EffectSpark06", null, 0, 0);
		// The two effects are built with Sprite() for their mesh, then marked as prefabs the same
		// way Prefab() marks its objects.
		Engine.Prefab(game.m_Effect01);
		Engine.Prefab(game.m_EffectSpark06);

		// The speed-up banner and the character's message.
		game.SpeedUpObj = Obj("SpeedUpObj", panel2D, 0, 500);
		Transform banner = game.SpeedUpObj.transform;
		game.SpeedTex = Sprite("SpeedTex", banner, 0, 0);
		game.ShidouTex = Sprite("ShidouTex", banner, 0, 0);
		game.SpeedUpBg = Sprite("SpeedUpBg", banner, 0, 0);
		game.CharaTex = Anim(Sprite("CharaTex", banner, 165, 0), "CharaIn");
		GameObject messageBg = Anim(Sprite("MessageBg", banner, 0, -60), "MessageBgAnim");
		CharaAnim charaAnim = game.CharaTex.AddComponent<CharaAnim>();
		CharaMessage message = messageBg.AddComponent<CharaMessage>();
		// Both components hold the same message objects, so either one can switch what the other
		// shows.
		message.MessageBg = charaAnim.MessageBg = messageBg;
		message.Chara = game.CharaTex;
		message.SpeedUpMessage = charaAnim.SpeedUpMessage = Sprite("SpeedUpMessage", messageBg.transform, 0, 0);
		message.GuideMessage = charaAnim.GuideMessage = Sprite("GuideMessage", messageBg.transform, 0, 0);
		// The children are hidden too, so that turning SpeedUpObj on later shows none of them
		// until each is switched on.
		foreach (Transform t in banner) {
			t.gameObject.SetActive(false);
		}
		game.SpeedUpObj.SetActive(false);

		game.m_NewRecode = Anim(Sprite("NewRecode", panel2D, 0, 620), "NewRecord");
		game.m_TimePluseObj = Anim(Sprite("TimePluseObj", panel2D, -150, 690), "TimePulass");
		game.m_NewRecode.AddComponent<AnimActiveOff>();
		game.m_TimePluseObj.AddComponent<AnimActiveOff>();
		game.m_FinishTex = Anim(Sprite("FinishTex", panel2D, 0, 450), "FinishAnimation");

		// The count-down, and the Ready / Start animation pair.
		StartCount count = Obj("StartCount", panel2D, 0, 450).AddComponent<StartCount>();
		// Index 0 is the 3, so the array runs in count-down order.
		count.Count_Obj = new[] { Sprite("Count3", count.transform, 0, 0), Sprite("Count2", count.transform, 0, 0), Sprite("Count1", count.transform, 0, 0) };
		count.Go_Obj = Anim(Sprite("Go", count.transform, 0, 0), "GoAnim");
		// At z 10 the background sits behind the numbers at z 0.
		count.CountBg = Sprite("CountBg", count.transform, 0, 0, 10);
		GameObject start = Anim(Sprite("Start", panel2D, 0, 450), "ReadyGo");
		start.AddComponent<StartAnim>();
		// Start stays hidden until ReadyAnim, which holds it as Start_obj, switches it on.
		start.SetActive(false);
		Sprite("Ready", panel2D, 0, 450).AddComponent<ReadyAnim>().Start_obj = start;
	}

	// The pattern table from its data file: one row for each success count, with the weights of A, B and C.
	static PatternParamList LoadPatternParam()
	{
		List<PatternParamList.InnerClass> rows = new List<PatternParamList.InnerClass>();
		// Trim drops the final newline, so no empty row is read. Row 0 is the header and is
		// skipped.
		string[] lines = Resources.Load<TextAsset>("PatternParam").text.Trim().Split('\n');
		for (int i = 1; i < lines.Length; i++) {
			// Columns are success count, A, B, C. int.Parse accepts the trailing \r of CRLF lines.
			// A short row throws IndexOutOfRangeException, and a non-number throws
			// FormatException.
			int[] v = Array.ConvertAll(lines[i].Split(','), int.Parse);
			rows.Add(new PatternParamList.InnerClass { Success_Count = v[0], Pattern_A_Probability = v[1], Pattern_B_Probability = v[2], Pattern_C_Probability = v[3] });
		}
		PatternParamList list = new PatternParamList();
		// As the engine's deserializer does, the private serialized field is set.
		typeof(PatternParamList).GetField("m_Param", BindingFlags.Instance | BindingFlags.NonPublic).SetValue(list, rows.ToArray());
		return list;
	}

	static GameObject Obj(string name, Transform parent, float x, float y, float z = 0)
	{
		GameObject go = new GameObject(name);
		go.transform.parent = parent;
		go.transform.localPosition = new Vector3(x, y, z);
		return go;
	}

	static GameObject Prefab(string name)
	{
		GameObject go = new GameObject(name);
		Engine.Prefab(go);
		return go;
	}

	// A blank sprite.
	static GameObject Sprite(string name, Transform parent, float x, float y, float z = 0)
	{
		GameObject go = Obj(name, parent, x, y, z);
		// Show reads a sprite's colour from this MeshFilter.
		go.AddComponent<MeshFilter>();
		return go;
	}

	static exSpriteFont Label(string name, Transform parent, float x, float y)
	{
		return Obj(name, parent, x, y).AddComponent<exSpriteFont>();
	}

	/// <summary>
	/// With no clip names, the Animation is still added but holds no clips.
	/// </summary>
	static GameObject Anim(GameObject go, params string[] clips)
	{
		Animation animation = go.AddComponent<Animation>();
		foreach (string clip in clips) {
			animation.AddClip(new AnimationClip { name = clip }, clip);
		}
		return go;
	}
}
