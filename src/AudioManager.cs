using UnityEngine;

/// <summary>
/// Plays the music, silent while the music switch is off, and the sounds while the sound switch is
/// on.
/// </summary>
public class AudioManager : MonoSingleton<AudioManager> {
	private AudioSource music;
	private AudioSource sound;

	void Awake () {
		music = gameObject.AddComponent<AudioSource> ();
		music.loop = true;
		sound = gameObject.AddComponent<AudioSource> ();
	}

	void Update () {
		music.mute = !GameData.Instance.getMusicSwitch ();
	}

	public void PlayMusic (AudioClip clip) {
		Update ();
		if (music.clip != clip) {
			music.clip = clip;
			music.Play ();
		}
	}

	public void PlaySound (AudioClip clip) {
		if (GameData.Instance.getSoundSwitch ()) {
			sound.PlayOneShot (clip);
		}
	}
}
