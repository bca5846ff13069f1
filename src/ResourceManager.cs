/*
 * Audio clips, one public field each, which Scene.Game fills by field name.
 */
using UnityEngine;

public class ResourceManager : MonoSingleton<ResourceManager> {
	public AudioClip music_menu_bgm;
	public AudioClip sound_gem;
	public AudioClip sound_button1;
}
