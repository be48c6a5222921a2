/*
 * Holds one line renderer that other code shows, hides and positions through the static instance,
 * set by the most recently awakened manager.
 */
using UnityEngine;

namespace lanbevo.GameLogic {
    public class EffectsManager : MonoBehaviour {
        private static EffectsManager _instance;
        public static EffectsManager instance { get { return _instance; } }
        [SerializeField] private LineRenderer _lineRenderer;

        private void Awake() {
            _instance = this;
            EnableLine(false);
        }

        public void EnableLine(bool state) {
            _lineRenderer.enabled = state;

        }

        /// <summary>
        /// Only the first two points of the line are set.
        /// </summary>
        public void SetupLine(Vector3 startPos, Vector3 endPos) {
            _lineRenderer.SetPosition(0, startPos);
            _lineRenderer.SetPosition(1, endPos);
        }



    }
}
