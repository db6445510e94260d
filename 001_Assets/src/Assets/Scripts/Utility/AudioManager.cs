using UnityEngine;

// Plays the background music and the interface sounds through its AudioSources, and keeps the sound settings
// (mute, sounds, music and battle effects volumes) in LocalSave.
public class AudioManager : MonoBehaviour
{
	private AudioSource background_source = null;
	private AudioSource ui_source = null;

	private AudioClip background_clip = null;

	private AudioSource backgroundSource
	{
		get
		{
			if (background_source == null)
			{
				background_source = gameObject.AddComponent<AudioSource>();
				background_source.loop = true;
				applyVolumes();
			}
			return background_source;
		}
	}

	private AudioSource uiSource
	{
		get
		{
			if (ui_source == null)
			{
				ui_source = gameObject.AddComponent<AudioSource>();
				applyVolumes();
			}
			return ui_source;
		}
	}

	// LocalSave.audio_mute is 1 while the sound is on
	public bool volumeMute
	{
		get { return LocalSave.audio_mute == 0; }
	}

	public float valueFx
	{
		get { return LocalSave.audio_fx; }
	}

	public void setVolumeMute(bool is_mute)
	{
		Dbg.logFormat("AudioManager.setVolumeMute( {0} )", is_mute);

		LocalSave.audio_mute = is_mute ? 0 : 1;
		applyVolumes();

		if (!is_mute && background_clip != null && backgroundSource.clip != background_clip)
		{
			backgroundSource.clip = background_clip;
			backgroundSource.Play();
		}

		UIEventManager.muteAudio(is_mute);
	}

	public void setVolumeValue(float value)
	{
		LocalSave.audio_volume = value;
		applyVolumes();
	}

	public void setMusicValue(float value)
	{
		LocalSave.audio_music = value;
		applyVolumes();
	}

	public void setFxValue(float value)
	{
		LocalSave.audio_fx = value;
	}

	public void playBackground(SoundBackgroundId sound_background_id)
	{
		Dbg.logFormat("AudioManager.playBackground( {0} )", sound_background_id);

		background_clip = SoundHelper.getSoundBackground(sound_background_id);
		if (background_clip == null || volumeMute)
			return;

		backgroundSource.clip = background_clip;
		backgroundSource.Play();
	}

	public void playUI(SoundUIId sound_ui_id)
	{
		if (volumeMute)
			return;

		AudioClip clip = SoundHelper.getSoundUI(sound_ui_id);
		if (clip == null)
			return;

		uiSource.PlayOneShot(clip);
	}

	private void applyVolumes()
	{
		if (background_source != null)
			background_source.volume = volumeMute ? 0f : LocalSave.audio_music;

		if (ui_source != null)
			ui_source.volume = volumeMute ? 0f : LocalSave.audio_volume;
	}
}
