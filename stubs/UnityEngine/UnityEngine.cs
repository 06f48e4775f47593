// A plain stand-in for the parts of the Unity engine that the game's scripts call, since Unity can't
// run here. It draws nothing and plays no sound; Engine.Frame does the part of the engine's loop.
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Reflection;

namespace UnityEngine {
	public class Object {
		public string name;
		bool destroyed;

		public static implicit operator bool(Object obj) {
			return (object)obj != null && !obj.destroyed;
		}

		/// <summary>
		/// A GameObject takes its components with it, and a MonoBehaviour's OnDestroy runs.
		/// </summary>
		public static void Destroy(Object obj) {
			if (obj is GameObject game_object) {
				GameObject.all.Remove(game_object);
				foreach (Component component in game_object.components) {
					Destroy(component);
				}
			}
			obj.destroyed = true;
			(obj as MonoBehaviour)?.Send("OnDestroy");
		}

		public static void DontDestroyOnLoad(Object target) {
			((GameObject)target).kept = true;
		}
	}

	public class GameObject : Object {
		internal static List<GameObject> all = new List<GameObject>();
		internal List<Component> components = new List<Component>();
		internal bool kept;
		public bool activeSelf { get; private set; } = true;

		public GameObject(string name) {
			this.name = name;
			all.Add(this);
		}

		public T AddComponent<T>() where T : Component, new() {
			T component = new T { gameObject = this, name = name };
			components.Add(component);
			(component as MonoBehaviour)?.Send("Awake");
			return component;
		}

		public T GetComponent<T>() {
			return components.OfType<T>().FirstOrDefault();
		}

		public void SetActive(bool value) {
			activeSelf = value;
		}
	}

	public class Component : Object {
		public GameObject gameObject;

		public T GetComponent<T>() {
			return gameObject.GetComponent<T>();
		}
	}

	public class MonoBehaviour : Component {
		internal bool started;
		List<(string method, float time)> invokes = new List<(string, float)>();

		public void Invoke(string method, float delay) {
			invokes.Add((method, Time.time + delay));
		}

		internal void RunDueInvokes() {
			foreach (var due in invokes.Where(invoke => invoke.time <= Time.time).ToList()) {
				invokes.Remove(due);
				Send(due.method);
			}
		}

		internal void Send(string method) {
			BindingFlags flags = BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic;
			GetType().GetMethod(method, flags, Type.EmptyTypes)?.Invoke(this, null);
		}
	}

	public static class Engine {
		/// <summary>
		/// One frame of the engine's loop: Start once before a behaviour's first Update, then Update,
		/// then its due Invokes; playing sources move on by the frame's time.
		/// </summary>
		public static void Frame(float delta_time) {
			Time.deltaTime = delta_time;
			Time.time += delta_time;
			foreach (MonoBehaviour behaviour in Live<MonoBehaviour>().Where(b => !b.started)) {
				behaviour.started = true;
				if (behaviour) behaviour.Send("Start");
			}
			foreach (MonoBehaviour behaviour in Live<MonoBehaviour>()) {
				if (behaviour) behaviour.Send("Update");
				if (behaviour) behaviour.RunDueInvokes();
			}
			foreach (AudioSource source in Live<AudioSource>().Where(s => s.isPlaying)) {
				source.time += delta_time;
			}
		}

		static List<T> Live<T>() {
			return GameObject.all.SelectMany(g => g.components.OfType<T>()).ToList();
		}
	}

	public class AudioClip : Object {
		public AudioClip(string name) {
			this.name = name;
		}
	}

	public class AudioSource : Component {
		AudioClip current_clip;
		public float volume = 1f;
		public float time;
		public bool isPlaying { get; private set; }

		/// <summary>
		/// A new clip starts at its beginning.
		/// </summary>
		public AudioClip clip {
			get { return current_clip; }
			set { current_clip = value; time = 0; }
		}

		public void Play() {
			isPlaying = true;
		}

		public void Pause() {
			isPlaying = false;
		}

		public void PlayOneShot(AudioClip clip) {
			Console.WriteLine("sound " + clip.name);
		}
	}

	public static class Time {
		public static float deltaTime;
		public static float time;
	}

	public static class Application {
		static string data_path;

		/// <summary>
		/// The user's own data folder, outside the checkout, unless tests point it elsewhere.
		/// </summary>
		public static string persistentDataPath {
			get {
				data_path ??= Path.Combine(Environment.GetFolderPath(Environment.SpecialFolder.LocalApplicationData), "unity-game");
				Directory.CreateDirectory(data_path);
				return data_path;
			}
			set { data_path = value; }
		}
	}

	public class HideInInspector : Attribute {
	}

	/// <summary>
	/// Kept in memory only.
	/// </summary>
	public static class PlayerPrefs {
		static Dictionary<string, string> values = new Dictionary<string, string>();

		public static bool HasKey(string key) {
			return values.ContainsKey(key);
		}

		public static string GetString(string key) {
			return values.GetValueOrDefault(key, "");
		}

		public static void SetString(string key, string value) {
			values[key] = value;
		}

		public static void Save() {
		}

		public static void DeleteAll() {
			values.Clear();
		}
	}
}

namespace UnityEngine.SceneManagement {
	public struct Scene {
		public string name;
	}

	public static class SceneManager {
		static Scene active_scene = new Scene { name = "" };

		public static Scene GetActiveScene() {
			return active_scene;
		}

		/// <summary>
		/// Every object not kept by DontDestroyOnLoad is destroyed.
		/// </summary>
		public static void LoadScene(string name) {
			foreach (GameObject game_object in GameObject.all.Where(g => !g.kept).ToList()) {
				Object.Destroy(game_object);
			}
			active_scene.name = name;
		}
	}
}
