using UnityEngine;

namespace lanbevo {
    public class AudioPlayerScript : MonoBehaviour {
        [SerializeField] AudioClip clip;
        [SerializeField] float volume = 1f;
        [SerializeField] float transitionDuration = 1f;

        /// <summary>
        /// Both calls forward the serialized clip to the shared AudioSystem, a sound with its volume
        /// and an ambient with its transition duration.
        /// </summary>
        public void PlaySound() {
            AudioSystem.instance.PlaySound(clip, volume);
        }

        public void PlayAmbient() {
            AudioSystem.instance.PlayAmbient(clip, true, transitionDuration);
        }

    }
}
