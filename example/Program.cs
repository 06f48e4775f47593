// Does the engine's part when the game runs: builds each scene's objects as the scene holds them,
// runs frames, and fires the logo clip's two animation events.
using System;
using System.Linq;
using UnityEngine;
using UnityEngine.SceneManagement;

// The save loads on first use, and a first run with no save restarts at Logo, so it comes first.
_ = Saver.Instance;

SceneManager.LoadScene("Logo");
GameObject sounds = new GameObject("SoundManager");
sounds.AddComponent<AudioSource>();
SoundManager sound_manager = sounds.AddComponent<SoundManager>();
sound_manager.sound_clips = new[] { new AudioClip("8bitPickUp"), new AudioClip("8bitLevelUp") };
sound_manager.music_clips = new[] { new AudioClip("LogoMusic"), new AudioClip("MapMusic"), new AudioClip("LevelMusic") };
AddMusic("LogoMusic");
AnimationLogo logo = new GameObject("Logo").AddComponent<AnimationLogo>();
Frames(30);
logo.PlaySoundPickUp();
Frames(30);
logo.PlaySoundLevelUp();
Frames(60);
Print();

SceneManager.LoadScene("GlobalMap");
AddMusic("MapMusic");
new GameObject("GlobalMap").AddComponent<GlobalMap>().levels_count = 5;
Frames(180);
Print();

SceneManager.LoadScene("Level");
AddMusic("LevelMusic");
new GameObject("Level").AddComponent<Level>();
Frames(120);
Print();

SceneManager.LoadScene("GlobalMap");
AddMusic("MapMusic");
new GameObject("GlobalMap").AddComponent<GlobalMap>().levels_count = 5;
Frames(60);
Print();

void AddMusic(string clip_name) {
	GameObject music = new GameObject("MusicManager");
	music.AddComponent<AudioSource>().clip = new AudioClip(clip_name);
	music.AddComponent<MusicManager>();
}

void Frames(int count) {
	for (int i = 0; i < count; i++) {
		Engine.Frame(1f / 60f);
	}
}

void Print() {
	AudioSource music = MusicManager.Instance.audio_source;
	string rooms = GlobalMap.Instance ? GlobalMap.Instance.level_rooms.Count(room => room.activeSelf) + " of " + GlobalMap.Instance.level_rooms.Count : "none";
	Console.WriteLine($"{SceneManager.GetActiveScene().name}: music {music.clip.name}, volume {music.volume:0.00}, at {music.time:0.00}s; open rooms: {rooms}");
}
