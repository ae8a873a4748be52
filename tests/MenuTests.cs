/*
 * Drives the main menu scene through the Example helper and checks what it shows and does. Each
 * test starts from a menu rebuilt in the constructor. Run feeds text commands such as "click",
 * "key" and "wait" to Example.Command, and "wait" moves the simulated clock forward. C and Active
 * look up scene objects by name to read their state afterwards. Parallel test runs are turned off
 * because Sound, BackgroundMusic, PlayerPrefs and the scene are static and shared by all tests.
 */
using System.Collections.Generic;
using System.Linq;
using UnityEngine;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

/// <summary>
/// The main menu's jobs, each from the start, as `-- menu` runs them
/// </summary>
public class MenuTests
{
	/// <summary>
	/// xUnit builds a new instance for each test, so every test starts with sound and music on, no
	/// levels completed and a fresh menu. The first test calls Example.Menu again after changing
	/// levelsCompleted, so the count must be set before the menu is built.
	/// </summary>
	public MenuTests()
	{
		Sound.Enabled = BackgroundMusic.Enabled = true;
		PlayerPrefs.SetInt("levelsCompleted", 0);
		Example.Menu();
	}

	public static string Run(params string[] commands)
	{
		// string.Concat enumerates the lazy Select, so each command runs in order and its text
		// output is appended. For example, a second Escape yields "time scale 1\n".
		return string.Concat(commands.Select(Example.Command));
	}

	public static T C<T>(string name) where T : Component
	{
		return Example.Find(name).GetComponent<T>();
	}

	public static bool Active(string name)
	{
		return Example.Find(name).active;
	}

	/// <summary>
	/// 1 means the fader fully covers the screen and 0 means it is clear.
	/// </summary>
	private static float FaderAlpha { get { return C<tk2dSprite>("fader").color.a; } }

	[Fact]
	public void MenuOpensFadingInWithMusicSoundOnAndGameCompleteOnlyWhenAllLevelsAreDone()
	{
		Assert.Equal(1f, FaderAlpha);
		Run("wait 0.25");
		// Halfway through the 0.5-second fade-in the alpha is exactly half, so the fade is linear.
		Assert.Equal(0.5f, FaderAlpha);
		Run("wait 0.25");
		Assert.Equal(0f, FaderAlpha);
		Assert.True(C<AudioSource>("music").isPlaying);
		Assert.Equal("soundbutton-on", C<tk2dAnimatedSprite>("soundButton").clip);
		Assert.False(C<Renderer>("gameCompleteButton").enabled || C<tk2dButton>("gameCompleteButton").enabled);

		PlayerPrefs.SetInt("levelsCompleted", LevelLoader.BookCount * LevelLoader.LevelsPerBook);
		Example.Menu();
		Assert.True(C<Renderer>("gameCompleteButton").enabled && C<tk2dButton>("gameCompleteButton").enabled);
	}

	[Fact]
	public void PlayFadesOutThenOpensChapterSelectionFadedBackInButNotWhileFading()
	{
		// This click lands while the fade-in is still running, so it is ignored and the menu
		// stays.
		Run("click playButton", "wait 0.5");
		Assert.True(Active("menu"));
		Assert.False(Active("chapterSelection"));

		Run("click playButton");
		// The second click starts a fade-out. Chapter selection replaces the menu mid-fade and
		// then fades back in.
		Assert.InRange(FaderAlpha, 0.1f, 0.9f);
		Run("wait 0.1");
		Assert.False(Active("menu"));
		Assert.True(Active("chapterSelection"));
		Run("wait 0.1");
		Assert.Equal(0f, FaderAlpha);
	}

	[Fact]
	public void SoundTurnsSoundAndMusicOffAndOnButNotWhileFading()
	{
		Run("click soundButton");
		Assert.True(Sound.Enabled);

		Run("wait 0.5", "click soundButton");
		Assert.False(Sound.Enabled || BackgroundMusic.Enabled || C<AudioSource>("music").isPlaying);
		Assert.Equal("soundbutton-off", C<tk2dAnimatedSprite>("soundButton").clip);
		Run("click soundButton");
		Assert.True(Sound.Enabled && C<AudioSource>("music").isPlaying);
		Assert.Equal("soundbutton-on", C<tk2dAnimatedSprite>("soundButton").clip);
	}

	[Fact]
	public void InfoOpensTheCreditsAtOnce()
	{
		Run("click infoButton");
		Assert.True(Active("credits"));
		Assert.False(Active("menu") || Active("background"));
	}

