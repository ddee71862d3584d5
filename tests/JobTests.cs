/*
 * Plays the game end to end through Scene's text commands passed to Run, such as send, wait, tap,
 * key, add and show, and through single Engine steps. It then asserts on label texts, shown
 * objects, sounds, model animations and positions. Models gathers the ModelManager of each current
 * scene object that passes a filter. Slot and Model reduce one model to its column and its name
 * prefix, which CheckPattern compares with what Chara recorded for the round. Some tests rewrite
 * Chara.PatternParamList probabilities to force the next pattern, and some read back data saved in
 * an earlier step by calling Launch again.
 */
using System;
using System.Linq;
using UnityEngine;
using Xunit;

// One test for each job the game offers, through the scene and the commands of example/.
public class JobTests : Scene
{
	/// <summary>
	/// The query runs at call time, so the result is a snapshot: models that start running later,
	/// such as the next three, need a fresh call.
	/// </summary>
	static ModelManager[] Models(Func<ModelManager, bool> which)
	{
		return Engine.Objects.Select(o => o.GetComponent<ModelManager>()).Where(m => m != null && which(m)).ToArray();
	}

	static int Slot(ModelManager m)
	{
		// The float sum is truncated before the integer division, so an x of -120, 0 and 120 gives
		// slots 0, 1 and 2.
		return (int)(m.transform.localPosition.x + 120) / 120;
	}

	static string Model(ModelManager m)
	{
		// The name up to its first underscore, so instances of one model with different suffixes
		// compare equal; a name without '_' comes back whole.
		return m.name.Split('_')[0];
	}

	[Fact]
	public void LaunchShowsTheTitleAndLoadsTheHighScore()
	{
		// The high score is saved before Launch, so the assertion after it checks that launching
		// reads the stored value back.
		CustomSaveData.save_field.highScore = 7;
		CustomSaveData.Save();
		Launch();
		Assert.Equal(7, CustomSaveData.save_field.highScore);
		// Only the title, at the origin with its text, may be listed as shown.
		Assert.Equal("App/Title (0.0, 0.0, 0.0) text \"Odd One Out\"\n", Run("show"));
	}

	[Fact]
	public void StartResetsTheLabelsThenCountsDown()
	{
		Run("send GameController Play", "wait 0.6");
		Assert.False(Shown("Title"));
		Assert.Equal(new[] { "TIME", "HIGH SCORE", "Tap the one that is different!", "300", "0" },
			new[] { Game.TimeTextLabel, Game.HighScoreTextLabel, Game.GuideTextLabel, Game.TimeLabel, Game.CountLabel }.Select(l => l.text));
		Assert.False(Shown("HighScoreObj"));
		Assert.Equal(30, Models(m => true).Length);
		// Each 0.9 s step must leave exactly one of the three count objects shown, in the order 3,
		// 2, 1.
		foreach (string count in new[] { "Count3", "Count2", "Count1" }) {
			Run("wait 0.9");
			Assert.Equal(new[] { count }, new[] { "Count3", "Count2", "Count1" }.Where(Shown));
		}
		Assert.Contains("2DUIPanel/StartCount/Go (0.0, 450.0, 0.0) anim GoAnim", Run("wait 0.9", "show"));
		Assert.Contains("sound START", Run("show App"));
		Run("wait 1.1");
		// Once Go has played, the clock has started falling from 300.
		Assert.True(int.Parse(Text("TimeLabel")) < 300);
		Assert.All(Models(m => m.RunFlag), m => Assert.Equal("run", m.m_LegacyAnimation.playing));
	}

	[Fact]
	public void TheThreeArriveAndTakeTheirPosesByPattern()
	{
		Run("send GameController Play", "wait 4.6");
		ModelManager[] trio = Models(m => m.RunFlag);
		Assert.Equal(3, trio.Length);
		Assert.All(trio, m => Assert.True(m.transform.localPosition.z > 4000));
		int frames = 0;
		// Steps one frame at a time until ColliderFlag reports the arrival; the travel must take
		// 41 to 44 frames.
		for (; !Game.ColliderFlag; frames++) {
			Engine.Step();
		}
		Assert.InRange(frames, 41, 44);
		Assert.Equal(new[] { 0, 1, 2 }, trio.Select(Slot).OrderBy(s => s));
		// Each model stops at y 300, z 550 in its own column.
		Assert.All(trio, m => Near(new Vector3(m.transform.localPosition.x, 300, 550), m.transform.localPosition));
		// Row 0 of the table draws only pattern A: another model, the same pose.
		CheckPattern(trio, CreatePattern.PATTERN_A, 2, 1);
		// With A at zero in row 1 and A and B at zero in row 2, only B and then only C can be
		// drawn, which the next two checks expect in turn.
		Chara.PatternParamList.Param[1].Pattern_A_Probability = 0;
		Chara.PatternParamList.Param[1].Pattern_B_Probability = 1;
		Chara.PatternParamList.Param[2].Pattern_A_Probability = 0;
		Chara.PatternParamList.Param[2].Pattern_B_Probability = 0;
		Chara.PatternParamList.Param[2].Pattern_C_Probability = 1;
		TapRight();
		// Read before WaitChoices, while the three just sent still have RunFlag set.
		trio = Models(m => m.RunFlag);
		WaitChoices();
		CheckPattern(trio, CreatePattern.PATTERN_B, 1, 2);
		TapRight();
		trio = Models(m => m.RunFlag);
		WaitChoices();
		CheckPattern(trio, CreatePattern.PATTERN_C, 3, 2);
	}

