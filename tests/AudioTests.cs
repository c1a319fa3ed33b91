/*
 * These tests check that AudioManager plays looping music and one-shot effects by clip name,
 * clamps both volumes into the range 0 to 1, and ignores names it does not know. They also check
 * that AudioManagerFmod starts its music event on the first frame, sets its mode, plays every
 * sound event once and stops the music at once. Each check reads the printed log through Printed,
 * which also empties it, so an assertion sees only what was printed since the last read.
 */
using System;
using UnityEngine;
using Xunit;

public class AudioTests : EngineTest
{
    /// <summary>
    /// Kept as fields so that the tests can inspect the same sources that the manager was given.
    /// </summary>
    private AudioSource music, effects;

    private AudioManager NewAudioManager()
    {
        music = new GameObject("Music").AddComponent<AudioSource>();
        effects = new GameObject("Effects").AddComponent<AudioSource>();
        AudioManager manager = new GameObject("AudioManager").AddComponent<AudioManager>()
            .Set("musicSource", music).Set("sfxSource", effects)
            .Set("bgmClips", new[] { new AudioClip { name = "Calm" }, new AudioClip { name = "Theme" } })
            .Set("sfxClips", new[] { new AudioClip { name = "Pop" } });
        // The frame comes after every Set call, so the manager starts with its sources and clip
        // lists already in place.
        Engine.Frame();
        return manager;
    }

    [Fact]
    public void AudioManagerLoopsMusicByNamePlaysEffectsAndClampsVolumes()
    {
        AudioManager manager = NewAudioManager();
        manager.PlayMusic("Theme");
        Assert.Equal("Theme", music.clip.name);
        Assert.True(music.loop && music.isPlaying);
        manager.StopMusic();
        Assert.False(music.isPlaying);
        manager.PlaySFX("Pop");
        Assert.Contains("Audio one-shot Pop", Printed());
        // 1.4 lies above the range and -0.2 below it, and they read back as 1 and 0, so each
        // volume is clamped to 0 to 1.
        manager.SetMusicVolume(1.4f);
        manager.SetSFXVolume(-0.2f);
        Assert.Equal(1f, music.volume);
        Assert.Equal(0f, effects.volume);
    }

    [Fact]
    public void AnUnknownClipNamePlaysNothing()
    {
        AudioManager manager = NewAudioManager();
        // Empties what the setup printed, so the empty-string check at the end covers only the two
        // calls with unknown names.
        Printed();
        manager.PlayMusic("Missing");
        manager.PlaySFX("Missing");
        Assert.Null(music.clip);
        Assert.Equal("", Printed());
    }

    [Fact]
    public void AudioManagerFmodStartsTheMusicSetsItsModeAndPlaysEachEvent()
    {
        AudioManagerFmod fmod = NewFmod();
        // NewFmod has set every event's path to event:/ plus its field's name, so the lines
        // printed after this first frame can be matched by field name.
        Engine.Frame();
        Assert.Contains("FMOD start event:/bgmEvent", Printed());
        fmod.SetBgmArea(BgmArea.LEVEL1);
        Assert.Contains("FMOD set MODE = 1 event:/bgmEvent", Printed());
        var plays = new (Action play, string field)[]
        {
            (fmod.PlayStartGame, "startSound"), (fmod.PlayBurstSound, "burstSound"), (fmod.PlayEnlargeSound, "enlargeSound"),
            (fmod.PlayShrinkSound, "shrinkSound"), (fmod.PlayBlueWinSound, "blueWinSound"), (fmod.PlayRedWinSound, "redWinSound"),
            (fmod.PlayPufferInflateSound, "pufferInflateSound"), (fmod.PlayShelterSound, "shelterSound"), (fmod.PlayTieSound, "tieSound"),
        };
        foreach ((Action play, string field) in plays)
        {
            play();
            // Equal rather than Contains, so each play must print exactly one line and nothing
            // else.
            Assert.Equal($"FMOD one-shot event:/{field}\n", Printed());
        }
        fmod.StopBgm();
        Assert.Equal("FMOD stop IMMEDIATE event:/bgmEvent\n", Printed());
    }
}
