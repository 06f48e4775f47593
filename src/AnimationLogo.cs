/*
 * Two public methods each pass a fixed sound name to Level.PlaySound.
 */
using UnityEngine;

public class AnimationLogo : MonoBehaviour {
	public void PlaySoundPickUp()
	{
		Level.PlaySound("8bitPickUp");
	}
	public void PlaySoundLevelUp()
	{
		Level.PlaySound("8bitLevelUp");
	}
}
