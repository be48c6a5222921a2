using UnityEngine;

namespace lanbevo {
    public class AudioPlayerScript : MonoBehaviour {
        [SerializeField] AudioClip clip;
        [SerializeField] float volume = 1f;
        [SerializeField] float transitionDuration = 1f;

        /// <summary>
        /// Both calls forward the serialized clip and transition duration to the shared
        /// AudioSystem.
        /// </summary>
        public void PlaySound() {
            AudioSystem.instance.PlaySound(clip, transitionDuration);
        }

        public void PlayAmbient() {
            AudioSystem.instance.PlayAmbient(clip, true, transitionDuration);
        }

    }
}
