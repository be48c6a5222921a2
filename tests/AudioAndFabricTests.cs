using System;
using System.IO;
using lanbevo;
using Xunit;
using static StartAndMenuTests;

public class AudioAndFabricTests : GameTest
{
    [Fact]
    public void MusicPlaysAtOnceOrCrossfadesToTheMusicVolumeOverItsTransitionTime()
    {
        ToMainMenu();
        AudioSystem.instance.SetVolumeMusic(0.5f);
        AudioSystem.instance.PlayAmbient(AudioSystem.instance.pauseMusic);
        Assert.Equal("pauseMusic", Music().clip.name);
        Assert.Equal(0.5f, Music().volume);
        AudioSystem.instance.PlayAmbient(AudioSystem.instance.winMusic, false, 1f);
        Assert.Equal("winMusic", Music(1).clip.name);
        Assert.Equal(0f, Music(1).volume);
        Run("frames 30");
        Assert.Equal(0.25f, Music(1).volume, 2);
        Assert.Equal(0.25f, Music().volume, 2);
        Run("frames 31");
        Assert.Equal(0.5f, Music(1).volume, 1);
        Assert.False(Music().isPlaying);
        AudioSystem.instance.PlayAmbient(AudioSystem.instance.gamePlayMusic, true, 1f);
        Assert.Equal("gamePlayMusic", Music().clip.name);
        Assert.True(Music(1).isPlaying);
        AudioSystem.instance.PlayAmbient(AudioSystem.instance.pauseMusic);
        Run("frames 61");
        Assert.True(Music().isPlaying);
        Assert.Equal(0.5f, Music().volume);
    }

    [Fact]
    public void SoundsTakeFreeSourcesAtTheirVolumeAndAreDroppedWhenAllAreBusy()
    {
        ToMainMenu();
        AudioSystem.instance.SetVolumeSound(0.5f);
        for (int i = 0; i < 5; i++)
            AudioSystem.instance.PlaySound(i < 4 ? AudioSystem.instance.winMusic : AudioSystem.instance.loseMusic, 0.8f);
        Assert.All(Sounds, s => Assert.Equal("winMusic", s.clip.name));
        Assert.All(Sounds, s => Assert.Equal(0.4f, s.volume, 3));
        Run("frames 241");
        AudioSystem.instance.PlaySound(AudioSystem.instance.loseMusic, 1);
        Assert.Equal("loseMusic", Sounds[0].clip.name);
    }

    [Fact]
    public void FabricRunsEachKitMethodTheJavaSideNames()
    {
        Boot();
        string profile = Path.Combine(dataPath, "profile.json");
        try
        {
            File.Delete(profile);
            Environment.SetEnvironmentVariable("FABRIC_KITS", "");
            Run("call Fabric.Runtime.Fabric.Initialize");
            Assert.False(File.Exists(profile));
            Environment.SetEnvironmentVariable("FABRIC_KITS", "No.Such.Kit.Init,lanbevo.ProfileSystem.Save");
            Run("call Fabric.Runtime.Fabric.Initialize");
            Assert.True(File.Exists(profile));
        }
        finally
        {
            Environment.SetEnvironmentVariable("FABRIC_KITS", null);
        }
    }
}
