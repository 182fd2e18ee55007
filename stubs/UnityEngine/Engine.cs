// Stand-in for the Unity engine's runtime: Time, Input, Debug, Application, SceneManager, Text and the attributes
// that src/ uses, and Engine, the host's part (no such class in Unity): Frame() runs one frame as Unity does,
// SceneLoaded tells the host which scene to set up, SetField sets a [SerializeField] field as a scene or prefab
// load does, Reset clears everything for tests.
using System;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;

namespace UnityEngine
{
    public static class Engine
    {
        const BindingFlags members = BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic;
        internal static readonly List<Object> dead = new List<Object>();
        internal static string nextScene;
        public static Action<string> SceneLoaded;
        public static string Scene { get; private set; }

        // Awake then Start for each new component, Update for every live one, the destroys, a pending scene load
        public static void Frame()
        {
            Time.frameCount++;
            List<MonoBehaviour> fresh = Behaviours().FindAll(b => !b.awoken);
            fresh.ForEach(b => { b.awoken = true; Call(b, "Awake"); });
            fresh.ForEach(b => { Call(b, "Start"); b.started = true; });
            Behaviours().FindAll(b => b.started).ForEach(b => { if (!b.dying) Call(b, "Update"); });
            dead.ForEach(Kill);
            dead.Clear();
            Input.EndFrame();
            if (nextScene == null)
            {
                return;
            }
            Scene = nextScene;
            nextScene = null;
            GameObject.all.FindAll(g => g.transform.parent == null && !g.kept).ForEach(Kill);
            SceneLoaded?.Invoke(Scene);
        }

        public static void SetField(object target, string field, object value) =>
            target.GetType().GetField(field, members).SetValue(target, value);

        public static void Reset()
        {
            GameObject.all.ToList().ForEach(Kill);
            dead.Clear();
            nextScene = Scene = null;
            SceneLoaded = null;
            Time.frameCount = 0;
            Input.Hold();
            Input.mouseX = 0;
            Input.EndFrame();
        }

        internal static List<MonoBehaviour> Behaviours() =>
            GameObject.all.Where(g => g.activeInHierarchy).SelectMany(g => g.components.OfType<MonoBehaviour>()).ToList();

        // calls the method of that name, if the target has one (and it bears the attribute marked), with as many
        // of the arguments as it takes
        internal static void Call(object target, string method, object[] args = null, Type marked = null)
        {
            MethodInfo found = target.GetType().GetMethod(method, members);
            if (found != null && (marked == null || found.IsDefined(marked)))
            {
                object[] taken = (args ?? new object[0]).Take(found.GetParameters().Length).ToArray();
                found.Invoke(target, BindingFlags.DoNotWrapExceptions, null, taken, null);
            }
        }

        static void Kill(Object obj)
        {
            obj.destroyed = true;
            if (obj is Component component)
            {
                component.gameObject.components.Remove(component);
                return;
            }
            GameObject gameObject = (GameObject)obj;
            GameObject.all.Remove(gameObject);
            gameObject.components.ForEach(c => c.destroyed = true);
            gameObject.transform.children.ForEach(child => Kill(child.gameObject));
        }
    }

    public static class Time
    {
        public static int frameCount { get; internal set; }
        public static float deltaTime => 1f / 60;
    }

    public enum KeyCode
    {
        Space,
        S,
        W
    }

    public static class Input
    {
        static HashSet<KeyCode> held = new HashSet<KeyCode>(), before = new HashSet<KeyCode>();

        // stand-in setter: the "Mouse X" axis from the next frame on
        public static float mouseX;

        public static bool GetKey(KeyCode key) => held.Contains(key);

        public static bool GetKeyDown(KeyCode key) => held.Contains(key) && !before.Contains(key);

        public static float GetAxis(string axisName) => axisName == "Mouse X" ? mouseX : 0;

        // stand-in setter: the keys held from the next frame on
        public static void Hold(params KeyCode[] keys) => held = new HashSet<KeyCode>(keys);

        internal static void EndFrame() => before = held;
    }

    public static class Debug
    {
        public static void Log(object message) => Console.WriteLine(message);

        public static void LogWarning(object message) => Console.WriteLine("Warning: " + message);

        public static void LogError(object message) => Console.WriteLine("Error: " + message);
    }

    public static class Application
    {
        public static void LoadLevel(string name) => SceneManagement.SceneManager.LoadScene(name);
    }

    public class SerializeField : Attribute { }

    public class RequireComponent : Attribute
    {
        public RequireComponent(Type type) { }
    }

    public class RangeAttribute : Attribute
    {
        public RangeAttribute(float min, float max) { }
    }
}

namespace UnityEngine.SceneManagement
{
    // the load takes effect at the end of the frame
    public static class SceneManager
    {
        public static void LoadScene(string sceneName) => Engine.nextScene = sceneName;
    }
}

namespace UnityEngine.UI
{
    public class Text : MonoBehaviour
    {
        public string text;
    }
}
