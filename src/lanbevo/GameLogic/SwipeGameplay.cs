/*
 * Declares an empty component in the game logic namespace.
 */
using UnityEngine;

namespace lanbevo.GameLogic
{
    public class SwipeGameplay : MonoBehaviour
    {
    }
}