	/// <summary>
	/// models and poses are the expected counts of distinct name prefixes and distinct playing
	/// animations among the three. The answer is the model whose slot equals Chara.JustAnswerNum;
	/// under pattern A it must differ from the others in model, otherwise in pose, and the other
	/// two must share a pose. For pattern C with 3 and 2: three different models, the answer posed
	/// apart and the two others posed alike.
	/// </summary>
	static void CheckPattern(ModelManager[] trio, CreatePattern pattern, int models, int poses)
	{
		Assert.Equal(pattern, Chara.JustPattern);
		Assert.Equal(models, trio.Select(Model).Distinct().Count());
		Assert.Equal(poses, trio.Select(m => m.m_LegacyAnimation.playing).Distinct().Count());
		Assert.All(trio, m => Assert.StartsWith("pose", m.m_LegacyAnimation.playing));
		ModelManager answer = trio.Single(m => Slot(m) == Chara.JustAnswerNum);
		ModelManager[] others = trio.Where(m => m != answer).ToArray();
		Assert.True(pattern == CreatePattern.PATTERN_A ? Model(answer) != Model(others[0]) : answer.m_LegacyAnimation.playing != others[0].m_LegacyAnimation.playing);
		Assert.Equal(others[0].m_LegacyAnimation.playing, others[1].m_LegacyAnimation.playing);
	}

	[Fact]
	public void ARightTapScoresAndSendsTheNextThree()
	{
		StartRound();
		ModelManager[] first = Models(m => m.m_LegacyAnimation != null && m.m_LegacyAnimation.isPlaying);
		ModelManager answer = first.Single(m => Slot(m) == Chara.JustAnswerNum);
		TapRight();
		Run("wait 0.1");
		Assert.Equal("1", Text("CountLabel"));
		Assert.Contains("2DUIPanel/EffectSpark06(Clone)", Run("show"));
		Assert.Contains("sound SHIDOU", Run("show App"));
		// Only the answer stops being kinematic; the other two get GoFlag instead.
		Assert.False(answer.rigidbody.isKinematic);
		Assert.All(first.Where(m => m != answer), m => Assert.True(m.GoFlag));
		Assert.Empty(Models(m => m.RunFlag).Intersect(first));
		Assert.Equal(3, Models(m => m.RunFlag).Length);

		// Whatever pattern follows which, none of the three coming is one of the three leaving.
		foreach (PatternParamList.InnerClass row in Chara.PatternParamList.Param) {
			// Every weight is nonzero in every row, so no pattern is excluded and the 30 taps go
			// through many orders of patterns.
			row.Pattern_A_Probability = row.Pattern_B_Probability = 1;
			row.Pattern_C_Probability = 2;
		}
		ModelManager[] leaving = Models(m => m.RunFlag);
		for (int i = 0; i < 30; i++) {
			TapRight();
			ModelManager[] coming = Models(m => m.RunFlag);
			Assert.Empty(coming.Intersect(leaving));
			leaving = coming;
		}
	}

