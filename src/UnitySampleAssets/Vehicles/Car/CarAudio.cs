using UnityEngine;

namespace UnitySampleAssets.Vehicles.Car
{
    /// <summary>
    /// Engine and gear-shift sound for PlayerControl2. Gear comes from rpm against the viteze
    /// thresholds, and each upshift plays Turbo once.
    /// </summary>
    public class CarAudio : MonoBehaviour
    {
        public enum EngineAudioOptions
        {
            Simple,
            FourChannel
        }
 
        public PlayerControl2 carController;
        public AudioClip Turbo;
        public AudioClip lowAccelClip;           // Audio clip for low acceleration.
        public AudioClip lowDecelClip;           // Audio clip for low deceleration.
        public AudioClip highAccelClip;          // Audio clip for high acceleration.
        public AudioClip highDecelClip;          // Audio clip for high deceleration.

        public float pitchMultiplier = 1f;       // Used for altering the pitch of audio clips.
        public float lowPitchMin = 1f;           // The lowest possible pitch for the low sounds.
        public float lowPitchMax = 6f;           // The highest possible pitch for the low sounds.
        public float highPitchMultiplier = 0.25f;// Used for altering the pitch of high sounds.
        public float maxRolloffDistance = 500;   // The maximum distance where rollof starts to take place.
        public float dopplerLevel = 1;           // The mount of doppler effect used in the audio.
        public bool useDoppler = true;           // Toggle for using doppler.
		public EngineAudioOptions engineSoundStyle = EngineAudioOptions.FourChannel;      // Set the default audio options to be four channel
        
 
        private AudioSource lowAccel;            // Source for the low acceleration sounds.
        private AudioSource lowDecel;            // Source for the low deceleration sounds.
        public AudioSource highAccel;           // Source for the high acceleration sounds.
        private AudioSource highDecel;           // Source for the high deceleration sounds.
        private bool startedSound;               // flag for knowing if we have started sounds.
		private float[] viteze;
		private float VITEZA;
		private float rpm;
		private int gear;
		public AudioSource TurboSource;

        // Use this for initialization
        private void Start()
        {
			viteze = carController.viteze;
			TurboSource = gameObject.AddComponent<AudioSource>();
			TurboSource.clip = Turbo;
			TurboSource.loop = false;
			TurboSource.playOnAwake = false;
			TurboSource.bypassEffects = true;
			TurboSource.bypassReverbZones = true;
			TurboSource.bypassListenerEffects = true;
			// Half the stored sound setting. Priority 5 ranks near the top, since lower numbers
			// win in Unity.
			TurboSource.volume = PlayerPrefs.GetFloat("Sound")/2;
			TurboSource.priority = 5;
			carController.audioCarScript = this;
        }

        private void StartSound()
        {
            // get the engine ready to fire up.

            // setup the simple audio source
            highAccel = SetUpEngineAudioSource(highAccelClip);

            // if we have more than simple audio, set up the other sources.
			if (engineSoundStyle == EngineAudioOptions.FourChannel)
            {
                lowAccel = SetUpEngineAudioSource(lowAccelClip);
                lowDecel = SetUpEngineAudioSource(lowDecelClip);
                highDecel = SetUpEngineAudioSource(highDecelClip);
            }

            // flag that we have started the sounds playing.
            startedSound = true;
        }


        /// <summary>
        /// Removes every AudioSource on this object, TurboSource included, not only the engine
        /// sources.
        /// </summary>
        private void StopSound()
        {
            //Destroy all audio sources on this object:
            foreach (var source in GetComponents<AudioSource>())
            {
                Destroy(source);
            }

            startedSound = false;
        }

		/// <summary>
		/// With ascending viteze such as 10,20,30,40,50, rpm 25 gives gear 2. A value on a shared
		/// bound takes the higher gear, so rpm 20 gives 2. rpm exactly viteze[4] matches no band
		/// and keeps the previous gear.
		/// </summary>
		private void ChangeGear ()
		{
			int previousGear;

			previousGear = gear;
			rpm = carController.rpm;
			if (rpm <viteze[0]) 
			{
				gear = 0;
			}
			if (rpm >= viteze[0] && rpm <= viteze[1]) 
			{
				gear = 1;
			}
			if (rpm >= viteze[1] && rpm <= viteze[2]) 
			{
				gear = 2;
			}
			if (rpm >= viteze[2] && rpm <= viteze[3]) 
			{
				gear = 3;
			}
			if (rpm >= viteze[3] && rpm < viteze[4]) 
			{
				gear = 4;
			}
			if (rpm > viteze[4]) 
			{
				gear = 5;
			}

			// Only a rise in gear plays Turbo. Downshifts are silent.
			if (previousGear < gear) 
			{
				TurboSource.Play ();
			}
		}

        private void Update()
        {
			ChangeGear ();

            // Sources are created on the first Update, after Start has taken viteze.
            if (!startedSound)
            {
                // if we havent started the engine sounds, start them:
                StartSound();
            }

            if (startedSound)
            {

				// rpm over the current gear's threshold plus 0.8. rpm 25 in gear 2 with threshold
				// 30 gives about 1.63. Gear 5 uses the last threshold. A zero threshold divides by zero.
				float pitch = carController.rpm /viteze[Mathf.Min(gear, viteze.Length - 1)] + 0.8f;
				// Pitch and distances change only in Simple style. In FourChannel the sources keep
				// their default pitch.
				if (engineSoundStyle == EngineAudioOptions.Simple)
                {
					highAccel.pitch = pitch;
					highAccel.dopplerLevel = useDoppler ? dopplerLevel : 0;
					highAccel.minDistance = 50;
					highAccel.maxDistance = 100;
                }
            }
        }


        // sets up and adds new audio source to the gane object
        private AudioSource SetUpEngineAudioSource(AudioClip clip)
        {
            // create the new audio source component on the game object and set up its properties
            AudioSource source = gameObject.AddComponent<AudioSource>();
            source.clip = clip;
			// 0.3 of the stored setting, read once when the source is created.
			source.volume = PlayerPrefs.GetFloat("Sound") * 0.3f;
            source.loop = true;

            // start the clip from a random point
            source.rolloffMode = AudioRolloffMode.Linear;
			// A random start offset keeps engines out of phase. clip must not be null here.
			source.time = Random.Range(0f, clip.length);
            source.Play();
			source.minDistance = 5f;
            source.maxDistance = maxRolloffDistance;
            source.dopplerLevel = 0;
			// Fully 3D, so the linear rolloff from 5 to maxRolloffDistance applies.
			source.spatialBlend = 1;
            return source;
        }


        // unclamped versions of Lerp and Inverse Lerp, to allow value to exceed the from-to range
        private float ULerp(float from, float to, float value)
        {
            // from 0 to 10 with value 1.5 gives 15.
            return (1.0f - value) * from + value * to;
        }


        private float UInverseLerp(float from, float to, float value)
        {
            // value 15 between 0 and 10 gives 1.5. Equal from and to divides by zero.
            return (value - from) / (to - from);
        }
    }
}
