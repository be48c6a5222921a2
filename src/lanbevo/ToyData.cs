/*
 * Asset describing one toy: its type, its colour and its sprite.
 */
using UnityEngine;

namespace lanbevo {
    [CreateAssetMenu(menuName = "Data/ToyData")]
    public class ToyData : ScriptableObject {
        public ToyType type;
        public ColorType color;
        public Sprite sprite;
    }
}
