/*
 * Keeps one music player alive across scene loads. The first instance survives, and each later one
 * placed in a new scene passes its clip name to the survivor and then destroys itself. Every frame
 * the volume eases toward the music setting scaled by volume_factor, which the Silence, HideMusic
 * and ShowMusic calls change.
 */
using UnityEngine;
using UnityEngine.SceneManagement;
using System.Collections.Generic;

public class MusicManager : MonoBehaviour {

	public static MusicManager Instance = null;
	
	[HideInInspector]
	public bool is_pause;
	[HideInInspector]
	public AudioSource audio_source;


	[HideInInspector]
	public float volume_factor;
	public static bool dont_change_music;
	static Dictionary<string, int> hr;

	void Awake() {
		audio_source = GetComponent<AudioSource>();
		audio_source.volume = 0f;
		
		volume_factor = 1f;
	}

	void Start () {
		if (Instance != null) {
			// Clips are compared by name. On a change the survivor takes the clip SoundManager
			// returns for that name and restarts at volume 0 to fade in. dont_change_music skips a
			// single switch and is reset either way.
			if (audio_source.clip.name != Instance.audio_source.clip.name && !dont_change_music) {
				Instance.audio_source.clip = SoundManager.Instance.GetMusic(audio_source.clip.name);
				Instance.audio_source.volume = 0f;
				Instance.Play ();
			}
			dont_change_music = false;
			Destroy(gameObject);
		} else {
			Instance = this;
			DontDestroyOnLoad(gameObject);
			
			audio_source.Play();
		}
	}
	
	void Update() {
		float v = 1f;
		if (SoundManager.Instance) {
			v = SoundManager.Instance.volume_music;
		}
		v *= volume_factor;
		
		float tmp_v = audio_source.volume;
		// Exponential ease toward the target. At 60 fps, with target 1 and volume 0, one frame
		// adds 1*5/60 ≈ 0.083, so the volume reaches roughly two thirds after 0.2 s.
		tmp_v += (v - tmp_v) * 5 * Time.deltaTime;
		if (tmp_v < 0) {
			tmp_v = 0;
		}
		if (tmp_v > 1) {
			tmp_v = 1;
		}
		
		audio_source.volume = tmp_v;
	}
	
	public void Pause() {
		audio_source.Pause();
		is_pause = true;
	}
	public void Play() {
		float time = 0;
		switch (SceneManager.GetActiveScene().name)
		{
			case "GlobalMap":
			time = GlobalMap.music_place_time;
			break;
			case "Level":
			time = Level.music_place_time;
			break;
		}
		
		// A positive stored time for GlobalMap or Level resumes the track at that point. Otherwise
		// the playback position is left unchanged.
		if (time > 0)
		{
			audio_source.time = time;
		}
		audio_source.Play();
		is_pause = false;
	}
	
	public void Silence(float duration) {
		HideMusic();
		
		// Each call schedules its own restore to full factor after the given number of seconds.
		Invoke("ShowMusic", duration);
	}
	public void Silence(float volume, float duration) {
		HideMusic(volume);
		
		Invoke("ShowMusic", duration);
	}
	public void ShowMusic() {
		volume_factor = 1f;
	}
	public void HideMusic() {
		volume_factor = 0f;
	}
	public void HideMusic(float volume) {
		volume_factor = volume;
	}
}
