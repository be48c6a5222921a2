/*
 * Android implementation that asks the Java-side initializer, through a static JNI call, for the
 * list of kit methods to run.
 */
using UnityEngine;

namespace Fabric.Runtime.Internal {
    internal class AndroidImpl : Impl {
        private static readonly AndroidJavaClass FabricInitializer = new AndroidJavaClass("io.fabric.unity.android.FabricInitializer");

        public override string Initialize() {
            return FabricInitializer.CallStatic<string>("JNI_InitializeFabric");
        }
    }
}
