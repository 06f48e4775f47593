/*
 * Checks where Saver keeps stars and what a load does with a good, damaged or missing save. Each
 * test starts in a GlobalMap scene with a fresh data folder and empty prefs, so the active scene
 * name shows whether a load sent the game back to Logo.
 */
using System.IO;
using System.Linq;
using UnityEngine;
using UnityEngine.SceneManagement;
using Xunit;

public class ProgressTests {
	public ProgressTests() {
		TestScene.New("GlobalMap");
	}

	static string SavePath() {
		return Path.Combine(Application.persistentDataPath, "save.txt");
	}

	/// <summary>
	/// Loads into a new Saver rather than the one that saved.
	/// </summary>
	static Saver Loaded() {
		Saver saver = new Saver();
		saver.Load();
		return saver;
	}

	[Fact]
	public void SavedStarsLoadBackFromTheEncryptedFile() {
		Saver saver = new Saver();
		saver.vars.stars[2] = 3;
		saver.Save();
		// Plain XmlSerializer text always holds a '<', so the file may hold none.
		Assert.DoesNotContain("<", File.ReadAllText(SavePath()));
		Assert.Equal(3, Loaded().vars.stars[2]);
		Assert.Equal("GlobalMap", SceneManager.GetActiveScene().name);
	}

	[Theory]
	[InlineData(0)]
	[InlineData(10)]
	public void DamagedSaveClearsAndRestartsAtLogo(int kept_length) {
		new Saver().Save();
		// Length 0 empties the file; 10 keeps only its first ten characters.
		File.WriteAllText(SavePath(), File.ReadAllText(SavePath()).Substring(0, kept_length));
		Assert.Empty(Loaded().vars.stars);
		Assert.Equal("Logo", SceneManager.GetActiveScene().name);
	}

	[Fact]
	public void NoFileOnSteamLoadsThePreferencesSave() {
		GlobalGame.is_ios = true;
		Saver saver = new Saver();
		saver.vars.stars[0] = 2;
		saver.Save();
		GlobalGame.is_ios = false;
		// The is_ios save wrote no file, yet this load still finds the stars.
		Assert.False(File.Exists(SavePath()));
		Assert.Equal(2, Loaded().vars.stars[0]);
		Assert.Equal("GlobalMap", SceneManager.GetActiveScene().name);

		// Emptying prefs as well leaves nothing to load, and the game goes back to Logo.
		PlayerPrefs.DeleteAll();
		Assert.Empty(Loaded().vars.stars);
		Assert.Equal("Logo", SceneManager.GetActiveScene().name);
	}

	[Fact]
	public void NoFileElsewhereStartsEmptyInPlace() {
		GlobalGame.is_steam = false;
		Assert.Empty(Loaded().vars.stars);
		Assert.Equal("GlobalMap", SceneManager.GetActiveScene().name);
	}

	[Fact]
	public void DeleteClearsSavesAndClosesTheRooms() {
		Saver saver = new Saver();
		saver.vars.stars[0] = 3;
		saver.vars.stars[1] = 1;
		GlobalMap map = new GameObject("GlobalMap").AddComponent<GlobalMap>();
		map.levels_count = 4;
		// Start runs on this frame: stars 3, 1, then none on level 2 leave rooms 0 to 2 open and
		// room 3 closed.
		Engine.Frame(0.1f);
		Assert.Equal(3, map.level_rooms.Count(room => room.activeSelf));

		saver.Delete();
		Assert.Equal(4, map.level_rooms.Count);
		// Room 0 is opened before any star is checked, so it stays open even with no stars.
		Assert.Equal(new[] { true, false, false, false }, map.level_rooms.Select(room => room.activeSelf));
		Assert.Empty(Loaded().vars.stars);
	}

	[Fact]
	public void TestSwitchStaysOnOnceTheSaverSetsIt() {
		Saver saver = new Saver();
		Assert.False(GlobalGame.is_test);
		saver.is_test = true;
		Assert.True(GlobalGame.is_test);
		saver.is_test = false;
		Assert.True(GlobalGame.is_test);
	}
}
