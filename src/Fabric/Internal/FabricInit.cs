using UnityEngine;

namespace Fabric.Internal {
    /// <summary>
    /// Empty component with no startup behaviour of its own.
    /// </summary>
    public class FabricInit : MonoBehaviour {
    }
}
