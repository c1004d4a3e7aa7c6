// Stand-in for the Unity engine (a whole engine, not rebuilt): the members the scripts call, and Host,
// the frame loop that the host drives as Unity does when it runs a scene. It renders nothing.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Diagnostics;
using System.Linq;
using System.Net.Http;
using System.Reflection;
using System.Reflection.Emit;
using System.Threading.Tasks;

namespace UnityEngine
{
    public class Object
    {
        public static void Destroy(Object obj)
        {
            // Removes the component, or every component of that GameObject, at once. Unity delays
            // destruction until after the current Update loop.
            Host.components.RemoveAll(component => component == obj || component.gameObject == obj);
        }

        public static T FindObjectOfType<T>() where T : Object
        {
            // Returns the first match whether or not its GameObject is active, whereas Unity's
            // FindObjectOfType skips inactive objects.
            return Host.components.OfType<T>().FirstOrDefault();
        }
    }

    public sealed class SerializeField : Attribute
    {
    }

    public class GameObject : Object
    {
        public bool activeInHierarchy { get; private set; } = true;

        /// <summary>
        /// Only sets a flag: there is no parent hierarchy and no OnEnable or OnDisable message,
        /// unlike Unity.
        /// </summary>
        public void SetActive(bool value)
        {
            activeInHierarchy = value;
        }

        public T AddComponent<T>() where T : Component, new()
        {
            T component = new T { gameObject = this };
            Host.components.Add(component);
            // Awake and Start both wait for the next Host.Frame, whereas Unity runs Awake inside
            // AddComponent on an active GameObject.
            Host.toAwake.Add(component);
            Host.toStart.Add(component);
            return component;
        }
    }

    public class Component : Object
    {
        public GameObject gameObject { get; internal set; }
    }

    public class MonoBehaviour : Component
    {
        public void StartCoroutine(IEnumerator routine)
        {
            // Runs to its first yield at once; Host.Frame steps it from then on.
            if (routine.MoveNext())
            {
                Host.coroutines.Add(routine);
            }
        }
    }

    public abstract class CustomYieldInstruction
    {
        public abstract bool keepWaiting { get; }
    }

    public class WaitForEndOfFrame
    {
    }

    public static class Time
    {
        private static Stopwatch clock = Stopwatch.StartNew();

        public static float realtimeSinceStartup
        {
            get { return (float)clock.Elapsed.TotalSeconds; }
        }

        public static float unscaledDeltaTime { get; internal set; }
    }

    public enum NetworkReachability
    {
        NotReachable,
        ReachableViaCarrierDataNetwork,
        ReachableViaLocalAreaNetwork
    }

    public enum RuntimePlatform
    {
        Android,
        IPhonePlayer
    }

    public static class Application
    {
        // Set by the host.
        public static NetworkReachability internetReachability;
        public static RuntimePlatform platform;
    }

    public class WWW
    {
        private HttpClient client = new HttpClient();
        private Task<HttpResponseMessage> request;

        public WWW(string url)
        {
            request = client.GetAsync(url);
        }

        public void Dispose()
        {
            client.Dispose();
        }

        public bool isDone
        {
            get { return request.IsCompleted; }
        }

