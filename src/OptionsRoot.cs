/*
 * Options popup that mirrors and toggles the music, sound and vibration settings stored in
 * GameData, using the Normal state for on and Disabled for off.
 */
using UnityEngine;

public class OptionsRoot : BasePopRoot {
	public SimpleUIButton musicSwitch;
	public SimpleUIButton soundSwitch;
	public SimpleUIButton vibrateSwitch;

	void OnEnable() {
		musicSwitch.SetState(GameData.Instance.getMusicSwitch() ? UIButtonColor.State.Normal : UIButtonColor.State.Disabled, true);
		soundSwitch.SetState(GameData.Instance.getSoundSwitch() ? UIButtonColor.State.Normal : UIButtonColor.State.Disabled, true);
		vibrateSwitch.SetState(GameData.Instance.getShakeSwitch() ? UIButtonColor.State.Normal : UIButtonColor.State.Disabled, true);

		// Needs a child at Panel/RateButton, which is hidden every time the popup opens.
		gameObject.transform.Find("Panel/RateButton").gameObject.SetActive(false);
	}

	public void MusicSwtich() {
		GameData.Instance.changeMusicSwitch ();
		musicSwitch.SetState (GameData.Instance.getMusicSwitch () ? UIButtonColor.State.Normal : UIButtonColor.State.Disabled, false);
		musicSwitch.hover = musicSwitch.defaultColor;
		musicSwitch.pressed = musicSwitch.defaultColor;
	}

	public void SoundSwtich() {
		GameData.Instance.changeSoundSwitch ();
		soundSwitch.SetState (GameData.Instance.getSoundSwitch () ? UIButtonColor.State.Normal : UIButtonColor.State.Disabled, false);
		soundSwitch.hover = soundSwitch.defaultColor;
		soundSwitch.pressed = soundSwitch.defaultColor;
	}

	/// <summary>
	/// Each toggle flips the stored setting and reads it back to set the button state. It then
	/// resets hover and pressed to the default colour so no highlight tint remains.
	/// </summary>
	public void VibrateSwitch() {
		GameData.Instance.changeShakeSwitch ();
		vibrateSwitch.SetState (GameData.Instance.getShakeSwitch () ? UIButtonColor.State.Normal : UIButtonColor.State.Disabled, false);
		vibrateSwitch.hover = vibrateSwitch.defaultColor;
		vibrateSwitch.pressed = vibrateSwitch.defaultColor;
	}
}
