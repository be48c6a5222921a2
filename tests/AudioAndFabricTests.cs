using System;
using System.IO;
using lanbevo;
using Xunit;
using static StartAndMenuTests;

public class AudioAndFabricTests : GameTest
{
    [Fact]
    public void MusicPlaysAtOnceOrFadesInOverItsTransitionTime()
    {
        ToMainMenu();
        AudioSystem.instance.SetVolumeMusic(0.5f);
        AudioSystem.instance.PlayAmbient(AudioSystem.instance.pauseMusic);
        Assert.Equal("pauseMusic", Music().clip.name);
        Assert.Equal(0.5f, Music().volume);
        AudioSystem.instance.PlayAmbient(AudioSystem.instance.gamePlayMusic, true, 1f);
        Assert.Equal(0f, Music().volume);
        Run("frames 30");
        Assert.Equal(0.5f, Music().volume, 1);
        Run("frames 31");
        Assert.Equal(1f, Music().volume);
        Assert.True(Music().isPlaying);
        Assert.False(Music(1).isPlaying);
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
