/*
 * Starts the kits that the platform layer lists. The static constructor picks the platform
 * implementation once. Initialize then asks it for a comma-separated list of "Class.Method" names.
 * Each name is resolved by reflection and invoked on a fresh instance, and names whose class or
 * method cannot be found are skipped silently.
 */
using System;
using System.Reflection;
using UnityEngine;

namespace Fabric.Runtime {
    public class Fabric {
        private static readonly global::Fabric.Runtime.Internal.Impl impl;

        static Fabric() {
            impl = global::Fabric.Runtime.Internal.Impl.Make();
        }

        public static void Initialize() {
            string kitMethods = impl.Initialize();
            if (string.IsNullOrEmpty(kitMethods)) {
                return;
            }
            string[] methods = kitMethods.Split(new char[] { ',' });
            foreach (string method in methods) {
                Initialize(method);
            }
        }

        internal static void Initialize(string kitMethod) {
            // For "A.B.Start", className becomes "A.B" and methodName becomes "Start".
            int lastDot = kitMethod.LastIndexOf('.');
            string className = kitMethod.Substring(0, lastDot);
            string methodName = kitMethod.Substring(lastDot + 1);
            Type type = Type.GetType(className);
            if (type == null) {
                return;
            }
            MethodInfo method = type.GetMethod(methodName, BindingFlags.Static | BindingFlags.Public | BindingFlags.NonPublic);
            if (method == null) {
                return;
            }
            // ScriptableObject types must be made through CreateInstance; any other type needs a
            // public parameterless constructor for Activator.
            object instance = typeof(ScriptableObject).IsAssignableFrom(type) ? ScriptableObject.CreateInstance(type) : Activator.CreateInstance(type);
            if (instance == null) {
                return;
            }
            method.Invoke(instance, new object[0]);
        }
    }
}
