// Stand-in for the Unity engine: audio. Nothing is heard here: AudioSource holds its settings, AudioClip is a
// (blank) clip, UnityEngine.Audio.AudioMixerGroup a mixer output that a source is routed to.
namespace UnityEngine.Audio
{
	public class AudioMixerGroup : Object
	{
	}
}

namespace UnityEngine
{
	public class AudioClip : Object
	{
	}

	public class AudioSource : Behaviour
	{
		public float volume = 1f;
		public float pitch = 1f;
		public float minDistance = 1f;
		public float maxDistance = 500f;
		public UnityEngine.Audio.AudioMixerGroup outputAudioMixerGroup;
		public AudioClip clip;
		public bool loop;

		// Plays nothing: there is no sound output here.
		public void PlayOneShot(AudioClip clip, float volumeScale = 1f)
		{
		}

		public void Play()
		{
		}
	}
}
