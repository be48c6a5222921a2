/*
 * Checks that the global map follows the saved profile: each day item shows its stored stars, and
 * only days up to the first unplayed one can be opened. Week lockers and the two endless entries
 * open under their own rules, and clicking an open item starts play.
 */
using lanbevo;
using lanbevo.Windows;
using UnityEngine;
using UnityEngine.UI;
using Xunit;

public class MapTests : GameTest
{
    /// <summary>
    /// Named child of a map item or week as a GameObject; throws if there is no such child.
    /// </summary>
    static GameObject Child(Component item, string name) => item.transform.Find(name).gameObject;

    [Fact]
    public void DaysArePlayableUpToTheFirstUnplayedOneWithTheirStars()
    {
        OpenMap(2);
        // Cutting day 1 to one star and reopening shows the map redraws from the profile: stars 3,
        // 1, 0, with only Star1 lit on day 1.
        ProfileSystem.profile.levels[1] = 1;
        ReopenMap();
        Assert.Equal(new[] { 3, 1, 0 }, new[] { Find<MapItem>(0).stars, Find<MapItem>(1).stars, Find<MapItem>(2).stars });
        Assert.True(Child(Find<MapItem>(1), "Star1").GetComponent<Image>().enabled);
        Assert.False(Child(Find<MapItem>(1), "Star2").GetComponent<Image>().enabled);
        // Index 2 is the first unplayed day, so it is open and marked current; index 3 is locked
        // and is shown numbered 4.
        Assert.True(Find<MapItem>(2).GetComponent<Button>().interactable);
        Assert.True(Child(Find<MapItem>(2), "CurrentDay").activeSelf);
        Assert.False(Child(Find<MapItem>(1), "CurrentDay").activeSelf);
        Assert.False(Find<MapItem>(3).GetComponent<Button>().interactable);
        Assert.Contains("Day(Clone) (not interactable)\n            Number \"4\"", Player.Show());
    }

    [Fact]
    public void LockedDayDoesNotOpenAndPlayableDayStartsIt()
    {
        OpenMap(0);
        Run("call MapItem#1.OnClick");
        Assert.NotNull(Find<GlobalMapWindow>());
        Assert.Null(Find<HUDWindow>());
        Run("call MapItem#0.OnClick", "frames 1");
        Assert.Null(Find<GlobalMapWindow>());
        Assert.NotNull(Find<HUDWindow>());
    }

    [Fact]
    public void WeekLockLiftsOnItsStarsAndTheLastWeekIsOpen()
    {
        OpenMap(12);
        Assert.False(Child(Find<WeekFiller>(0), "Locker").activeSelf);
        Assert.True(Child(Find<WeekFiller>(1), "Locker").activeSelf);
        Assert.False(Child(Find<WeekFiller>(4), "Locker").activeSelf);
        Assert.Equal("18", Child(Find<WeekFiller>(1), "StarsToOpen").GetComponent<Text>().text);
    }

    [Fact]
    public void EndlessEntriesShowHighScoresAndOpenAfterThirtyOneDays()
    {
        OpenMap(30);
        ProfileSystem.profile.highScoreSwipe = 7;
        ProfileSystem.profile.highScoreWheel = 4;
        ReopenMap();
        Assert.Contains("EndlessSwipe\n      Score \"score: 7\"\n    EndlessWheel\n      Score \"score: 4\"", Player.Show());
        // Before a 31st level entry exists, the endless item does not start play.
        Run("call MapItem#31.OnClick");
        Assert.Null(Find<HUDWindow>());
        ProfileSystem.profile.levels.Add(3);
        ReopenMap();
        // Once all 31 days are recorded, both endless entries show Open and clicking one starts
        // play.
        Assert.True(Child(Find<MapItem>(31), "Open").activeSelf);
        Assert.True(Child(Find<MapItem>(32), "Open").activeSelf);
        Run("call MapItem#32.OnClick");
        Assert.NotNull(Find<HUDWindow>());
    }
}