	[Fact]
	public void AWrongTapEndsTheRoundWithALaugh()
	{
		// Taps on the choices during the arrival and on TimeLabel afterwards must neither score
		// nor end the round, as the three assertions below check.
		Run("send GameController Play", "wait 4.8", "tap Choice0", "tap Choice1", "tap Choice2");
		WaitChoices();
		Run("tap TimeLabel");
		Assert.Equal(0, Game.SuccessCount);
		Assert.False(Game.FinishFlag);
		Assert.DoesNotContain("Effect01", Run("show"));
		ModelManager[] trio = Models(m => m.m_LegacyAnimation != null && m.m_LegacyAnimation.isPlaying);
		TapWrong();
		Assert.Contains("Effect01(Clone)", Run("show"));
		// The round ends within 0.15 s of the wrong tap, with the clock label set to 00.
		Run("wait 0.15");
		Assert.True(Game.FinishFlag);
		Assert.Equal("00", Text("TimeLabel"));
		Run("wait 0.5");
		Assert.All(trio, m => Assert.Equal("laugh", m.m_LegacyAnimation.playing));
		Assert.Contains("sound GRIN", Run("show App"));
		// On this path FinishTex stays hidden, and Result appears within 2 s more.
		Assert.False(Shown("FinishTex"));
		Run("wait 2");
		Assert.True(Shown("Result"));
	}

	[Fact]
	public void TheClockCountsDownAndFinishesAtZero()
	{
		StartRound();
		string before = Text("TimeLabel");
		Run("wait 1");
		// One second takes 10 off the label, so the starting 300 lasts 30 s.
		Assert.Equal(int.Parse(before) - 10, int.Parse(Text("TimeLabel")));
		Run("wait 20");
		// After 21 s more the label reads 90 or less, written with two digits.
		Assert.Equal(2, Text("TimeLabel").Length);
		while (!Game.FinishFlag) {
			Engine.Step();
		}
		Assert.Equal("00", Text("TimeLabel"));
		Assert.Equal("FinishAnimation", GameObject.Find("FinishTex").animation.playing);
		Assert.Contains("sound FINISH", Run("show App"));
		Assert.All(Models(m => m.m_LegacyAnimation != null && m.m_LegacyAnimation.isPlaying), m => Assert.Equal("finish", m.m_LegacyAnimation.playing));
		// Result must appear between 2.2 and 2.4 s after the finish.
		Run("wait 2.2");
		Assert.False(Shown("Result"));
		Run("wait 0.2");
		Assert.True(Shown("Result"));
		Assert.False(Shown("FinishTex"));
	}

	[Fact]
	public void TheResultShowsScoreTitleAndRecordAndIsSaved()
	{
		PlayRound(3);
		Assert.Equal("3", Text("ResultScore"));
		Assert.Equal("Beginner", Text("ResultTitle"));
		Assert.True(Shown("ResultNewRecord"));
		Assert.Contains("sound BGM_00", Run("show App"));
		// Launching again shows that both the high score and the result count were written to the
		// save data.
		Launch();
		Assert.Equal(3, CustomSaveData.save_field.highScore);
		Assert.Equal(1, CustomSaveData.save_field.resultCount);
	}

	[Fact]
	public void PauseFreezesTheClockAndTheCharacters()
	{
		Run("send GameController Play", "wait 5", "key Escape");
		ModelManager mover = Models(m => m.RunFlag)[0];
		Vector3 at = mover.transform.localPosition;
		string time = Text("TimeLabel");
		Run("wait 2");
		Assert.True(Shown("PauseMenu"));
		Assert.Equal(time, Text("TimeLabel"));
		// While paused, neither the clock label nor the moving model changes.
		Assert.Equal(at, mover.transform.localPosition);
		Run("send GameController Resume", "wait 0.5");
		Assert.False(Shown("PauseMenu"));
		Assert.NotEqual(time, Text("TimeLabel"));
		Assert.NotEqual(at, mover.transform.localPosition);
		Run("tap PoseButton");
		Assert.True(Shown("PauseMenu"));
		// PoseButton opens the same pause menu and leaves the time scale at 0.
		Assert.Equal(0f, Time.timeScale);
	}

	[Fact]
	public void RetryStartsANewRoundFromTheResultAndThePause()
	{
		PlayRound(1);
		Run("send GameController Retry", "wait 1.1");
		Assert.False(Shown("Result"));
		Assert.True(Shown("Count3"));
		Assert.Equal("0", Text("CountLabel"));
		WaitChoices();
		// The second retry starts from the pause menu instead of the result screen; the clock must
		// be back at 300 and the count at 0 before the tap.
		Run("key Escape", "send GameController Retry", "wait 1.1");
		Assert.False(Shown("PauseMenu"));
		Assert.True(Shown("Count3"));
		Assert.Equal("300", Text("TimeLabel"));
		TapRight();
		Assert.Equal("1", Text("CountLabel"));
	}

