/*
 * Writes a debug-level message, tagged with the kit name, to the Android system log through a JNI
 * call.
 */
using UnityEngine;

namespace Fabric.Internal.Runtime {
    public static class Utils {
        public static void Log(string kit, string message) {
            using (AndroidJavaClass androidLog = new AndroidJavaClass("android.util.Log")) {
                androidLog.CallStatic<int>("d", kit, message);
            }
        }
    }
}