	[Fact]
	public void GameCompleteStopsTheMusicAndOpensItsScreenFadedOut()
	{
		PlayerPrefs.SetInt("levelsCompleted", LevelLoader.BookCount * LevelLoader.LevelsPerBook);
		Example.Menu();
		Run("wait 0.5", "click gameCompleteButton");
		Assert.False(C<AudioSource>("music").isPlaying);
		Run("wait 0.1");
		Assert.True(Active("gameComplete"));
		Assert.False(Active("menu"));
		Assert.Equal(1f, FaderAlpha);
	}

	[Fact]
	public void QuitOrEscapeShowsTheExitDialogWhoseNoRestoresAndYesQuits()
	{
		string[] buttons = { "playButton", "infoButton", "quitButton", "soundButton", "gameCompleteButton" };
		Run("wait 0.5", "key Escape");
		Assert.True(Active("exitDialog"));
		// With a predicate, DoesNotContain passes only if no button is active while the dialog is
		// open.
		Assert.DoesNotContain(buttons, Active);
		Assert.Equal("time scale 1\n", Run("key Escape"));

		Run("click noButton");
		Assert.False(Active("exitDialog"));
		Assert.All(buttons, b => Assert.True(Active(b)));

		Run("click quitButton", "click yesButton");
		Assert.True(Engine.quit);
	}

	[Fact]
	public void BackgroundsFadeRoundEveryThreeSeconds()
	{
		// Local function that reads the three background alphas in a fixed order.
		float[] Alphas() => new[] { "bg1", "bg2", "bg3" }.Select(b => C<tk2dSprite>(b).color.a).ToArray();
		Run("wait 2.9");
		Assert.Equal(new[] { 1f, 0f, 0f }, Alphas());
		Run("wait 0.1");
		// At 3 seconds bg2 has only just begun to fade in over bg1.
		Assert.InRange(Alphas()[1], 0.01f, 0.5f);
		Run("wait 1");
		Assert.Equal(new[] { 0f, 1f, 0f }, Alphas());
		Run("wait 4");
		Assert.Equal(new[] { 0f, 0f, 1f }, Alphas());
		Run("wait 4");
		Assert.Equal(new[] { 1f, 0f, 0f }, Alphas());
	}

	[Fact]
	public void FlyCrossesRightEverySevenSecondsThenBackLeftFlipped()
	{
		Transform fly = Example.Find("badfly").transform;
		Run("wait 6.9");
		Assert.Equal(-100f, fly.position.x);
		Run("wait 6.9");
		Assert.InRange(fly.position.x, 1000f, 1260f);
		Run("wait 0.1");
		Assert.Equal(1260f, fly.position.x);
		Assert.True(C<tk2dSprite>("badfly").flippedX);
		Run("wait 7.1");
		Assert.InRange(fly.position.x, 1000f, 1259f);
		Run("wait 8");
		Assert.Equal(-100f, fly.position.x);
		Assert.False(C<tk2dSprite>("badfly").flippedX);
		Assert.InRange(fly.position.y, 0f, 340f);
	}

	[Fact]
	public void MouseBlinksEveryTwoToTenSecondsAndPeeksEveryTenFromASideWithItsClip()
	{
		string[] peeks = { "960 0 0 0 MainMenuMouse1", "0 0 0 -180 MainMenuMouse1", "760 740 -180 0 MainMenuMouse2", "0 -100 0 0 MainMenuMouse2" };
		tk2dAnimatedSprite sprite = C<tk2dAnimatedSprite>("mouse");
		Transform mouse = sprite.transform;
		List<float> blinks = new List<float> { Time.time };
		// Steps one frame at a time. A blink is counted only on the frame where the animation
		// starts, and each gap between blinks must fall in 2 to 10 seconds.
		while(Time.time < 40f)
		{
			bool blinking = sprite.isPlaying;
			Engine.Frame();
			if(sprite.isPlaying && !blinking)
			{
				Assert.InRange(Time.time - blinks.Last(), 2f, 10f);
				blinks.Add(Time.time);
			}
			// The peek pose is compared only on frames whose time is an exact multiple of ten.
			if(Time.time % 10f == 0f)
			{
				Assert.Contains(string.Join(" ", mouse.position.x, mouse.position.y, mouse.rotation.eulerAngles.x, mouse.rotation.eulerAngles.y, C<Animation>("mouse").clip), peeks);
			}
		}
		// Over 40 seconds, gaps of 2 to 10 seconds allow this range of recorded blinks, counting
		// the starting entry.
		Assert.InRange(blinks.Count, 5, 21);
	}
}