        public string error
        {
            get
            {
                if (!request.IsCompletedSuccessfully)
                {
                    return request.IsCompleted ? request.Exception.GetBaseException().Message : null;
                }
                return request.Result.IsSuccessStatusCode ? null : request.Result.StatusCode.ToString();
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

    public static class Random
    {
        private static System.Random random = new System.Random();

        public static int Range(int min, int max)
        {
            return random.Next(min, max);
        }
    }

    public static class PlayerPrefs
    {
        /// <summary>
        /// Values live only in memory for the process, whereas Unity's PlayerPrefs persist on the
        /// device between sessions.
        /// </summary>
        private static Dictionary<string, object> values = new Dictionary<string, object>();

        public static int GetInt(string key, int defaultValue = 0)
        {
            object value;
            // A key holding a value of another type throws InvalidCastException here, where Unity
            // returns the default.
            return values.TryGetValue(key, out value) ? (int)value : defaultValue;
        }

        public static string GetString(string key, string defaultValue = "")
        {
            object value;
            return values.TryGetValue(key, out value) ? (string)value : defaultValue;
        }

        public static void SetInt(string key, int value)
        {
            values[key] = value;
        }

        public static void SetString(string key, string value)
        {
            values[key] = value;
        }
    }

    public static class SystemInfo
    {
        public static readonly string deviceUniqueIdentifier = Environment.MachineName;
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

    public enum TextureFormat
    {
        RGB24
    }

    public class RenderTexture : Object
    {
        public static RenderTexture active;
        public readonly int width;
        internal uint[] pixels;

        public RenderTexture(int width, int height, int depth)
        {
            this.width = width;
            pixels = new uint[width * height];
        }
    }

    public class Texture2D : Object
    {
        public readonly int width, height;
        private uint[] pixels;

        public Texture2D(int width, int height, TextureFormat format, bool mipChain)
        {
            this.width = width;
            this.height = height;
            pixels = new uint[width * height];
        }

        public void ReadPixels(Rect source, int destX, int destY)
        {
            for (int row = 0; row < (int)source.height; row++)
            {
                int from = ((int)source.y + row) * RenderTexture.active.width + (int)source.x;
                Array.Copy(RenderTexture.active.pixels, from, pixels, (destY + row) * width + destX, (int)source.width);
            }
        }
    }

    public class Camera : Component
    {
        public RenderTexture targetTexture;

        public void Render()
        {
            // A plain background: there is no scene to draw.
            Array.Fill(targetTexture.pixels, 0xFF31527Au);
        }
    }

    public class Sprite : Object
    {
    }

    public class SpriteRenderer : Component
    {
        public Sprite sprite;
    }

    // The host's side: the scene's components, their inspector fields, frames, and a domain reload.
    public static class Host
    {
        internal static List<Component> components = new List<Component>();
        internal static List<Component> toAwake = new List<Component>();
        internal static List<Component> toStart = new List<Component>();
        internal static List<IEnumerator> coroutines = new List<IEnumerator>();
        private static float lastFrame;

        /// <summary>Adds T on a new GameObject and sets its fields: name, value, name, value...</summary>
        public static T Add<T>(params object[] fields) where T : MonoBehaviour, new()
        {
            T component = new GameObject().AddComponent<T>();
            for (int i = 0; i < fields.Length; i += 2)
            {
                typeof(T).GetField((string)fields[i], BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic)
                    .SetValue(component, fields[i + 1]);
            }
            return component;
        }

        /// <summary>Runs every pending Awake, then every pending Start, then steps each coroutine once.</summary>
        public static void Frame()
        {
            Time.unscaledDeltaTime = Time.realtimeSinceStartup - lastFrame;
            lastFrame = Time.realtimeSinceStartup;
            List<IEnumerator> running = coroutines.ToList();
            Send("Awake", toAwake);
            Send("Start", toStart);
            foreach (IEnumerator routine in running)
            {
                // Any yielded value other than a CustomYieldInstruction, WaitForEndOfFrame
                // included, resumes on the next Frame. Unity resumes WaitForEndOfFrame after
                // rendering, within the same frame.
                CustomYieldInstruction wait = routine.Current as CustomYieldInstruction;
                if ((wait == null || !wait.keepWaiting) && !routine.MoveNext())
                {
                    coroutines.Remove(routine);
                }
            }
        }

        private static void Send(string message, List<Component> pending)
        {
            List<Component> called = pending.ToList();
            pending.Clear();
            foreach (Component component in called)
            {
                MethodInfo method = component.GetType().GetMethod(message, BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic);
                if (method != null)
                {
                    method.Invoke(component, null);
                }
            }
        }

        /// <summary>Resets the static state of the stand-ins and of every assembly built on them.</summary>
        public static void Reset()
        {
            string stubs = typeof(Host).Assembly.GetName().Name;
            foreach (Assembly assembly in AppDomain.CurrentDomain.GetAssemblies())
            {
                if (assembly.GetName().Name != stubs && assembly.GetReferencedAssemblies().All(reference => reference.Name != stubs))
                {
                    continue;
                }
                foreach (Type type in assembly.GetTypes().Where(type => !type.ContainsGenericParameters))
                {
                    foreach (FieldInfo field in type.GetFields(BindingFlags.Static | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly))
                    {
                        if (!field.IsLiteral && !field.IsInitOnly)
                        {
                            field.SetValue(null, null);
                        }
                    }
                    if (type.TypeInitializer != null)
                    {
                        // Reflection does not run a static initializer twice; a call from IL does.
                        DynamicMethod initialize = new DynamicMethod("Initialize", null, null, type.Module, true);
                        ILGenerator il = initialize.GetILGenerator();
                        il.Emit(OpCodes.Call, type.TypeInitializer);
                        il.Emit(OpCodes.Ret);
                        initialize.Invoke(null, null);
                    }
                }
            }
        }
    }
}

namespace UnityEngine.Analytics
{
    public static class Analytics
    {
        public static void CustomEvent(string customEventName, IDictionary<string, object> eventData)
        {
            // Only prints the event and returns nothing, whereas Unity Analytics sends the event
            // to its service and returns a result.
            Console.WriteLine("Analytics " + customEventName + ": " + string.Join(", ", eventData.Select(pair => pair.Key + "=" + pair.Value)));
        }
    }
}
