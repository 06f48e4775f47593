/*
 * Holds game progress as a Variables object and persists it as XML. On iOS it is stored plainly in
 * SPlayerPrefs under "save". Elsewhere it is DES-encrypted, Base64-encoded and written to save.txt
 * in the persistent data path. Instance creates and loads the singleton lazily on first use, and
 * the constructor registers each new Saver as the instance. PreSave runs before every
 * serialization and PostLoad after loading. A save that can't be read clears progress and reloads
 * the Logo scene.
 */
using System;
using System.IO;
using System.Text;
using System.Xml.Serialization;
using System.Security.Cryptography;
using UnityEngine;
using Microsoft.Win32;

public class Saver {

	private static Saver instance = null;

	[HideInInspector]
	public bool is_loaded = false;
	[HideInInspector]
	public Variables vars = new Variables();

	private static string secret_key = "SECRET_KEY_PLACEHOLDER";
	private static byte[] key = { 0x01, 0x02, 0x03, 0x04, 0x05, 0x06, 0x07, 0x08 };
	private static byte[] iv = { 0x08, 0x07, 0x06, 0x05, 0x04, 0x03, 0x02, 0x01 };

	string serialized_data = string.Empty;
	[HideInInspector]
	public string test = string.Empty;
	[HideInInspector]
	public bool is_test = false;

	public Saver() {
		instance = this;
	}

	public static Saver Instance
	{
		get
		{
			if (instance == null){
				instance = new Saver();
				instance.Load();
			}
			return instance;
		}
	}

	/// <summary>
	/// Writes the emptied state over the save. If the global map exists, its level rooms are
	/// rebuilt and reinitialised so the map matches the cleared progress.
	/// </summary>
	public void Delete() {
		vars.Clear();
		this.Save();
		if (GlobalMap.Instance) {
			GlobalMap.Instance.ClearLevelRooms();
			GlobalMap.Instance.CreateLevelRooms();
			GlobalMap.Instance.Init();
		}
	}

	string GetPath() {
		return Application.persistentDataPath + "/save.txt";
	}

	public void Save() {
		if (GlobalGame.is_ios) {
			SaveOld();
			return;
		}

		vars.PreSave();

		XmlSerializer serializer = new XmlSerializer(typeof(Variables));
		TextWriter w = new StringWriter();
		serializer.Serialize(w, vars);
		string s = w.ToString();
		s = Encrypt(s);
		string path = GetPath();
		StreamWriter writer = File.CreateText(path);
		writer.Write(s);
		writer.Close();
	}

	public void Load() {
		if (GlobalGame.is_ios) {
			LoadOld();
			return;
		}
		string path = GetPath();

		if (File.Exists(path)) {
			StreamReader reader = File.OpenText(path);
			string s = reader.ReadToEnd();
			reader.Close();
			try {
				s = Decrypt(s);
			}
			catch (System.Exception) {
				s = string.Empty;
			}
			// A save that doesn't decrypt, or decrypts to an empty string, counts as damaged, so
			// progress is cleared and the game restarts from the Logo scene.
			if (s == string.Empty) {
				Clear_and_Restart();
				return;
			}

			XmlSerializer serializer = new XmlSerializer(typeof(Variables));
			try {
				TextReader r = new StringReader(s);
				vars = (Variables)serializer.Deserialize(r);
				is_loaded = true;
				vars.PostLoad();
			}
			catch (System.Exception) {
				Clear_and_Restart();
			}
		}
		else {
			// With no save file, a Steam build reads the SPlayerPrefs copy, which restarts into
			// Logo if that key is missing too. Other builds start with cleared progress.
			if (GlobalGame.is_steam) {
				LoadOld();
			}
			else {
				vars.Clear();
			}
		}
	}

	public void SaveOld() {
		vars.PreSave();

		XmlSerializer serializer = new XmlSerializer(typeof(Variables));
		TextWriter w = new StringWriter();
		serializer.Serialize(w, vars);
		SPlayerPrefs.SetString("save", w.ToString());
		SPlayerPrefs.Save();
	}

	public void LoadOld() {
		if (SPlayerPrefs.HasKey("save")) {
			string s = SPlayerPrefs.GetString("save");
			XmlSerializer serializer = new XmlSerializer(typeof(Variables));
			try {
				TextReader r = new StringReader(s);
				vars = (Variables)serializer.Deserialize(r);
			}
			catch (System.Exception) {
				Clear_and_Restart();
			}

			if (s == string.Empty) {
				Clear_and_Restart();
			}
		}
		else {
			Clear_and_Restart();
		}

		// Unlike Load, this path marks the save as loaded and runs PostLoad even after
		// Clear_and_Restart, so is_loaded is true on cleared data too.
		is_loaded = true;
		vars.PostLoad();
	}

	private void Clear_and_Restart() {
		vars.Clear();
		SceneTools.Instance.LoadScene("Logo");
	}

	private static string Encrypt(string s)
	{
		// Encoding.Unicode gives two bytes per character, and Decrypt must use the same encoding.
		// DES pads to 8-byte blocks, so a 10-character string gives 20 bytes, then 24 encrypted
		// bytes, then 32 Base64 characters.
		byte[] inputByteArray = Encoding.Unicode.GetBytes (s);
		DES des = DES.Create ();
		MemoryStream ms = new MemoryStream ();
		CryptoStream cs = new CryptoStream (ms, des.CreateEncryptor (key, iv), CryptoStreamMode.Write);
		cs.Write (inputByteArray, 0, inputByteArray.Length);
		cs.FlushFinalBlock ();
		cs.Close ();
		return Convert.ToBase64String (ms.ToArray ());
	}

	private static string Decrypt(string s)
	{
		// Malformed Base64 or bad padding throws here, and Load treats that as a damaged save.
		byte[] inputByteArray = Convert.FromBase64String (s);
		DES des = DES.Create ();
		MemoryStream ms = new MemoryStream ();
		CryptoStream cs = new CryptoStream(ms, des.CreateDecryptor(key, iv), CryptoStreamMode.Write);
		cs.Write (inputByteArray, 0, inputByteArray.Length);
		cs.FlushFinalBlock ();
		cs.Close ();
		return Encoding.Unicode.GetString (ms.ToArray ());
	}
}
