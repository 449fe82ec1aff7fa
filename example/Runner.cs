/*
 * Drives a loaded scene from text commands. Load resets the Stage and builds the named scene.
 * Execute turns each line into frames, input or a reflective call. Frames advances the Stage by a
 * fixed step and, after each step, prints the UI Texts whose text is new or changed. Click and
 * Inspect find active objects by name and read their components through reflection, with Format
 * turning values into text.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Globalization;
using System.Linq;
using System.Reflection;
using Framework.StatSystem;
using UnityEngine;
using UnityEngine.UI;

namespace Example
{
    /// <summary>
    /// Does the engine's part: loads a scene, turns typed commands into input and frames, and shows
    /// what the console and the screen would show.
    /// </summary>
    public static class Runner
    {
        /// <summary>
        /// Fixed seconds per frame: 50 frames make one simulated second, so "frames 50" advances
        /// the scene by 1.0 s.
        /// </summary>
        public const float FrameTime = 0.02f;

        /// <summary>
        /// The screen as the last frame left it: each shown UI Text and its text.
        /// </summary>
        static Dictionary<Text, string> screen = new Dictionary<Text, string>();

        public static void Load(string scene)
        {
            // The screen record is cleared along with the Stage, so texts from an earlier scene
            // cannot hold back the new scene's first prints. An unknown name throws only after
            // both are cleared.
            Stage.Reset();
            screen.Clear();
            switch (scene)
            {
                case "village": VillageScene.Build(); break;
                case "framework": FrameworkScene.Build(); break;
                default: throw new ArgumentException("Unknown scene: " + scene + " (village or framework)");
            }
        }

        public static void Frames(int count)
        {
            for (int i = 0; i < count; i++)
            {
                Stage.Frame(FrameTime);
                // Runs after every single frame, so "frames 3" can print up to three times.
                ShowScreen();
            }
        }

        /// <summary>
        /// Prints each UI Text that came into view or changed its text during the frame.
        /// </summary>
        static void ShowScreen()
        {
            // Rebuilt every frame from the Texts found now. A Text missing from one search is
            // forgotten and prints again when it returns, even with the same text. An empty text
            // is still recorded, so a change from empty to any text prints.
            Dictionary<Text, string> shown = new Dictionary<Text, string>();
            foreach (Text text in UnityEngine.Object.FindObjectsOfType<Text>())
            {
                // An empty text shows nothing.
                if (text.text != "" && (!screen.TryGetValue(text, out string before) || before != text.text))
                {
                    Console.WriteLine("[" + text.gameObject.name + "] " + text.text);
                }
                shown[text] = text.text;
            }
            screen = shown;
        }

        public static void Execute(string line)
        {
            // Empty entries are dropped so repeated spaces make no empty words; a blank line, or
            // one whose first word starts with #, is skipped.
            string[] words = line.Split(' ', StringSplitOptions.RemoveEmptyEntries);
            if (words.Length == 0 || words[0].StartsWith("#"))
            {
                return;
            }

            switch (words[0])
            {
                case "frames":
                    Frames(int.Parse(words[1], CultureInfo.InvariantCulture));
                    break;
                case "axis":
                    // The last word is the value and everything between is the axis name, so "axis
                    // Mouse X 0.5" sets "Mouse X" to 0.5. Invariant culture makes "0.5" parse the
                    // same under any locale.
                    Input.SetAxis(string.Join(" ", words, 1, words.Length - 2), float.Parse(words[words.Length - 1], CultureInfo.InvariantCulture));
                    break;
                case "key":
                    // The key name must match a KeyCode member, case included. One frame then runs
                    // so the press reaches the scene without a separate frames command.
                    Input.PressKey(Enum.Parse<KeyCode>(words[1]));
                    Frames(1);
                    break;
                case "button":
                    Input.PressButton(words[1]);
                    Frames(1);
                    break;
                case "click":
                    Click(string.Join(" ", words, 1, words.Length - 2), words[words.Length - 1]);
                    break;
                case "inspect":
                    Console.Write(Inspect(string.Join(" ", words, 1, words.Length - 1)));
                    break;
                default:
                    Console.WriteLine("Unknown command: " + words[0] + " (frames, axis, key, button, click, inspect)");
                    break;
            }
        }

        /// <summary>
        /// What a UI button does: calls a public method on the component of the active object that
        /// has it.
        /// </summary>
        static void Click(string objectName, string method)
        {
            // Find sees only active objects. The first component in GetComponents order that has a
            // public, parameterless instance method of that name, inherited ones included, is the
            // one called.
            GameObject gameObject = GameObject.Find(objectName);
            MethodInfo found = null;
            Component target = null;
            if (gameObject != null)
            {
                foreach (Component component in gameObject.GetComponents<Component>())
                {
                    found = component.GetType().GetMethod(method, BindingFlags.Public | BindingFlags.Instance, Type.EmptyTypes);
                    if (found != null)
                    {
                        target = component;
                        break;
                    }
                }
            }
            if (found == null)
            {
                Console.WriteLine("No active object " + objectName + " with a public " + method + "()");
                return;
            }
            found.Invoke(target, null);
        }

        public static string Inspect(string objectName)
        {
            GameObject gameObject = GameObject.Find(objectName);
            if (gameObject == null)
            {
                return "No active object " + objectName + "\n";
            }

            string text = gameObject.name + " at " + gameObject.transform.position + ", rotation " + gameObject.transform.eulerAngles + ", scale " + gameObject.transform.localScale + "\n";
            foreach (Component component in gameObject.GetComponents<Component>())
            {
                if (component is Transform)
                {
                    continue;
                }
                text += "  " + component.GetType().Name + "\n";
                foreach (FieldInfo field in component.GetType().GetFields(BindingFlags.Public | BindingFlags.Instance))
                {
                    text += "    " + field.Name + " = " + Format(field.GetValue(component), true) + "\n";
                }
                // The engine's own components keep their settings, such as enabled, in properties.
                foreach (PropertyInfo property in component.GetType().GetProperties(BindingFlags.Public | BindingFlags.Instance))
                {
                    // Lists only writable properties declared in the engine's own assembly, such
                    // as a Rigidbody's useGravity. The name property is skipped because the header
                    // already shows it.
                    if (property.CanWrite && property.Name != "name" && property.DeclaringType.Assembly == typeof(Component).Assembly)
                    {
                        text += "    " + property.Name + " = " + Format(property.GetValue(component), true) + "\n";
                    }
                }
            }
            return text;
        }

        static string Format(object value, bool deep)
        {
            // Checked before the null test because a destroyed engine object compares equal to
            // null while its reference is not null; such an object prints as null instead of
            // reaching .name.
            if (value is UnityEngine.Object unityObject)
            {
                return unityObject == null ? "null" : unityObject.name;
            }
            if (value == null)
            {
                return "null";
            }
            if (value is ModifiableVariable variable)
            {
                return variable.GetValue().ToString(CultureInfo.InvariantCulture);
            }
            // Numbers and vectors go through invariant culture, so decimals print with a point
            // whatever the locale.
            if (value is IFormattable formattable)
            {
                return formattable.ToString(null, CultureInfo.InvariantCulture);
            }
            // Strings are caught here, before the IEnumerable test, so a string prints whole
            // rather than as a list of characters.
            if (value is string || value is bool || value.GetType().IsValueType)
            {
                return value.ToString();
            }
            if (value is IEnumerable items)
            {
                // Items keep the caller's depth. A list at the top shows each element's public
                // fields, while a list inside a class shows only each element's type name.
                return "[" + string.Join(", ", items.Cast<object>().Select(i => Format(i, deep))) + "]";
            }
            if (!deep)
            {
                // Nested objects reached with deep false stop here at their type name, which keeps
                // the output to one level and ends any reference loop.
                return value.GetType().Name;
            }
            // A plain serialisable class, such as a timer: its public fields, one level down.
            return "{" + string.Join(", ", value.GetType().GetFields(BindingFlags.Public | BindingFlags.Instance)
                .Select(f => f.Name + "=" + Format(f.GetValue(value), false))) + "}";
        }
    }
}