	[Fact]
	public void BackToTheTitleFromTheResultAndThePause()
	{
		// The standby position the three models must be back at after the round ends and the title
		// returns.
		Vector3 waiting = new Vector3(0, 1100, 4500);
		Run("send GameController Play");
		WaitChoices();
		ModelManager[] trio = Models(m => m.m_LegacyAnimation != null && m.m_LegacyAnimation.isPlaying);
		TapWrong();
		Run("wait 3", "send GameController ToTitle", "wait 1");
		Assert.True(Shown("Title"));
		Assert.False(Shown("Result"));
		Assert.Contains("sound BGM_00", Run("show App"));
		Assert.All(trio, m => Assert.Equal(waiting, m.transform.localPosition));
		Run("send GameController Play");
		WaitChoices();
		Run("key Escape", "send GameController ToTitle", "wait 1");
		Assert.True(Shown("Title"));
		Assert.False(Shown("PauseMenu"));
		// After leaving from the pause menu no model under 3DUIPanel is listed as shown.
		Assert.DoesNotContain("3DUIPanel/Model", Run("show"));
	}

	[Fact]
	public void ShareOpensTheServicesWithTheMessage()
	{
		string[] share = { "send GameController Share Twitter", "send GameController Share LINE", "send GameController Share GooglePlus", "send GameController Share Facebook" };
		// The escaped URL starts with an escaped space; the last service's link drops it by
		// skipping the three characters of %20.
		string url = Uri.EscapeDataString(" http://store.example/android/oddoneout");
		string title = Uri.EscapeDataString("Can you spot the odd one out?");
		// Each command prints one line, so splitting on newlines leaves an empty last element.
		Assert.Equal(new[] {
			"OpenURL https://twitter.com/intent/tweet?text=" + title + url + "%0A%23OddOneOut",
			"OpenURL http://line.me/R/msg/text/?" + title + url,
			"OpenURL https://plus.google.com/share?text=" + title + url,
			"OpenURL https://www.facebook.com/dialog/feed?name=Odd%20One%20Out&description=" + title + "&link=" + url.Substring(3),
			"" }, Run(share).Split('\n'));
		PlayRound(2);
		// After a round of 2 every message carries the score and the title earned, Newcomer.
		string[] result = Run(share).Trim().Split('\n');
		Assert.Equal(4, result.Length);
		Assert.All(result, line => Assert.Contains(Uri.EscapeDataString("I spotted 2 odd ones out and earned the title Newcomer!"), line));
	}

	[Fact]
	public void RankingSendsTheHighScoreAndShowsTheRows()
	{
		CustomSaveData.save_field.highScore = 12;
		// Each send records a name with the high score held at that moment; the rows come back
		// ordered by score, higher first.
		Run("send GameController Ranking ranked_low");
		CustomSaveData.save_field.highScore = 30;
		Run("send GameController Ranking ranked_high");
		Assert.Equal("BEST SCORE 30", Text("Ranking"));
		Assert.Equal("1 ranked_high 30", Text("Rank1"));
		Assert.Equal("2 ranked_low 12", Text("Rank2"));
	}

	[Fact]
	public void TheHighScoreShowsAtTheNextLaunch()
	{
		PlayRound(1);
		Launch();
		Run("send GameController Play", "wait 1");
		// The high-score box is hidden on a first play (as the start test checks) but shown once a
		// score has been saved.
		Assert.True(Shown("HighScoreObj"));
		Assert.Equal("1", Text("HighScoreText"));
	}

	[Fact]
	public void AnimationEventsReachTheirScripts()
	{
		// Animation events are sent as messages; Ready's AnimFinish hides Ready and starts ReadyGo
		// on Start.
		Run("send GameController Play", "wait 1", "send Ready AnimFinish");
		Assert.False(Shown("Ready"));
		Assert.Equal("ReadyGo", GameObject.Find("Start").animation.playing);
		Run("send Start AnimFinish", "wait 0.3");
		Assert.False(Shown("Start"));
		Assert.Equal("298", Text("TimeLabel"));
		Assert.Equal(3, Models(m => m.RunFlag).Length);

		// The rest from a round started by the count-down alone.
		Launch();
		StartRound();
		TapRight(5);
		Run("send CharaTex CharaMessage");
		Assert.True(Shown("SpeedUpMessage") && !Shown("GuideMessage"));
		Assert.Equal("MessageBgAnim", GameObject.Find("MessageBg").animation.playing);
		Run("send CharaTex CharaMessage");
		Assert.True(!Shown("SpeedUpMessage") && Shown("GuideMessage"));
		Run("send MessageBg AnimFinish");
		Assert.False(Shown("MessageBg") || Shown("CharaTex") || Shown("GuideMessage"));

		// TimePlus(0) adds no time; it is called so that TimePluseObj can then be hidden by
		// ObjOff.
		Game.TimePlus(0);
		Run("send TimePluseObj ObjOff");
		Assert.False(Shown("TimePluseObj"));

		Run("send GameController CameraMove");
		// CameraMove drops the 3D panel by 300 to 400 at once, and within 0.1 s it returns to
		// zero.
		Assert.InRange(Game.m_3DUIPanel.transform.localPosition.y, -400, -300);
		Run("wait 0.1");
		Assert.Equal(Vector3.zero, Game.m_3DUIPanel.transform.localPosition);

		ModelManager model = Models(m => m.RunFlag)[0];
		WaitChoices();
		// After MotionFinish the model still stands at its place for 0.9 s, then within 0.2 s more
		// is back at the standby position.
		Run("send " + model.name + " MotionFinish", "wait 0.9");
		Near(new Vector3(model.transform.localPosition.x, 300, 550), model.transform.localPosition);
		Run("wait 0.2");
		Assert.Equal(new Vector3(0, 1100, 4500), model.transform.localPosition);
	}

