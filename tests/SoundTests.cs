/*
 * Checks, through the frame loop, which MusicManager survives, which clip plays, how volume eases
 * and where each track resumes. Each test starts in a Logo scene with one SoundManager, and
 * AddMusic adds a MusicManager as a scene would, then runs half a second of frames.
 */
using System;
using System.IO;
using UnityEngine;
using UnityEngine.SceneManagement;
using Xunit;

public class SoundTests {
	SoundManager sound_manager;

	public SoundTests() {
		TestScene.New("Logo");
		GameObject sounds = new GameObject("SoundManager");
		sounds.AddComponent<AudioSource>();
		sound_manager = sounds.AddComponent<SoundManager>();
		// GetMusic and PlaySound find clips by name, so these names must match the ones asked for.
		sound_manager.sound_clips = new[] { new AudioClip("8bitPickUp"), new AudioClip("8bitLevelUp") };
		sound_manager.music_clips = new[] { new AudioClip("LogoMusic"), new AudioClip("MapMusic"), new AudioClip("LevelMusic") };
	}

	static MusicManager AddMusic(string clip_name) {
		GameObject music = new GameObject("MusicManager");
		music.AddComponent<AudioSource>().clip = new AudioClip(clip_name);
		MusicManager music_manager = music.AddComponent<MusicManager>();
		TestScene.Frames(0.5f);
		return music_manager;
	}

	[Fact]
	public void LogoAnimationEventsPlayTheirSounds() {
		StringWriter console = new StringWriter();
		TextWriter standard = Console.Out;
		Console.SetOut(console);
		AnimationLogo logo = new GameObject("Logo").AddComponent<AnimationLogo>();
		logo.PlaySoundPickUp();
		logo.PlaySoundLevelUp();
		Console.SetOut(standard);
		// PlayOneShot writes one line per sound; stripping \r lets either line ending compare
		// equal.
		Assert.Equal("sound 8bitPickUp\nsound 8bitLevelUp\n", console.ToString().Replace("\r", ""));
	}

	[Fact]
	public void LaterCopyHandsItsClipToTheFirst() {
		MusicManager first = AddMusic("LogoMusic");
		MusicManager copy = AddMusic("MapMusic");
		Assert.Same(first, MusicManager.Instance);
		// The first manager now holds the SoundManager's own MapMusic clip, found by name, and the
		// destroyed copy converts to false.
		Assert.Same(sound_manager.GetMusic("MapMusic"), first.audio_source.clip);
		Assert.False(copy);

		MusicManager.dont_change_music = true;
		AddMusic("LevelMusic");
		Assert.Equal("MapMusic", first.audio_source.clip.name);
		Assert.False(MusicManager.dont_change_music);
	}

	[Fact]
	public void VolumeEasesWithinRangeAndSilenceComesBack() {
		sound_manager.volume_music = 0.5f;
		MusicManager music = AddMusic("LogoMusic");
		// After 0.5 s the volume is still easing toward 0.5; three more seconds reach it.
		Assert.InRange(music.audio_source.volume, 0.3f, 0.49f);
		TestScene.Frames(3);
		Assert.Equal(0.5f, music.audio_source.volume, 0.01f);
		sound_manager.volume_music = 3f;
		TestScene.Frames(1);
		// A setting of 3 still gives 1, so the volume stays at most 1.
		Assert.Equal(1f, music.audio_source.volume);

		music.Silence(2f);
		TestScene.Frames(1.9f);
		Assert.True(music.audio_source.volume < 0.01f);
		TestScene.Frames(2);
		Assert.Equal(1f, music.audio_source.volume);
	}

	[Fact]
	public void MapMusicResumesWhereTheMapWasLeft() {
		SceneManager.LoadScene("GlobalMap");
		MusicManager music = AddMusic("MapMusic");
		new GameObject("GlobalMap").AddComponent<GlobalMap>();
		TestScene.Frames(2);
		float left_at = music.audio_source.time;

		SceneManager.LoadScene("Level");
		Assert.True(SoundManager.Instance);
		new GameObject("Level").AddComponent<Level>();
		AddMusic("LevelMusic");
		Assert.Equal("LevelMusic", music.audio_source.clip.name);
		// Loading Level ran GlobalMap's OnDestroy, which kept the map's time; the level track
		// counts only AddMusic's 0.5 s.
		Assert.Equal(0.5f, music.audio_source.time, 0.02f);

		SceneManager.LoadScene("GlobalMap");
		AddMusic("MapMusic");
		// The map music resumes from the kept time plus AddMusic's half second.
		Assert.Equal(left_at + 0.5f, music.audio_source.time, 0.02f);
	}
}
