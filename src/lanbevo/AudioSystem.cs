using UnityEngine;

namespace lanbevo
{
	/// <summary>
	/// Music runs on the ambients sources so two can crossfade; sounds is a fixed set of one-shot
	/// sources.
	/// </summary>
	public class AudioSystem : MonoBehaviour 
	{
		[System.Serializable]
		class AmbientTransitor
		{
			public AudioSource ambient;
			public float transitionTimer;
		}


		public static AudioSystem instance;
		[SerializeField] private AmbientTransitor[] ambients;
		[SerializeField] private AudioSource[] sounds;
		public AudioClip mainMenuMusic;
		public AudioClip gamePlayMusic;
		public AudioClip pauseMusic;
		public AudioClip winMusic;
		public AudioClip loseMusic;

		float _ambientTransitionSpeed = 1;

		float volumeMulMusic = 1;
		float volumeMulSound = 1;

		/// <summary>
		/// Runs before scene load, so instance is set only once the prefab's Awake runs.
		/// </summary>
		public static void Init()
		{
			GameObject obj = Instantiate(Resources.Load<GameObject>("Prefabs/AudioSystem"));
			DontDestroyOnLoad(obj);
			Debug.Log ("AudioSystem Init");
		}

		void Awake()
		{
			instance = this;
		}

		/// <summary>
		/// Needs ProfileSystem loaded first; SystemInitializator orders this.
		/// </summary>
		void Start ()
		{
			SetVolumeMusic(ProfileSystem.profile.musicVolume);
			SetVolumeSound(ProfileSystem.profile.soundVolume);
		}
	
		void Update () 
		{
			for(int i = 0; i < ambients.Length; i++)
			{
				AmbientTransitor ambient = ambients[i];
				// During a fade the incoming source rises and all others fall by speed per
				// second, scaled by deltaTime.
				if(ambient.transitionTimer > 0)
				{
					ambient.transitionTimer-= Time.deltaTime;
					ambient.ambient.volume+=_ambientTransitionSpeed*Time.deltaTime;
					ChangeAmbientsVolume(i);
					if(ambient.transitionTimer <= 0)
					{
						// When the timer expires the other sources stop and reset their volume to
						// 1, not the music multiplier.
						StopOtherAmbients(i);
					}
				}
			}
		}

		void ChangeAmbientsVolume(int ignoreIndex)
		{
			for(int i = 0; i < ambients.Length; i++)
			{
				if(i != ignoreIndex)
				{
					ambients[i].ambient.volume-=_ambientTransitionSpeed*Time.deltaTime;
				}
			}
		}

		void StopOtherAmbients(int ignoreIndex)
		{
			for(int i = 0; i < ambients.Length; i++)
			{
				if(i != ignoreIndex)
				{
					ambients[i].transitionTimer = 0;
					ambients[i].ambient.volume = 1;
					ambients[i].ambient.Stop();
				}
			}
		}

		/// <summary>
		/// With no transition, all sources stop, any fade ends and source 0 plays at the music
		/// volume. Otherwise the first source that is neither fading nor playing takes the clip; if
		/// there is none the call does nothing.
		/// </summary>
		public void PlayAmbient(AudioClip clip, bool loop = true, float transitionTime = 0)
		{
			if(transitionTime <= 0)
			{
				for(int i = 0; i < ambients.Length;i++)
				{
					ambients[i].transitionTimer = 0;
					ambients[i].ambient.Stop();
				}
				ambients[0].ambient.loop = loop;
				ambients[0].ambient.clip = clip;
				ambients[0].ambient.volume = volumeMulMusic;
				ambients[0].ambient.Play();
			}
			else
			{
				for(int i =0; i < ambients.Length; i++)
				{
					AmbientTransitor ambient = ambients[i];
					if(ambient.transitionTimer <= 0 && !ambient.ambient.isPlaying)
					{
						ambient.transitionTimer = transitionTime;
						// Speed is shared, so a newer fade changes the rate of one already
						// running; the incoming source rises to the music volume.
						_ambientTransitionSpeed = volumeMulMusic/transitionTime;
	
						ambient.ambient.loop = loop;
						ambient.ambient.volume = 0;
						ambient.ambient.clip = clip;
						ambient.ambient.Play();
						break;
					}
				} 
			}
		}

		/// <summary>
		/// Uses the first source not playing; when all are busy the sound is dropped.
		/// </summary>
		public void PlaySound(AudioClip clip, float volume = 1)
		{
			for(int i = 0; i < sounds.Length;i++)
			{
				AudioSource sound = sounds[i];
				if(!sound.isPlaying)
				{
					sound.volume = volume*volumeMulSound;
					sound.clip = clip;
					sound.Play();
					Debug.Log("Play sound = "+clip);
					break;
				}
			}
		}

		public void PauseMusic(AudioClip clip)
		{
			
		}

		/// <summary>
		/// Sets every source to the raw value, discarding per-sound volumes until the next
		/// PlaySound.
		/// </summary>
		public void SetVolumeSound(float value)
		{
			volumeMulSound = value;
			for(int i = 0; i < sounds.Length; i++)
			{
				sounds[i].volume = value;
			}
		}

		public void SetVolumeMusic(float value)
		{
			volumeMulMusic = value;
			for(int i = 0; i < ambients.Length; i++)
			{
				ambients[i].ambient.volume = value;
			}
		}

		public void StopAmbients()
		{
			for(int i = 0; i < ambients.Length; i++)
			{
				ambients[i].ambient.Stop();
			}
		}
	}	
}