	class SpeedProbe : NcEffectBehaviour
	{
		/// <summary>
		/// Holds the last rate passed to it, to show which speed reaches a linked object.
		/// </summary>
		public float rate;

		public override void OnUpdateEffectSpeed(float fSpeedRate, bool bRuntime)
		{
			rate = fSpeedRate;
		}
	}

	[Fact]
	public void PlacedComponentsDoTheirWork()
	{
		Run("send GameController Play", "wait 1", "add Glider ObjMove", "wait 0.1");
		GameObject glider = GameObject.Find("Glider");
		// The glider starts far back in z and has not set ColliderFlag; 1.5 s in, it stands at (0,
		// 300, 550) with the flag set.
		Assert.True(glider.transform.localPosition.z > 4000 && !Game.ColliderFlag);
		Run("wait 1.4");
		Near(new Vector3(0, 300, 550), glider.transform.localPosition);
		Assert.True(Game.ColliderFlag);

		Run("add Path MyBezier", "wait 0.02");
		MyBezier path = GameObject.Find("Path").GetComponent<MyBezier>();
		Assert.Equal(new Vector3(-1, 1, -1), path.transform.position);
		Host.Frames(500 / Engine.FrameRate);
		// After the first stretch the object sits at the curve's point for t = 0.5, and after the
		// second it is back at its start.
		Near(path.myBezier.GetPointAtTime(0.5f), path.transform.position);
		Host.Frames(501 / Engine.FrameRate);
		Near(new Vector3(-1, 1, -1), path.transform.position);

		Run("add Quad MeshFilter");
		// A mesh imported without vertex colours.
		GameObject.Find("Quad").GetComponent<MeshFilter>().mesh.colors = new Color[0];
		// With an empty colour array, VertecColorController still leaves the mesh all white.
		Assert.Contains("colour RGBA(1.000, 1.000, 1.000, 1.000)", Run("add Quad VertecColorController", "wait 0.1", "show Quad"));
		Assert.All(GameObject.Find("Quad").GetComponent<MeshFilter>().mesh.colors, c => Assert.Equal(Color.white, c));

		Run("add Gone NcDontActive");
		// NcDontActive takes its object out of the scene at once.
		Assert.DoesNotContain(Engine.Objects, o => o.name == "Gone");

		GameObject effect = new GameObject("Effect");
		SpeedProbe probe = new GameObject("Linked").AddComponent<SpeedProbe>();
		NcDetachObject.Create(effect, probe.gameObject);
		NcEffectBehaviour.AdjustSpeedRuntime(effect, 2f);
		effect.GetComponent<NcDetachObject>().OnUpdateEffectSpeed(3f, false);
		// The probe keeps 2 from AdjustSpeedRuntime; the later call with 3 and bRuntime false does
		// not reach it.
		Assert.Equal(2f, probe.rate);

		Assert.Contains("gui [http://itween.pixelplacement.com]", Run("add Info SampleInfo", "wait 0.1", "show Info"));
		// SampleInfo draws its link as a button, and tapping that text opens it.
		Assert.Equal("OpenURL http://itween.pixelplacement.com\n", Run("tap http://itween.pixelplacement.com", "wait 0.1"));
	}

	[Fact]
	public void ReleaseSettingsAreInForce()
	{
		Assert.Equal("9999_", Property.SaveVersion());
		Assert.Equal("https://api.example/", Property.ApiUrl);
		CustomSaveData.Save();
		// The save key is the version prefix followed by SaveField.
		Assert.True(PlayerPrefs.HasKey("9999_SaveField"));
	}
}
