// Stand-in for the Unity engine: AudioClip and AudioSource (no sound is played; the source holds its clip, volume and play state).
namespace UnityEngine
{
	public sealed class AudioClip : Object
	{
		// Seconds; blank placeholders are 0 long.
		public float length { get; set; }
	}

	public sealed class AudioSource : Behaviour
	{
		[field: SerializeField] public AudioClip clip { get; set; }
		[field: SerializeField] public float volume { get; set; } = 1f;
		[field: SerializeField] public bool loop { get; set; }

		public bool isPlaying { get; private set; }

		public void Play() { isPlaying = true; }

		public void Stop() { isPlaying = false; }

		public void PlayOneShot(AudioClip clip, float volumeScale)
		{
		}
	}
}
