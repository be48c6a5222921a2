/*
 * Declares an empty component with no members in the game logic namespace.
 */
using UnityEngine;

namespace lanbevo.GameLogic
{
    public class WallController : MonoBehaviour
    {
    }
}
