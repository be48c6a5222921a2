/*
 * A sock of one colour that needs count toys, each picked at random from ToysManager by that
 * colour.
 */
using UnityEngine;

namespace lanbevo.GameLogic {
    public class SockData {
        public ColorType sockType;
        public int currentCount;
        public int maxCount;
        public ToyData[] toyData;

        public SockData(int count, ColorType type) {
            sockType = type;
            currentCount = count;
            maxCount = count;
            toyData = new ToyData[count];
            for (int i = 0; i < count; i++) {
                toyData[i] = ToysManager.instance.GetRandomToyByColor(type);
            }
        }

        /// <summary>
        /// Compares by reference against the picked toys; currentCount is not consulted, so a toy
        /// that was already counted still matches.
        /// </summary>
        public bool IsCorrectToy(ToyData toy) {
            for (int i = 0; i < toyData.Length; i++) {
                if (toyData[i] == toy)
                    return true;
            }
            return false;
        }
    }
}
