// Stand-in for the Unity player's host side: starts the game through its [RuntimeInitializeOnLoadMethod]
// methods and runs the host commands (frames, call, down/move/up, key, show) that stubs/Player reads
// from standard input and the tests call directly.
using System;
using System.Collections.Generic;
using System.Globalization;
using System.Linq;
using System.Reflection;
using System.Text;
using UnityEngine.EventSystems;
using UnityEngine.UI;

namespace UnityEngine
{
    public static class Player
    {
        /// <summary>Exceptions the game's code threw, as Unity would log them.</summary>
        public static readonly List<string> errors = new List<string>();
        static Assembly game;
        static List<object> dragging = new List<object>();

        /// <summary>A fresh world, then the game's start methods, BeforeSceneLoad first.</summary>
        public static void Boot(Assembly gameAssembly)
        {
            World.Reset();
            errors.Clear();
            dragging.Clear();
            game = gameAssembly;
            var starts = game.GetTypes()
                .SelectMany(t => t.GetMethods(BindingFlags.Static | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly))
                .Select(m => (method: m, attribute: m.GetCustomAttribute<RuntimeInitializeOnLoadMethodAttribute>()))
                .Where(s => s.attribute != null)
                .OrderBy(s => s.attribute.loadType == RuntimeInitializeLoadType.BeforeSceneLoad ? 0 : 1);
            foreach (var start in starts.ToList())
                World.Guard(() => start.method.Invoke(null, null));
            World.FlushDestroys();
        }

        public static void Frames(int count)
        {
            for (int i = 0; i < count; i++) World.Frame();
        }

        public static void Run(string line)
        {
            string[] words = line.Split((char[])null, StringSplitOptions.RemoveEmptyEntries);
            if (words.Length == 0 || words[0].StartsWith("#")) return;
            switch (words[0])
            {
                case "frames": Frames(int.Parse(words[1])); break;
                case "call": Call(words[1], words.Length > 2 ? string.Join(" ", words.Skip(2)) : null); break;
                case "down":
                case "move":
                case "up": Pointer(words[0], float.Parse(words[1], CultureInfo.InvariantCulture), float.Parse(words[2], CultureInfo.InvariantCulture)); break;
                case "key": Input.pendingKeys.Add((KeyCode)Enum.Parse(typeof(KeyCode), words[1], true)); break;
                case "show": Console.Write(Show()); break;
                default: Console.WriteLine("Unknown command: " + words[0]); break;
            }
            World.FlushDestroys();
        }

        /// <summary>A click: a public method, static, or on the n-th active component of the type in hierarchy order,
        /// refused where the object and its children hold Selectables and none is active and interactable.</summary>
        static void Call(string target, string argument)
        {
            int dot = target.LastIndexOf('.');
            string[] typeAndIndex = target.Substring(0, dot).Split('#');
            string methodName = target.Substring(dot + 1);
            int index = typeAndIndex.Length > 1 ? int.Parse(typeAndIndex[1]) : 0;
            Type type = game.GetType(typeAndIndex[0]) ?? game.GetTypes().FirstOrDefault(t => t.Name == typeAndIndex[0]);
            MethodInfo method = type?.GetMethods(BindingFlags.Public | BindingFlags.Static | BindingFlags.Instance)
                .FirstOrDefault(m => m.Name == methodName && m.GetParameters().Length == (argument == null ? 0 : 1));
            if (method == null)
            {
                Console.WriteLine("No public method " + target);
                return;
            }
            object[] args = argument == null ? new object[0] : new[] { Convert(argument, method.GetParameters()[0].ParameterType) };
            object instance = null;
            if (!method.IsStatic)
            {
                instance = World.Hierarchy(true).SelectMany(go => go.components).Where(type.IsInstanceOfType).ElementAtOrDefault(index);
                if (instance == null)
                {
                    Console.WriteLine("No active " + type.Name + " #" + index);
                    return;
                }
                var selectables = World.Below(((Component)instance).gameObject).SelectMany(go => go.components.OfType<Selectable>()).ToList();
                if (selectables.Count > 0 && !selectables.Any(s => s.interactable && s.gameObject.activeInHierarchy))
                {
                    Console.WriteLine(type.Name + " #" + index + ": no button on screen, not called");
                    return;
                }
            }
            World.Guard(() => method.Invoke(instance, args));
        }

