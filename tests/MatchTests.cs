/*
 * Plays days in both game modes and checks what a day sets up, how swipes score or flush a toy,
 * and what a missed toy costs. It also checks stars from the score's share or from reaching the
 * maximum, the wheel's lanes, spin and snapping, and endless play with lives and a saved high
 * score. Private counters are read through Field, and positions and HUD text are read from the
 * show output. Game, Points and Hud are internal because the other test classes use them too.
 */
using System.Globalization;
using System.Linq;
using System.Text.RegularExpressions;
using lanbevo;
using lanbevo.GameLogic;
using lanbevo.Windows;
using UnityEngine;
using Xunit;

public class MatchTests : GameTest
{
    internal static GameController Game => GameController.instance;
    /// <summary>
    /// Private point count of the running day, read by reflection.
    /// </summary>
    internal static int Points => (int)Field(Game, "_countPoints");
    /// <summary>
    /// Toy the object manager is currently dropping, read from its private field.
    /// </summary>
    static FallObject Toy => (FallObject)Field(Game.objectManager, "_currentFallObject");
    /// <summary>
    /// Show text after the HUD window's name, so text checks only match the HUD; indexing throws
    /// when no HUD is shown.
    /// </summary>
    internal static string Hud => Player.Show().Split("HUDWindow(Clone)")[1];

    /// <summary>The sprites that show gives, with their world x and y: the falling toy first, then the socks.</summary>
    static string[] Sprites => Regex.Matches(Player.Show(), @"sprite (\w+ at \S+ \S+)").Select(m => m.Groups[1].Value).ToArray();

    /// <summary>A swipe aimed, as a player would, by what show gives: toward the sock of the toy's colour, or away from it.</summary>
    static void Swipe(bool toTheRightSock)
    {
        string[] sprites = Sprites;
        // The matching sock is the one whose sprite name, cut before "Sock", starts the toy's
        // entry; Single throws unless exactly one sock matches.
        string matchingSock = sprites.Skip(1).Single(sock => sprites[0].StartsWith(sock.Split("Sock")[0]));
        // Swipes left when the matching sock is at negative x and the right sock is wanted, or
        // when it is at positive x and the wrong one is wanted.
        bool left = matchingSock.Contains(" at -") == toTheRightSock;
        // Presses at x 540, drags 240 pixels to the chosen side and releases.
        Run("down 540 900", "frames 1", left ? "move 300 900" : "move 780 900", "frames 1", "up 540 900");
    }

    [Fact]
    public void DayShowsHudAndPrepareWindowPlaysMusicAndSpawnsForItsLevel()
    {
        StartDay(20);
        Assert.Equal(20, ProfileSystem.profile.currentStage);
        Assert.Equal("gamePlayMusic", StartAndMenuTests.Music().clip.name);
        Assert.NotNull(Find<HUDWindow>());
        Assert.Equal(4, Game.sockInstances.Count);
        Assert.Equal(4, Game.sockInstances.Select(s => s.sock.sockType).Distinct().Count());
        Assert.Equal(GameMode.Wheel, Game.gameMode);
        Run("frames 1");
        Assert.NotNull(Find<PrepareWindow>());
        Assert.NotNull(Find<FallObject>());
        Run("frames 200");
        Assert.Null(Find<PrepareWindow>());
    }

    [Fact]
    public void SwipeScoresRightToyAndFlushesWrongOne()
    {
        StartDay(0);
        Assert.Equal(2, Game.sockInstances.Count);
        Assert.Equal(GameMode.Swipe, Game.gameMode);
        FallObject toy = Toy;
        Assert.Equal(new[] { " at 0.00 4.00", " at -1.60 -3.00", " at 1.60 -3.00" }, Sprites.Select(s => s.Substring(s.IndexOf(" at "))));
        Swipe(true);
        Until(() => Points == 1);
        Assert.Contains("Score \"SCORE: 1/10\"", Hud);
        // A scored toy is not replaced: the same object goes back to height 4.
        Assert.Same(toy, Toy);
        Assert.Equal(4f, toy.transform.position.y, 3);
        Swipe(false);
        // The wrong swipe flushes the toy and takes the earned point away.
        Until(() => (bool)Field(toy, "_FlushAnimation"));
        Assert.Equal(0, Points);
        Until(() => !(bool)Field(toy, "_FlushAnimation"), 30);
        Assert.Same(toy, Toy);
        Assert.Equal(4f, toy.transform.position.y, 3);
        toy.StartInterpolate(new Vector3(0, -4, 0));
        Run("frames 100");
        Until(() => toy.transform.position.y > 0, 200);
    }

