/*
 * Wraps SceneManager.LoadScene behind one shared static instance.
 */
using UnityEngine.SceneManagement;

public class SceneTools {

	public static SceneTools Instance = new SceneTools();

	public void LoadScene(string name) {
		SceneManager.LoadScene(name);
	}
}
