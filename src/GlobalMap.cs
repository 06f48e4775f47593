using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// The global map: one room for each level, open up to the first level with no stars yet.
/// </summary>
public class GlobalMap : MonoBehaviour {

	public static GlobalMap Instance = null;
	public static float music_place_time;

	public int levels_count;
	[HideInInspector]
	public List<GameObject> level_rooms = new List<GameObject>();

	void Awake() {
		Instance = this;
	}

	void Start() {
		CreateLevelRooms();
		Init();
	}

	void OnDestroy() {
		// Leaving the scene keeps the music's position for MusicManager.Play.
		if (MusicManager.Instance) {
			music_place_time = MusicManager.Instance.audio_source.time;
		}
	}

	public void CreateLevelRooms() {
		for (int i = 0; i < levels_count; i++) {
			level_rooms.Add(new GameObject("LevelRoom" + i));
		}
	}

	public void ClearLevelRooms() {
		foreach (GameObject room in level_rooms) {
			Destroy(room);
		}
		level_rooms.Clear();
	}

	public void Init() {
		bool open = true;
		for (int i = 0; i < level_rooms.Count; i++) {
			level_rooms[i].SetActive(open);
			if (Saver.Instance.vars.stars.GetValueOrDefault(i) == 0) {
				open = false;
			}
		}
	}
}
