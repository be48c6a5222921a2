/*
 * Empty MonoBehaviour with no fields or methods, so attaching it adds no behaviour.
 */
using UnityEngine;

namespace Fabric.Internal {
    public class FabricInit : MonoBehaviour {
    }
}
