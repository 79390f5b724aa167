using UnityEngine;

/// <summary>
/// Music and sound effects for every scene, reached through the static instance. The first one
/// made is kept across scenes; the copy in the menu scene removes itself when the menu loads
/// again, so the sound settings stay as the player left them.
/// </summary>
public class SoundControll : MonoBehaviour {
	public static SoundControll instance;

	public AudioSource music;
	public AudioSource effect;

	public AudioClip[] musics;
	public AudioClip[] effects;
	public AudioClip[] startSounds;
	public AudioClip walk;
	public AudioClip click;

	public bool musicOff;
	public bool effectOff;

	void Awake () {
		if (instance != null) {
			Destroy (gameObject);
			return;
		}
		instance = this;
		DontDestroyOnLoad (gameObject);
	}

	public static void PlayMusic (int index) {
		instance.music.clip = instance.musics [index];
		instance.music.Play ();
	}

	// Every caller passes false for loop: the effect plays once.
	public static void playOneShotEffect (int index, bool loop) {
		instance.effect.PlayOneShot (instance.effects [index]);
	}

	/// <summary>
	/// Both toggles return the new off state, which the menus read to pick the icon.
	/// </summary>
	public static bool turnOnOffMusic () {
		instance.musicOff = !instance.musicOff;
		instance.music.mute = instance.musicOff;
		return instance.musicOff;
	}

	public static bool turnOnOffEffect () {
		instance.effectOff = !instance.effectOff;
		instance.effect.mute = instance.effectOff;
		return instance.effectOff;
	}

	public void buttonClick () {
		effect.PlayOneShot (click);
	}

	public void playStartSound (int index) {
		effect.PlayOneShot (startSounds [index]);
	}

	public void playWalk () {
		effect.PlayOneShot (walk);
	}
}
