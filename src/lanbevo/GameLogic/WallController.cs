using UnityEngine;

namespace lanbevo.GameLogic
{
    /// <summary>
    /// Has no members.
    /// </summary>
    public class WallController : MonoBehaviour
    {
    }
}
