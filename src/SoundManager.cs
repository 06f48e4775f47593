using System;
using UnityEngine;

/// <summary>
/// The shared player: the game's music and sound clips, kept across scene loads.
/// </summary>
public class SoundManager : MonoBehaviour {

	public static SoundManager Instance = null;

	public float volume_music = 1f;
	public AudioClip[] music_clips;
	public AudioClip[] sound_clips;

	void Awake() {
		Instance = this;
		DontDestroyOnLoad(gameObject);
	}

	public AudioClip GetMusic(string name) {
		return Array.Find(music_clips, clip => clip.name == name);
	}

	public void PlaySound(string name) {
		GetComponent<AudioSource>().PlayOneShot(Array.Find(sound_clips, clip => clip.name == name));
	}
}