    [Fact]
    public void MissedToyCostsAPointButTheScoreStaysAtZeroOrMore()
    {
        StartDay(0);
        Game.AddPoint(1);
        // A miss takes the point back and resets the toy to height 4; the next miss, 220 frames
        // on, leaves the score at 0 rather than below.
        Until(() => Points == 0, 210);
        Assert.Equal(4f, Toy.transform.position.y, 3);
        Run("frames 220");
        Assert.Equal(0, Points);
    }

    [Fact]
    public void ReachingMaxScoreWinsWithThreeStars()
    {
        StartDay(0, 0);
        for (int i = 0; i < 10; i++)
        {
            Swipe(true);
            // Waits for each point, or for the game to end, which the tenth swipe causes.
            Until(() => Points > i || !Game.isGameStarted);
        }
        Assert.False(Game.isGameStarted);
        Assert.Equal(3, Game.starsCount);
        Assert.NotNull(Find<EndGameWindow>());
        Assert.Equal(new[] { 3 }, ProfileSystem.profile.levels);
    }

    [Theory]
    [InlineData(8, 2)]
    [InlineData(0, 0)]
    public void WhenTimeRunsOutStarsAreTheShareOfMaxScore(int points, int stars)
    {
        StartDay(0, 0);
        // After 1780 frames the timer bar is nearly empty and the points added then decide the
        // result: 8 of 10 gives 2 stars and a win, 0 gives a loss, and only a win is saved to
        // levels.
        Run("frames 1780");
        Assert.Contains("TimeBar fill 0.01", Hud);
        for (int i = 0; i < points; i++) Game.AddPoint(1);
        Run("frames 30");
        Assert.Equal(stars, Game.starsCount);
        Assert.Equal(stars > 0, Named("Win").activeSelf);
        Assert.Equal(stars == 0, Named("Lose").activeSelf);
        Assert.Equal(stars > 0 ? 1 : 0, ProfileSystem.profile.levels.Count);
        Assert.Equal(stars > 0 ? "winMusic" : "loseMusic", StartAndMenuTests.Music().clip.name);
        Assert.Equal(stars > 0 ? "win_2" : "lose", Find<Spine.Unity.SkeletonGraphic>().AnimationState.tracks[0].animation);
    }

    /// <summary>
    /// Screen pixel point at an angle on the wheel's rim, with radius 3.667 around world (0, -6),
    /// 192 pixels per unit and screen centre 540, 960. At 90 degrees this is 540, about 512, the
    /// top of the rim at world y -2.333, where the top sock sits.
    /// </summary>
    static string Screen(float degrees) => (540 + 3.667f * Mathf.Cos(degrees * Mathf.Deg2Rad) * 192).ToString(CultureInfo.InvariantCulture)
        + " " + (960 + (-6 + 3.667f * Mathf.Sin(degrees * Mathf.Deg2Rad)) * 192).ToString(CultureInfo.InvariantCulture);

    [Fact]
    public void WheelToysSpawnOnTheLanesAtTheCurvesPace()
    {
        StartDay(10);
        Assert.Equal(3, Game.sockInstances.Count);
        Assert.Equal(-2.333f, Game.sockInstances[0].transform.position.y, 2);
        Run("frames 1");
        Assert.Equal(Time.time + 3, (float)Field(Game.objectManager, "_spawnTimer"), 3);
        Run("frames 40");
        float x = Find<FallObject>().transform.position.x;
        // A spawned wheel toy falls in one of three lanes: 0 or ±2.357.
        Assert.Contains(new[] { 0, 2.357f, -2.357f }, lane => Mathf.Abs(lane - x) < 0.01f);
    }

