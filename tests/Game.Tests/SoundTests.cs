/*
 * Tests the music track list, the jukebox's change-track option, sfx volume scaling and the ship
 * music's volume, all through static GlobalVariables and music state. The constructor loads the
 * music tracks. It loads the game's resources only while menuClick is still null, so they load
 * once per run. Dispose sets sfxVolume back to 1 and musicVolume back to 0.5, so one test's volume
 * does not carry into the next.
 */
using System;
using Globals;
using shipObjects;
using Sound;
using UnityEngine;
using Xunit;

/// <summary>Sound effects and the ship's music.</summary>
public class SoundTests : IDisposable
{
    public SoundTests()
    {
        PlayerLoop.Reset();
        music.LoadMusicTracks();
        // The sound effects with the rest of the game's resources, loaded once as the game's start does.
        if (GlobalVariables.menuClick == null) { ResourceLoadingScreen.ResourceLoader.LoadResources(); }
    }

    public void Dispose()
    {
        GlobalVariables.sfxVolume = 1f;
        GlobalVariables.musicVolume = 0.5f;
        PlayerLoop.Reset();
    }

    [Fact]
    public void TheJukeboxChangeTrackPutsTheNextTrackOnTheShipMusic()
    {
        var box = new jukebox();
        box.setGameObject(new GameObject("jukebox"));
        AudioSource shipMusic = Camera.main.GetComponent<AudioSource>();
        AudioClip first = music.GetTrack();

        // Option 1 advances the track. The asserts expect the new clip on the main camera's
        // AudioSource, which plays the ship music.
        box.interactionOption(1);

        Assert.NotSame(first, shipMusic.clip);
        Assert.Same(music.GetTrack(), shipMusic.clip);
    }

    [Fact]
    public void TheTracksWrapAroundAfterTheLast()
    {
        AudioClip first = music.GetTrack();
        int count = Resources.LoadAll<AudioClip>("Sound/Music").Length;
        // Changing track once for each clip under Sound/Music should come back round to the first
        // track.
        for (int i = 0; i < count; i++) { music.ChangeTrack(); }
        Assert.Same(first, music.GetTrack());
    }

    [Fact]
    public void AButtonClickPlaysAtTheSfxVolume()
    {
        GlobalVariables.sfxVolume = 0.3f;
        var menu = new GameObject("TitleMenuCanvas").AddComponent<TitleScreenScript>();
        menu.PlayMouseClickButton();
        Assert.Equal(0.3f, menu.GetComponent<AudioSource>().volume);
        Assert.True(menu.GetComponent<AudioSource>().isPlaying);
    }

    [Fact]
    public void ALoopPlaysUntilStoppedAtItsVolumeTimesTheSfxVolume()
    {
        GlobalVariables.sfxVolume = 0.5f;
        var source = new GameObject("console").AddComponent<AudioSource>();
        sfx.playLoopFx(source, GlobalVariables.consoleSfx, 0.5f);
        // The loop's own volume of 0.5 times an sfxVolume of 0.5 gives 0.25.
        Assert.Equal(0.25f, source.volume);
        Assert.True(source.loop && source.isPlaying);
        sfx.stopFx(source);
        Assert.False(source.isPlaying);
    }

    [Fact]
    public void TheShipMusicFollowsTheMusicVolumeSetting()
    {
        Application.loadedLevel = 1;
        new GameObject("GameManager").AddComponent<__mainGame>();
        GlobalVariables.musicVolume = 0.2f;
        // One frame of __mainGame, with loadedLevel set to 1, should copy musicVolume onto the
        // camera's source.
        PlayerLoop.RunFrame();
        Assert.Equal(0.2f, Camera.main.GetComponent<AudioSource>().volume);
    }
}