        static object Convert(string value, Type type) =>
            type.IsEnum ? Enum.Parse(type, value) : System.Convert.ChangeType(value, type, CultureInfo.InvariantCulture);

        /// <summary>The pointer in screen pixels: mouse messages to every active behaviour, drag messages to the handlers.</summary>
        static void Pointer(string action, float x, float y)
        {
            Input.mousePosition = new Vector3(x, y, 0);
            var active = World.Hierarchy(true).SelectMany(go => go.components).OfType<MonoBehaviour>().Where(b => b.enabled).ToList();
            var eventData = new PointerEventData();
            if (action == "down")
            {
                // Every enabled behaviour in the active hierarchy gets OnMouseDown wherever the
                // pointer is, unlike Unity, which sends it only to the object whose collider is
                // under the mouse.
                foreach (MonoBehaviour behaviour in active) World.Send(behaviour, "OnMouseDown");
                // Every active begin-drag handler starts a drag, whereas Unity's EventSystem picks
                // the object under the pointer by raycast.
                dragging = active.OfType<IBeginDragHandler>().Cast<object>().ToList();
                foreach (IBeginDragHandler handler in dragging) World.Guard(() => handler.OnBeginDrag(eventData));
            }
            else if (action == "move")
            {
                foreach (IDragHandler handler in dragging.OfType<IDragHandler>())
                    if (!((Object)handler).destroyed) World.Guard(() => handler.OnDrag(eventData));
            }
            else
            {
                // OnMouseUp goes to every active behaviour at release, while Unity sends it to the
                // object that got OnMouseDown.
                foreach (MonoBehaviour behaviour in active) World.Send(behaviour, "OnMouseUp");
                foreach (IEndDragHandler handler in dragging.OfType<IEndDragHandler>())
                    if (!((Object)handler).destroyed) World.Guard(() => handler.OnEndDrag(eventData));
                dragging.Clear();
            }
        }

        /// <summary>What the screen and speakers give: the active hierarchy, one object a line, with its Text, Image, sprite, animation,
        /// playing sound and a Selectable that is not interactable.</summary>
        public static string Show()
        {
            var text = new StringBuilder();
            foreach (GameObject go in World.Hierarchy(true))
            {
                Image image = go.GetComponent<Image>();
                if (image != null && !image.enabled) continue;
                int depth = 0;
                for (Transform t = go.transform.parent; t != null; t = t.parent) depth++;
                text.Append(new string(' ', depth * 2)).Append(go.name);
                Text label = go.GetComponent<Text>();
                if (label != null) text.Append(" \"").Append(label.text).Append('"');
                if (image?.sprite != null) text.Append(" sprite ").Append(image.sprite.name);
                if (image != null && image.fillAmount < 1) text.Append(" fill ").Append(Number(image.fillAmount));
                SpriteRenderer renderer = go.GetComponent<SpriteRenderer>();
                if (renderer?.sprite != null)
                    text.Append(" sprite ").Append(renderer.sprite.name).Append(" at ").Append(Number(go.transform.position.x)).Append(' ').Append(Number(go.transform.position.y));
                if (go.GetComponent<Spine.Unity.SkeletonGraphic>()?.AnimationState.tracks.TryGetValue(0, out var track) == true)
                    text.Append(" animation ").Append(track.animation);
                foreach (AudioSource source in go.components.OfType<AudioSource>().Where(s => s.isPlaying))
                    text.Append(" playing ").Append(source.clip.name).Append(" volume ").Append(Number(source.volume));
                Selectable selectable = go.GetComponent<Selectable>();
                if (selectable != null && !selectable.interactable) text.Append(" (not interactable)");
                text.AppendLine();
            }
            return text.ToString();
        }

        static string Number(float value) => (Math.Round(value, 2) + 0.0).ToString("0.00", CultureInfo.InvariantCulture);
    }
}
