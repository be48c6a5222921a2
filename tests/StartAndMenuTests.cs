/*
 * Checks start-up and the main menu: a new profile is created at full volume and read back, and
 * the splash and intro lead to the menu and its music. A second start offers a skip button, and
 * the menu opens the map and settings and unlocks or locks all days. Audio checks read the audio
 * system's private ambient and sound sources by reflection through Music and Sounds, which other
 * test classes reuse.
 */
using System.IO;
using System.Linq;
using lanbevo;
using lanbevo.Windows;
using UnityEngine;
using UnityEngine.UI;
using Xunit;

public class StartAndMenuTests : GameTest
{
    /// <summary>
    /// Source of the ambient in the given slot; clip names are checked on slot 0 and the settings'
    /// music volume on slot 1.
    /// </summary>
    internal static AudioSource Music(int index = 0) => (AudioSource)Field(((System.Array)Field(AudioSystem.instance, "ambients")).GetValue(index), "ambient");
    internal static AudioSource[] Sounds => (AudioSource[])Field(AudioSystem.instance, "sounds");

    [Fact]
    public void ProfileIsCreatedWithFullVolumesAndReadBack()
    {
        // A first Init creates a profile at full volume with no levels and saves it; a second Init
        // reads back what Save wrote.
        ProfileSystem.Init();
        Assert.Equal(1f, ProfileSystem.profile.musicVolume);
        Assert.Equal(1f, ProfileSystem.profile.soundVolume);
        Assert.Empty(ProfileSystem.profile.levels);
        Assert.Contains("\"soundVolume\": 1", SavedProfile);
        ProfileSystem.profile.musicVolume = 0.25f;
        ProfileSystem.profile.levels.Add(2);
        ProfileSystem.Save();
        ProfileSystem.Init();
        Assert.Equal(0.25f, ProfileSystem.profile.musicVolume);
        Assert.Equal(new[] { 2 }, ProfileSystem.profile.levels);
    }

    [Fact]
    public void StartGoesFromSplashThroughIntroToMainMenuWithMusic()
    {
        Boot();
        Assert.True(File.Exists(Path.Combine(dataPath, "profile.json")));
        Run("frames 180");
        Assert.NotNull(Named("SplashScreen"));
        Assert.NotNull(Find<IntroWindow>());
        // On a first start the skip button is hidden and skipping leaves the intro running; it
        // ends on its own 219 frames later.
        Assert.False(Named("SkipButton").activeSelf);
        Run("call IntroWindow.SkipIntro", "frames 1");
        Assert.NotNull(Find<IntroWindow>());
        Run("frames 219");
        string shown = Player.Show();
        Assert.Contains("Title \"Toys and Socks\"", shown);
        Assert.DoesNotContain("Intro", shown);
        Assert.DoesNotContain("Splash", shown);
        Assert.Contains("Ambient1 playing mainMenuMusic volume 1.00\n", shown);
        Assert.Contains("\"introShowed\": true", SavedProfile);
    }

    [Fact]
    public void SecondStartShowsTheSkipButtonThatOpensTheMenu()
    {
        ToMainMenu();
        Boot();
        Run("frames 180");
        Assert.True(Named("SkipButton").activeSelf);
        Run("call IntroWindow.SkipIntro", "frames 1");
        Assert.NotNull(Find<MainMenuWindow>());
        Assert.Null(Find<IntroWindow>());
    }

    [Fact]
    public void MainMenuOpensTheMapAndSettings()
    {
        ToMainMenu();
        Run("call MainMenuWindow.ShowSettings", "frames 1");
        Assert.NotNull(Find<SettingsWindow>());
        Run("call SettingsWindow.Close", "call MainMenuWindow.StartPlay", "frames 1");
        Assert.Null(Find<MainMenuWindow>());
        Assert.NotNull(Find<GlobalMapWindow>());
        // 33 map items: days 0 to 30 and the two endless entries.
        Assert.Equal(33, World.Hierarchy(true).Count(g => g.GetComponent<MapItem>() != null));
    }

    [Fact]
    public void UnlockAllAndLockAllAreSavedAndShownOnTheMap()
    {
        ToMainMenu();
        Run("call MainMenuWindow.UnlockAll");
        // Unlock all writes three stars for each of the 31 days; lock all saves a levels list with
        // no 3 in it.
        Assert.Equal(Enumerable.Repeat(3, 31), ProfileSystem.profile.levels);
        Run("call MainMenuWindow.LockAll");
        Assert.DoesNotContain("3", SavedProfile.Split("levels")[1]);
        Run("call MainMenuWindow.UnlockAll", "call MainMenuWindow.StartPlay", "frames 1");
        Assert.Contains("3", SavedProfile.Split("levels")[1]);
        Assert.Equal(3, Find<MapItem>(30).stars);
        Assert.True(Find<MapItem>(30).GetComponent<Button>().interactable);
    }

    [Fact]
    public void ClickSoundPlaysAtItsOwnVolume()
    {
        ToMainMenu();
        AudioSystem.instance.SetVolumeSound(0.5f);
        Run("call AudioPlayerScript.PlaySound");
        Assert.Equal("click", Sounds[0].clip.name);
        // The click plays at 0.8 of the sound volume, so 0.5 gives 0.4.
        Assert.Equal(0.4f, Sounds[0].volume, 3);
    }

    [Fact]
    public void SettingsReachTheAudioSystemAndAreSavedOnClose()
    {
        ToMainMenu();
        Run("call MainMenuWindow.ShowSettings", "frames 1", "call SettingsWindow.SetVolumeMusic 0.5", "call SettingsWindow.SetVolumeSound 0.25");
        Assert.Equal(0.5f, Music(1).volume);
        Assert.All(Sounds, s => Assert.Equal(0.25f, s.volume));
        Assert.Contains("Language sprite rus\n", Player.Show());
        Run("call SettingsWindow.ToggleLanguage");
        Assert.Contains("Language sprite eng\n", Player.Show());
        // Settings change the live sources at once but reach the saved profile only on Close, and
        // the next boot applies the saved music volume again.
        Assert.Contains("\"musicVolume\": 1", SavedProfile);
        Run("call SettingsWindow.Close");
        Assert.Null(Find<SettingsWindow>());
        Assert.Contains("\"musicVolume\": 0.5", SavedProfile);
        Assert.Contains("\"soundVolume\": 0.25", SavedProfile);
        Boot();
        Run("frames 1");
        Assert.Equal(0.5f, Music().volume);
    }
}
