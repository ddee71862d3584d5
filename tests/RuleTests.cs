/*
 * Tests that drive the game through the Scene base, which gives each test its own save folder and
 * a fresh launch. Rounds are played by stepping the engine and running send, tap and wait
 * commands, and results are read from scene objects, labels, printed output and saved fields.
 * Relaunching mid-test clears statics, so only saved values survive.
 */
using System.Linq;
using UnityEngine;
using Xunit;

// The rules that the jobs rest on.
public class RuleTests : Scene
{
	[Fact]
	public void SpeedStepsTenInARowAndNewRecord()
	{
		// A high score of 3 means the fourth right tap is the first to beat it, so no record
		// animation shows after three.
		CustomSaveData.save_field.highScore = 3;
		StartRound();
		Assert.Equal(0.7f, Chara.CharacterSpeed);
		TapRight(3);
		Assert.False(Shown("NewRecode"));
		TapRight();
		Assert.Equal("NewRecord", GameObject.Find("NewRecode").animation.playing);
		TapRight();
		Assert.Equal(1f, Chara.CharacterSpeed);
		TapRight(4);
		WaitChoices();
		// The label is read once the choices are ready, so the bonus from the tenth tap is
		// measured from a settled value.
		int before = int.Parse(Text("TimeLabel"));
		// The tenth in a row gives five seconds and the step to 1.25.
		TapRight();
		Run("wait 0.2");
		// The range lets the label drop by up to 5 during the 0.2 second wait after its gain.
		Assert.InRange(int.Parse(Text("TimeLabel")), before + 45, before + 50);
		Assert.Equal("TimePulass", GameObject.Find("TimePluseObj").animation.playing);
		Assert.Equal(1.25f, Chara.CharacterSpeed);
		// SpeedTex appears only from the 1.5 step, after fifteen in a row.
		Assert.False(Shown("SpeedTex"));
		TapRight(5);
		Assert.Equal(1.5f, Chara.CharacterSpeed);
		Assert.True(Shown("SpeedTex"));
	}

	[Fact]
	public void TheTitleGoesUpEveryTwoPoints()
	{
		// Scores 0 to 2 give the first title and 3 gives the second, while 99 and above all give
		// the same top title.
		string[] titles = new[] { 0, 1, 2, 3, 99, 100, 150 }.Select(score => {
			Game.SuccessCount = score;
			return Game.GetTitle();
		}).ToArray();
		Assert.Equal(new[] { "Newcomer", "Newcomer", "Newcomer", "Beginner", "Odd One Out King", "Odd One Out King", "Odd One Out King" }, titles);
		Assert.Equal("Immortal", App.UI.GetGameMessage(Message.Game_msg.TITLE_48));
	}

	[Fact]
	public void TheHighScoreIsKeptOnlyWhenBeaten()
	{
		PlayRound(2);
		Assert.True(Shown("ResultNewRecord"));
		// A retry scoring 1 stays below the stored 2, so no new-record mark shows.
		PlayRound(1, true);
		Assert.Equal("1", Text("ResultScore"));
		Assert.False(Shown("ResultNewRecord"));
		// The relaunch resets statics, so both values must come from the save, and resultCount
		// counts both results.
		Launch();
		Assert.Equal(2, CustomSaveData.save_field.highScore);
		Assert.Equal(2, CustomSaveData.save_field.resultCount);
	}

	[Fact]
	public void TheReviewPageOpensOnceAfterTheThirdResult()
	{
		string review = "OpenURL http://store.example/android/oddoneout";
		// The page opens on the third result only, and the set reviewFlag keeps it closed on the
		// fourth.
		PlayRound(0);
		PlayRound(0, true);
		Assert.DoesNotContain(review, Out.ToString());
		PlayRound(0, true);
		Assert.Contains(review, Out.ToString());
		PlayRound(0, true);
		Assert.DoesNotContain(review, Out.ToString());
		Assert.True(CustomSaveData.save_field.reviewFlag);
	}

	[Fact]
	public void TheSaveRoundTrips()
	{
		// Nothing stored keeps the current values.
		CustomSaveData.save_field.highScore = 5;
		// With nothing stored, Load leaves the 5 in place.
		Assert.Null(SaveData.Load<CustomSaveData.SaveField>());
		CustomSaveData.Load();
		Assert.Equal(5, CustomSaveData.save_field.highScore);
		CustomSaveData.Save();
		// Replacing the field shows that the 5 comes back from the file.
		CustomSaveData.save_field = new CustomSaveData.SaveField();
		CustomSaveData.Load();
		Assert.Equal(5, CustomSaveData.save_field.highScore);
	}

	[Fact]
	public void MessagesAreFoundByPosition()
	{
		Assert.Equal("http://store.example/ios/oddoneout", App.UI.GetGameMessage(Message.Game_msg.APPSTORE_URL));
		Assert.Equal("\n", App.UI.GetCommonMessage(Message.Common_msg.BR));
		Assert.Equal("PRIVACY POLICY", App.UI.GetCommonMessage(Message.Common_msg.PRIVACY_POLICY));
	}

	[Fact]
	public void StopBGMStopsTheChannelOnlyForItsClipOrAnEmptyName()
	{
		App.Sound.PlayBGM("BGM_01", 0f, SoundManager.SOUND_KIND.BGM_00);
		// A different clip name leaves BGM_01 playing, and an empty name stops it.
		App.Sound.StopBGM("BGM_00", 0f, SoundManager.SOUND_KIND.BGM_00);
		Assert.Contains("sound BGM_01", Run("show App"));
		App.Sound.StopBGM("", 0f, SoundManager.SOUND_KIND.BGM_00);
		Assert.DoesNotContain("sound", Run("show App"));
		App.Sound.PlayBGM("BGM_01", 0f, SoundManager.SOUND_KIND.BGM_00);
		// With a one-second fade the clip is still playing at 0.9 seconds and gone by 1.1.
		App.Sound.StopBGM("BGM_01", 1f, SoundManager.SOUND_KIND.BGM_00);
		Assert.Contains("sound BGM_01", Run("wait 0.9", "show App"));
		Assert.DoesNotContain("sound", Run("wait 0.2", "show App"));
	}
}