    [Fact]
    public void DraggedWheelSpinsOnSettlesOnAStepAndItsSockCatchesTheToyInItsLane()
    {
        StartDay(10);
        Transform hub = Named("Hub").transform;
        string[] socksBefore = Sprites.Where(s => s.Contains("Sock")).ToArray();
        Assert.Equal(3, socksBefore.Length);
        Run("down " + Screen(90));
        // Drags the top of the rim clockwise from 90 to 60 degrees in 3 degree steps, which turns
        // the hub to 330 by release.
        for (int angle = 87; angle >= 60; angle -= 3) Run("move " + Screen(angle), "frames 1");
        Run("up " + Screen(60));
        float released = hub.rotation.eulerAngles.z;
        Assert.Equal(330, released, 0);
        Run("frames 5");
        // Once released, the hub keeps turning the same way, then settles within 0.2 degrees of a
        // multiple of 40, leaving every sock at a new position.
        Assert.True(hub.rotation.eulerAngles.z < released - 5);
        Run("frames 200");
        Assert.True(Mathf.Abs((float)System.Math.IEEERemainder(hub.rotation.eulerAngles.z, 40)) < 0.2f);
        string[] socksAfter = Sprites.Where(s => s.Contains("Sock")).ToArray();
        Assert.Equal(3, socksAfter.Length);
        Assert.Empty(socksAfter.Intersect(socksBefore));
        // The sock above y -4 is the one in the catching position; the highest popped toy is moved
        // into its lane.
        Sock sock = Game.sockInstances.Single(s => s.transform.position.y > -4);
        FallObject toy = World.Hierarchy(true).Select(g => g.GetComponent<FallObject>()).Where(f => f != null && f.isPoped).OrderBy(f => f.transform.position.y).Last();
        Assert.True(toy.transform.position.y > 0);
        toy.Setup(toy.toyData, sock.transform.position.x);
        Until(() => !toy.isPoped || (bool)Field(toy, "_FlushAnimation"));
        // A toy that suits the sock is caught and any other is flushed; the sock receives the
        // squeze trigger in both cases.
        Assert.Equal(sock.sock.IsCorrectToy(toy.toyData), !toy.isPoped);
        Assert.Contains("squeze", sock.GetComponent<Animator>().triggers);
        float settled = hub.rotation.eulerAngles.z;
        // A 5 degree drag turns the hub 20 to 30 degrees back within 5 frames.
        Run("down " + Screen(90), "move " + Screen(85), "frames 1", "up " + Screen(85), "frames 5");
        Assert.InRange((float)System.Math.IEEERemainder(hub.rotation.eulerAngles.z - settled, 360), -30, -20);
    }

    [Theory]
    [InlineData(31, "Swipe")]
    [InlineData(32, "Wheel")]
    public void EndlessPlayEndsWithNoLivesAndSavesTheModesHighScore(int day, string mode)
    {
        StartDay(day);
        Game.AddPoint(2);
        Run("frames 1");
        Assert.Contains("Score \"SCORE: 2\"", Hud);
        Assert.Contains("Lives \"LIVES: 3\"", Hud);
        // Endless days show the score without a maximum and start with three lives, which fall
        // while the day runs.
        Until(() => Game.livesForEndless == 2, 1200);
        Run("frames 1");
        Assert.Contains("Lives \"LIVES: 2\"", Hud);
        Until(() => !Game.isGameStarted, 3600);
        Assert.Equal(0, Game.livesForEndless);
        int high = Game.scoreForEndless;
        // With no lives left, the end window shows the run's score as the high score, the profile
        // saves it under the mode's key, and the map's endless entry shows it.
        Assert.Contains("High \"HIGH SCORE : " + high + "\"", Player.Show());
        Assert.Contains("\"highScore" + mode + "\": " + high, SavedProfile);
        Run("call EndGameWindow.OnClickExit", "frames 1");
        Assert.StartsWith("\n      Open\n      Score \"score: " + high + "\"", Player.Show().Split("Endless" + mode)[1]);
    }
}
