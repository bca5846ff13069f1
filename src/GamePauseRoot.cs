/*
 * Pause popup that mirrors and toggles the music and sound settings held in GameData; closing it
 * resumes the game and hides the banner ad.
 */
using UnityEngine;

public class GamePauseRoot : BasePopRoot {
	public SimpleUIButton musicSwitch;
	public SimpleUIButton soundSwitch;

	/// <summary>
	/// The buttons are resynced from GameData each time the popup is shown: Normal means on,
	/// Disabled means off.
	/// </summary>
	void OnEnable() {
		Debug.Log("2020------GamePauseRoot----OnEnable");
		musicSwitch.SetState(GameData.Instance.getMusicSwitch() ? UIButtonColor.State.Normal : UIButtonColor.State.Disabled, true);
		soundSwitch.SetState(GameData.Instance.getSoundSwitch() ? UIButtonColor.State.Normal : UIButtonColor.State.Disabled, true);
	}

	public void MusicSwtich() {
		GameData.Instance.changeMusicSwitch ();
		musicSwitch.SetState (GameData.Instance.getMusicSwitch () ? UIButtonColor.State.Normal : UIButtonColor.State.Disabled, false);
		// Hover and pressed are reset to the default colour so the button shows no highlight tint
		// after a toggle.
		musicSwitch.hover = musicSwitch.defaultColor;
		musicSwitch.pressed = musicSwitch.defaultColor;
	}

	public void SoundSwtich() {
		GameData.Instance.changeSoundSwitch ();
		soundSwitch.SetState (GameData.Instance.getSoundSwitch () ? UIButtonColor.State.Normal : UIButtonColor.State.Disabled, false);
		soundSwitch.hover = soundSwitch.defaultColor;
		soundSwitch.pressed = soundSwitch.defaultColor;
	}

	public override void Close () {
		base.Close ();
		GameManager.Instance.Resume ();
		Platform.HideAdsBanner ();
	}
}
