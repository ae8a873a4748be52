/*
 * Drives the gameplay screen through the same text commands that the example program reads, then
 * checks HUD sprites, text, ammo icons and dialog state. xUnit builds a new instance for each
 * test, and the constructor opens book 0, level 0 in a fresh scene. Tests that need another level
 * rebuild the scene with Example.Game. Helpers come from MenuTests through the static import.
 */
using System.Linq;
using UnityEngine;
using Xunit;
using static MenuTests;

/// <summary>
/// The gameplay screen's jobs, each from the start, as `-- game BOOK LEVEL` runs them
/// </summary>
public class GameTests
{
	private static string[] dialogButtons = { "resumeButton", "retryButton", "nextLevelButton", "levelSelectionButton" };

	public GameTests()
	{
		Example.Game(0, 0);
	}

	/// <summary>
	/// Counts the enabled renderers among the five ammo icons. A full load shows 3, matching
	/// Shooter.totalAmmo.
	/// </summary>
	private static int AmmoShown { get { return Enumerable.Range(1, 5).Count(i => C<Renderer>("ammo" + i).enabled); } }
	private static string BounceText { get { return C<tk2dTextMesh>("bounceText").shownText; } }

	/// <summary>
	/// Mouse down aims and mouse up shoots with 6 bounces. Six collisions bring remainingBounces to
	/// 0, and the cheese switches off.
	/// </summary>
	private static void ShootAndBounceOut()
	{
		Run("mouse down", "mouse up");
		Run(Enumerable.Repeat("send cheese OnCollisionEnter", 6).ToArray());
	}

	[Fact]
	public void LevelStartsWithNoCoinLitFullAmmoAndAnEmptyCounter()
	{
		// A HUD coin counts as lit if it is playing or has moved past frame 0.
		Assert.All(new[] { "hudCoin1", "hudCoin2", "hudCoin3" }, c => Assert.False(C<tk2dAnimatedSprite>(c).isPlaying || C<tk2dAnimatedSprite>(c).frame > 0));
		Assert.Equal(3, AmmoShown);
		Assert.Equal("", BounceText);
	}

	[Fact]
	public void AimPlaysTheCounterAndShowsTheTotalBounces()
	{
		Run("mouse down");
		Assert.Equal("bouncecounter-reverse", C<tk2dAnimatedSprite>("bounceCounter").clip);
		Assert.True(C<tk2dAnimatedSprite>("bounceCounter").isPlaying);
		Assert.Equal("06", BounceText);
		Assert.False(Active("cheese"));
	}

	[Fact]
	public void EachShotTakesAnAmmoIconAndNoneIsShotWithoutAmmo()
	{
		Run("mouse down", "mouse up");
		Assert.True(Active("cheese"));
		Assert.Equal(2, AmmoShown);
		// The first shot is bounced out here. The two full shots after it use up the other two of
		// the three rounds.
		Run(Enumerable.Repeat("send cheese OnCollisionEnter", 6).ToArray());
		ShootAndBounceOut();
		ShootAndBounceOut();
		Assert.Equal(0, AmmoShown);
		// With no ammo, mouse down does not aim, so mouse up finds aiming false and shoots
		// nothing.
		Run("mouse down", "mouse up");
		Assert.False(Active("cheese"));
		Assert.Equal("", BounceText);
	}

	[Fact]
	public void EachBounceMovesTheCounterUntilTheCheeseIsGone()
	{
		tk2dAnimatedSprite counter = C<tk2dAnimatedSprite>("bounceCounter");
		Run("mouse down", "mouse up");
		int[] frames = { 7, 7, 14, 21, 42 };
		// left is the number of bounces still remaining after each collision, from 5 down to 1.
		for(int left = 5; left > 0; left--)
		{
			Run("send cheese OnCollisionEnter");
			Assert.Equal(frames[5 - left], counter.frame);
			Assert.Equal("0" + left, BounceText);
			// No aim while the cheese is out
			Run("mouse down");
			Assert.Equal("0" + left, BounceText);
		}
		// The sixth collision brings the count to 0, so the cheese switches off and the counter
		// goes back to frame 0.
		Run("send cheese OnCollisionEnter");
		Assert.False(Active("cheese"));
		Assert.Equal(0, counter.frame);
		Assert.Equal("", BounceText);
	}

