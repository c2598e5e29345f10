// Stand-in for the Unity engine: only the members the scripts, the example and the tests call.
// Engine is the host's side: the scene, taps, frames and what the GUI showed.
using System;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;
using System.Text.RegularExpressions;

namespace UnityEngine
{
    public static class Engine
    {
        public static readonly List<GameObject> Scene = new List<GameObject>();
        public static readonly List<string> Shown = new List<string>();

        public static void Tap(float x, float y)
        {
            Input.mousePosition = new Vector3(x, y, 0);
            Input.fire1Down = true;
        }

        public static void Frame()
        {
            foreach (var behaviour in Object.FindObjectsOfType<MonoBehaviour>().Where(b => !b.started))
            {
                behaviour.started = true;
                behaviour.Receive("Start");
            }
            Send("Update");
            if (Input.fire1Down)
            {
                GUI.tap = new Vector3(Input.mousePosition.x, Screen.height - Input.mousePosition.y, 0);
                Send("OnGUI");
                GUI.tap = null;
            }
            Shown.Clear();
            Send("OnGUI");
            Input.fire1Down = false;
        }

        static void Send(string methodName)
        {
            foreach (var behaviour in Object.FindObjectsOfType<MonoBehaviour>())
            {
                behaviour.Receive(methodName);
            }
        }
    }

    public class Object
    {
        public string name;

        /// <summary>
        /// Only a null reference is false here; in Unity a destroyed object also tests false, but
        /// here an object passed to Destroy stays true.
        /// </summary>
        public static implicit operator bool(Object exists)
        {
            return !ReferenceEquals(exists, null);
        }

        public static T[] FindObjectsOfType<T>()
        {
            return Engine.Scene.SelectMany(o => o.components.OfType<T>()).ToArray();
        }

        /// <summary>
        /// Copies only the public instance fields of each component, unlike Unity, which also
        /// copies serialized private fields.
        /// </summary>
        public static T Instantiate<T>(T original) where T : Object
        {
            var component = original as Component;
            var source = original as GameObject ?? component.gameObject;
            var copy = new GameObject(source.name + "(Clone)") { tag = source.tag };
            for (int i = 0; i < source.components.Count; i++)
            {
                var from = source.components[i];
                var to = i == 0 ? copy.transform : copy.AddComponent(from.GetType());
                foreach (var field in from.GetType().GetFields(BindingFlags.Public | BindingFlags.Instance))
                {
                    field.SetValue(to, field.GetValue(from));
                }
            }
            return (T)(original is GameObject ? copy : (Object)copy.components[source.components.IndexOf(component)]);
        }

        public static T Instantiate<T>(T original, Vector3 position, Quaternion rotation) where T : Object
        {
            var copy = Instantiate(original);
            var transform = ((Component)(Object)copy).transform;
            transform.position = position;
            transform.rotation = rotation;
            return copy;
        }

        /// <summary>
        /// Removes a GameObject from the scene at once and ignores a component passed alone,
        /// whereas Unity delays destruction to the end of the frame and can destroy components.
        /// </summary>
        public static void Destroy(Object obj)
        {
            Engine.Scene.Remove(obj as GameObject);
        }
    }

    public class GameObject : Object
    {
        internal readonly List<Component> components = new List<Component>();
        public string tag = "Untagged";

        public GameObject(string name)
        {
            this.name = name;
            AddComponent(typeof(Transform));
            Engine.Scene.Add(this);
        }

        public Transform transform
        {
            get { return (Transform)components[0]; }
        }

        public static GameObject Find(string name)
        {
            return Engine.Scene.FirstOrDefault(o => o.name == name);
        }

        public T GetComponent<T>()
        {
            return components.OfType<T>().FirstOrDefault();
        }

        public T AddComponent<T>() where T : Component
        {
            return (T)AddComponent(typeof(T));
        }

        public Component AddComponent(Type type)
        {
            var component = (Component)Activator.CreateInstance(type);
            component.owner = this;
            components.Add(component);
            return component;
        }

        /// <summary>
        /// A message that no method answers is ignored here, while Unity's SendMessage by default
        /// logs an error for it.
        /// </summary>
        public void SendMessage(string methodName, object value)
        {
            foreach (var behaviour in components.OfType<MonoBehaviour>())
            {
                behaviour.Receive(methodName, value);
            }
        }
    }

    public class Component : Object
    {
        internal GameObject owner;

        public GameObject gameObject
        {
            get { return owner; }
        }

        public Transform transform
        {
            get { return owner.transform; }
        }

        public string tag
        {
            get { return owner.tag; }
        }

        public T GetComponent<T>()
        {
            return owner.GetComponent<T>();
        }
    }

    public class Transform : Component
    {
        public Vector3 position;
        public Quaternion rotation;
    }

    public class MonoBehaviour : Component
    {
        internal bool started;

        public static void print(object message)
        {
            Console.WriteLine(message);
        }

        internal void Receive(string methodName, params object[] args)
        {
            GetType().GetMethod(methodName, BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.Instance)?.Invoke(this, args);
        }
    }

    public struct Vector3
    {
        public float x, y, z;

        public Vector3(float x, float y, float z)
        {
            this.x = x;
            this.y = y;
            this.z = z;
        }
    }

