using System.IO;
using UnityEngine;
using UnityEngine.SceneManagement;
using Xunit;

// The scripts keep static state, so tests run one at a time.
[assembly: CollectionBehavior(DisableTestParallelization = true)]

/// <summary>
/// Sets up what a test reads: a new scene with nothing kept, a fresh data folder and empty prefs.
/// </summary>
public static class TestScene {
	public static void New(string name) {
		SceneManager.LoadScene(name);
		if (MusicManager.Instance) Object.Destroy(MusicManager.Instance.gameObject);
		if (SoundManager.Instance) Object.Destroy(SoundManager.Instance.gameObject);
		MusicManager.Instance = null;
		MusicManager.dont_change_music = false;
		GlobalMap.music_place_time = 0;
		Level.music_place_time = 0;
		Application.persistentDataPath = Directory.CreateTempSubdirectory().FullName;
		PlayerPrefs.DeleteAll();
		GlobalGame.is_ios = false;
		GlobalGame.is_steam = true;
	}

	public static void Frames(float seconds) {
		for (float time = 0; time < seconds; time += 1f / 60f) {
			Engine.Frame(1f / 60f);
		}
	}
}