	[Fact]
	public void CoinsPlayTheFirstSecondAndThirdCoinInTurn()
	{
		Run("mouse down", "mouse up");
		string[] hudCoins = { "hudCoin1", "hudCoin2", "hudCoin3" };
		// The coins are hit out of order (2, 3, 1), so the HUD must light its coins in collection
		// order rather than by coin name.
		string[] coins = { "coin2", "coin3", "coin1" };
		for(int i = 0; i < 3; i++)
		{
			Run("send cheese OnTriggerEnter " + coins[i]);
			Assert.False(Active(coins[i]));
			Assert.True(C<tk2dAnimatedSprite>(hudCoins[i]).isPlaying);
			Assert.All(hudCoins.Skip(i + 1), c => Assert.False(C<tk2dAnimatedSprite>(c).isPlaying));
		}
		// One second is 64 frames, longer than each coin's 0.5 s clip. Update stops the clip
		// without moving past frame 4.
		Run("wait 1");
		Assert.All(hudCoins, c => Assert.Equal(4, C<tk2dAnimatedSprite>(c).frame));
	}

	[Fact]
	public void PauseStopsTheGameAndDimsNextLevelOnABooksLastLevel()
	{
		Run("click pauseButton");
		Assert.Equal(0f, Time.timeScale);
		Assert.True(Active("pauseDialog"));
		Assert.True(C<tk2dButton>("nextLevelButton").enabled);

		// A new scene on book 0's last level, level 11, where CanLoadNextLevel is false.
		Example.Game(0, LevelLoader.LevelsPerBook - 1);
		Run("click pauseButton", "click nextLevelButton");
		Assert.Equal(0.5f, C<tk2dSprite>("nextLevelButton").color.a);
		Assert.True(Active("pauseDialog"));
		Assert.Equal(LevelLoader.LevelsPerBook - 1, LevelLoader.currentLevel);

		// Opened again once the level selection screen has set a level with a next one
		Run("click resumeButton");
		// Set directly, as the level selection screen would set it, without rebuilding the scene.
		LevelLoader.currentLevel = 0;
		Run("click pauseButton");
		Assert.True(C<tk2dButton>("nextLevelButton").enabled);
		Assert.Equal(1f, C<tk2dSprite>("nextLevelButton").color.a);
	}

	[Fact]
	public void ResumeClosesTheDialogAndTheGameGoesOn()
	{
		Run("click pauseButton", "click resumeButton");
		Assert.False(Active("pauseDialog"));
		Assert.Equal(1f, Time.timeScale);
	}

	[Fact]
	public void RetryBringsTheCoinsBackFillsTheAmmoAndResetsTheHud()
	{
		// A coin is collected mid-shot, then the game is paused and retried.
		Run("mouse down", "mouse up", "send cheese OnTriggerEnter coin1", "click pauseButton", "click retryButton");
		Assert.True(Active("coin1"));
		Assert.False(Active("cheese") || Active("pauseDialog") || C<tk2dAnimatedSprite>("hudCoin1").isPlaying);
		Assert.Equal(3, AmmoShown);
		Assert.Equal("", BounceText);
		Assert.Equal(1f, Time.timeScale);
	}

	[Fact]
	public void NextLevelStartsTheNextLevelWithTheHudReset()
	{
		Run("mouse down", "mouse up", "click pauseButton", "click nextLevelButton");
		Assert.Equal(1, LevelLoader.currentLevel);
		Assert.Equal(3, AmmoShown);
		Assert.False(Active("cheese") || Active("pauseDialog"));
	}

	[Theory]
	[InlineData("click levelSelectionButton")]
	[InlineData("key Escape")]
	[InlineData("key Menu")]
	public void LevelSelectionClosesTheGameAndOpensItsScreen(string command)
	{
		Run("click pauseButton", command);
		Assert.False(Active("game") || Active("pauseDialog"));
		Assert.True(Active("levelSelection"));
		// Leaving from the paused dialog must also restore the time scale that pausing set to 0.
		Assert.Equal(1f, Time.timeScale);
	}

	[Fact]
	public void DialogButtonsHideAndShowKeepingNextLevelDisabledOnABooksLastLevel()
	{
		Example.Game(1, LevelLoader.LevelsPerBook - 1);
		Run("click pauseButton", "send pauseDialog HideAndDisableButtons");
		// The predicate form asserts that no dialog button is active.
		Assert.DoesNotContain(dialogButtons, Active);
		Run("send pauseDialog ShowAndEnableButtons");
		Assert.All(dialogButtons, b => Assert.True(Active(b)));
		// Showing the buttons again must not re-enable next level on a book's last level.
		Assert.False(C<tk2dButton>("nextLevelButton").enabled);
	}
}
