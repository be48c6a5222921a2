/*
 * Drives days through scripted input and frame steps to check the HUD controls and what follows a
 * day's end. Pausing freezes the falling toy, starting and retrying reset the score, and going
 * back returns to the map. A win reveals its stars one by one and saves the best count, and
 * winning day thirty opens the ending instead of the end window.
 */
using lanbevo;
using lanbevo.Windows;
using UnityEngine;
using Xunit;
using static MatchTests;

public class HudAndEndTests : GameTest
{
    /// <summary>
    /// World y of the first falling toy found; comparing it across frames tells whether the toy
    /// moves.
    /// </summary>
    static float ToyHeight => Find<lanbevo.GameLogic.FallObject>().transform.position.y;

    [Fact]
    public void HudPausesStartsRetriesOpensSettingsAndGoesBackToTheMap()
    {
        StartDay(0);
        // With the time scale at zero the toy must hold its height over 60 frames, then drop
        // within one frame of unpausing.
        Run("frames 60", "call HUDWindow.SetPause true");
        Assert.Equal(0, Time.timeScale);
        float y = ToyHeight;
        Run("frames 60");
        Assert.Equal(y, ToyHeight);
        Run("call HUDWindow.SetPause false", "frames 1");
        Assert.True(ToyHeight < y);
        Run("call HUDWindow.ShowSettings", "frames 1");
        Assert.NotNull(Find<SettingsWindow>());
        Run("call SettingsWindow.Close");
        // A point added before OnClickStartGame is gone afterwards, so starting resets the score
        // to 0 of 10.
        Game.AddPoint(1);
        Run("call HUDWindow.OnClickStartGame");
        Assert.Contains("SCORE: 0/10", Hud);
        Game.AddPoint(2);
        // Retry clears the 2 points, keeps the day's two socks and puts the toy back at height 4.
        Run("call HUDWindow.OnClickRetry", "frames 1");
        Assert.Equal(0, Points);
        Assert.Equal(2, Game.sockInstances.Count);
        Assert.Equal(4, ToyHeight, 0);
        // Leaving for the map stops the game, clears the socks and switches back to menu music.
        Run("call HUDWindow.BackToMenu", "frames 1");
        Assert.Null(Find<HUDWindow>());
        Assert.NotNull(Find<GlobalMapWindow>());
        Assert.False(Game.isGameStarted);
        Assert.Empty(Game.sockInstances);
        Assert.Equal("mainMenuMusic", StartAndMenuTests.Music().clip.name);
    }

    [Fact]
    public void KeyWWinsWithStarsOneByOneWithTheirSoundsAndNextGoesToTheMap()
    {
        StartDay(0, 0);
        Run("key W", "frames 1");
        Assert.True(Named("Win").activeSelf);
        Assert.True(Named("Star1").activeSelf);
        Assert.False(Named("Star2").activeSelf);
        // Each further star turns on 22 frames after the one before it.
        Run("frames 22");
        Assert.True(Named("Star2").activeSelf);
        Assert.False(Named("Star3").activeSelf);
        Run("frames 22");
        Assert.True(Named("Star3").activeSelf);
        Assert.Equal(new[] { "star3", "star2" }, System.Array.ConvertAll(StartAndMenuTests.Sounds[..2], s => s.clip.name));
        Assert.Contains("Pig animation win_3\n", Player.Show());
        Assert.Equal("winMusic", StartAndMenuTests.Music().clip.name);
        Assert.Contains("\"levels\": [\n    3\n  ]", SavedProfile);
        // A second W after the end opens no second end window.
        Run("key W", "frames 1");
        Assert.False(Game.isGameStarted);
        Assert.Null(Find<EndGameWindow>(1));
        Run("call EndGameWindow.OnClickPlayNExt", "frames 1");
        Assert.Null(Find<EndGameWindow>());
        Assert.Null(Find<HUDWindow>());
        Assert.NotNull(Find<GlobalMapWindow>());
        Assert.Equal("mainMenuMusic", StartAndMenuTests.Music().clip.name);
    }

    [Fact]
    public void ReplayedDayKeepsItsBestStars()
    {
        StartDay(0, 2);
        // Lowering day 0's stored result to 1 shows that the win raises it back to 3.
        ProfileSystem.profile.levels[0] = 1;
        Run("key W", "frames 1");
        Assert.Equal(new[] { 3, 3 }, ProfileSystem.profile.levels);
        // The replay ends on the timer with 8 points and 2 stars, yet day 0 keeps its stored 3.
        Run("call EndGameWindow.OnClickREtry", "frames 1780");
        Assert.Null(Find<EndGameWindow>());
        for (int i = 0; i < 8; i++) Game.AddPoint(1);
        Run("frames 30");
        Assert.Equal(2, Game.starsCount);
        Assert.Equal(new[] { 3, 3 }, ProfileSystem.profile.levels);
    }

    [Fact]
    public void WinningDayThirtyShowsTheEndingWhoseButtonLeadsToTheMainMenu()
    {
        StartDay(30, 30);
        Run("key W", "frames 1");
        Assert.Null(Find<EndGameWindow>());
        Assert.Null(Find<HUDWindow>());
        Assert.NotNull(Find<EndingVideoWindow>());
        Assert.Equal(31, ProfileSystem.profile.levels.Count);
        // The first close, 200 frames in, does not leave the ending; its button appears 49 frames
        // later, and only then does closing reach the main menu.
        Run("frames 200", "call EndingVideoWindow.CloseWindow", "frames 1");
        Assert.False(Named("Button").activeSelf);
        Assert.NotNull(Find<EndingVideoWindow>());
        Run("frames 49");
        Assert.True(Named("Button").activeSelf);
        Run("call EndingVideoWindow.CloseWindow", "frames 1");
        Assert.NotNull(Find<MainMenuWindow>());
        Assert.Contains("\"endingShowed\": true", SavedProfile);
        // Once endingShowed is saved, a reopened ending shows its button after one frame.
        Run("call WindowsSystem.ShowWindow EndingVideoWindow", "frames 1");
        Assert.True(Named("Button").activeSelf);
    }
}