    public struct Quaternion
    {
    }

    public class Texture2D : Object
    {
    }

    public class Material
    {
        public Texture2D mainTexture;
    }

    public class Renderer : Component
    {
        public Material material = new Material();
    }

    public class TextMesh : Component
    {
        public string text = "";
    }

    public class BoxCollider : Component
    {
        public Vector3 size = new Vector3(1, 1, 1);
    }

    public static class Resources
    {
        // A texture named after Resources/<path>.png beside the program, else null.
        public static Object Load(string path)
        {
            var file = System.IO.Path.Combine(AppContext.BaseDirectory, "Resources", path + ".png");
            return System.IO.File.Exists(file) ? new Texture2D { name = path } : null;
        }
    }

    public static class Input
    {
        internal static bool fire1Down;

        public static Vector3 mousePosition { get; internal set; }

        public static bool GetButtonDown(string buttonName)
        {
            return buttonName == "Fire1" && fire1Down;
        }
    }

    public struct Ray
    {
        public Vector3 origin, direction;

        public Ray(Vector3 origin, Vector3 direction)
        {
            this.origin = origin;
            this.direction = direction;
        }
    }

    public struct RaycastHit
    {
        public Transform transform;
    }

    // Orthographic, one pixel one world unit, centred on the camera's position, looking along +z.
    public class Camera : Component
    {
        public static Camera main
        {
            get { return FindObjectsOfType<Camera>().FirstOrDefault(c => c.tag == "MainCamera"); }
        }

        public Ray ScreenPointToRay(Vector3 position)
        {
            var at = transform.position;
            return new Ray(new Vector3(at.x + position.x - Screen.width / 2f, at.y + position.y - Screen.height / 2f, at.z), new Vector3(0, 0, 1));
        }
    }

    public static class Physics
    {
        // Rays here run along +z, as Camera.ScreenPointToRay makes them; boxes are axis-aligned about the position.
        public static bool Raycast(Ray ray, out RaycastHit hitInfo, float maxDistance)
        {
            hitInfo = new RaycastHit();
            float nearest = maxDistance;
            foreach (var box in Object.FindObjectsOfType<BoxCollider>())
            {
                var at = box.transform.position;
                float distance = Math.Max(0, at.z - box.size.z / 2 - ray.origin.z);
                if (Math.Abs(ray.origin.x - at.x) <= box.size.x / 2 && Math.Abs(ray.origin.y - at.y) <= box.size.y / 2
                    && at.z + box.size.z / 2 >= ray.origin.z && distance <= nearest)
                {
                    nearest = distance;
                    hitInfo.transform = box.transform;
                }
            }
            return hitInfo.transform;
        }
    }

    public static class Mathf
    {
        public const float Infinity = float.PositiveInfinity;
    }

    public struct Rect
    {
        public float x, y, width, height;

        public Rect(float x, float y, float width, float height)
        {
            this.x = x;
            this.y = y;
            this.width = width;
            this.height = height;
        }
    }

    public static class Screen
    {
        public static int width, height;
    }

    // Immediate mode: on the tap pass a button under the tap is pressed and nothing is shown;
    // on the repaint pass windows, labels and buttons are shown, without rich text tags.
    public static class GUI
    {
        public delegate void WindowFunction(int id);

        internal static Vector3? tap;
        static float left, top;

        public static Rect Window(int id, Rect clientRect, WindowFunction func, string text)
        {
            Show("window: " + text);
            left = clientRect.x;
            top = clientRect.y;
            func(id);
            left = top = 0;
            return clientRect;
        }

        public static void Label(Rect position, string text)
        {
            Show("label: " + text);
        }

        public static bool Button(Rect position, string text)
        {
            Show("button: " + text);
            return tap is Vector3 at && at.x >= left + position.x && at.x <= left + position.x + position.width
                && at.y >= top + position.y && at.y <= top + position.y + position.height;
        }

        static void Show(string text)
        {
            if (tap == null)
            {
                Engine.Shown.Add(Regex.Replace(text, @"</?\w+(=[^<>]*)?>", ""));
            }
        }
    }

    public static class Debug
    {
        public static void Log(object message)
        {
            Console.WriteLine(message);
        }
    }

    public enum RuntimePlatform
    {
        LinuxPlayer,
        Android
    }

    public static class Application
    {
        public static RuntimePlatform platform;
    }

    // The Android side: a call on the activity prints the method and its arguments.
    public class AndroidJavaObject
    {
        readonly string className;

        public AndroidJavaObject(string className)
        {
            this.className = className;
        }

        public void Call(string methodName, params object[] args)
        {
            Console.WriteLine(className + "." + methodName + "(" + string.Join(", ", args) + ")");
        }
    }

    public class AndroidJavaClass : AndroidJavaObject
    {
        public AndroidJavaClass(string className) : base(className)
        {
        }

        /// <summary>
        /// Ignores the class and returns an object named after the field, whereas Unity reads the
        /// Java static field, so calls on the activity print as "currentActivity.method(...)".
        /// </summary>
        public FieldType GetStatic<FieldType>(string fieldName)
        {
            return (FieldType)(object)new AndroidJavaObject(fieldName);
        }
    }
}
