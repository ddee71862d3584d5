using System;
using System.IO;
using UnityEngine;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

// Each test starts from an empty scene and its own save folder, built by example/ and played with its commands.
public abstract class Scene : IDisposable
{
	static readonly TextWriter s_Console = Console.Out;
	protected readonly StringWriter Out = new StringWriter();

	protected Scene()
	{
		Application.persistentDataPath = Directory.CreateTempSubdirectory().FullName;
		Console.SetOut(Out);
		Launch();
	}

	public void Dispose()
	{
		Console.SetOut(s_Console);
		Directory.Delete(Application.persistentDataPath, true);
		Assert.Equal(0, Engine.errors);
	}

	// A launch of the program, with the statics that a new process has.
	protected static void Launch()
	{
		Engine.Reset();
		CustomSaveData.save_field = new CustomSaveData.SaveField();
		GameScene.Build();
		Engine.Step();
	}

	protected static GameController Game { get { return GameController.sInstance; } }
	protected static CharacterManager Chara { get { return CharacterManager.sInstance; } }

	// What the commands printed.
	protected string Run(params string[] lines)
	{
		Out.GetStringBuilder().Clear();
		foreach (string line in lines) {
			Host.Run(line);
		}
		return Out.ToString();
	}

	protected static string Text(string name)
	{
		return GameObject.Find(name).GetComponent<exSpriteFont>().text;
	}

	protected static void Near(Vector3 expected, Vector3 actual)
	{
		Assert.True((expected - actual).magnitude < 0.05f, expected + " != " + actual);
	}

	protected static bool Shown(string name)
	{
		return GameObject.Find(name) != null;
	}

	protected void StartRound()
	{
		Run("send GameController Play");
		WaitChoices();
	}

	protected static void WaitChoices()
	{
		for (int i = 0; i < 300 && !Game.ColliderFlag; i++) {
			Engine.Step();
		}
		Assert.True(Game.ColliderFlag);
	}

	protected string TapRight(int times = 1)
	{
		for (int i = 0; i < times; i++) {
			WaitChoices();
			Run("tap Choice" + Chara.JustAnswerNum);
		}
		return Out.ToString();
	}

	protected string TapWrong()
	{
		WaitChoices();
		return Run("tap Choice" + (Chara.JustAnswerNum + 1) % 3);
	}

	// A round of the given score, ended by a wrong tap, up to the result.
	protected void PlayRound(int score, bool retry = false)
	{
		if (retry) {
			Run("send GameController Retry");
		} else {
			Run("send GameController Play");
		}
		TapRight(score);
		TapWrong();
		Run("wait 3");
	}
}
