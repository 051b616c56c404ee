// Stand-in for the Unity 3 engine's object model and frame loop (GameObject, Component, MonoBehaviour,
// messages, coroutines, Destroy, DontDestroyOnLoad, Invoke, SendMessage, scene loads). No drawing, sound
// or physics: the host (example/) builds each scene from the game's classes and calls Engine.Frame().
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;

namespace UnityEngine
{
    /// <summary>The host's side of the engine: the objects of the scene, the frame loop and the scene list.</summary>
    public static class Engine
    {
        public const float FrameSeconds = 0.02f;
        public static Action<string> Log = Console.WriteLine;
        /// <summary>Builds the named scene from the game's classes; set by the host.</summary>
        public static Action<string> BuildScene;
        public static string[] Levels = new string[0];
        public static bool QuitRequested;
        internal static readonly List<GameObject> objects = new List<GameObject>();
        internal static readonly List<Coroutine> coroutines = new List<Coroutine>();
        internal static readonly List<(MonoBehaviour script, string method, double at)> invokes = new List<(MonoBehaviour, string, double)>();
        static readonly List<Object> destroyQueue = new List<Object>();
        static string pendingLevel;

        public static IEnumerable<GameObject> Objects => objects.Where(o => !o.destroyed);

        /// <summary>Clears every object, static engine state and the PlayerPrefs cache, for a new run.</summary>
        public static void Reset()
        {
            objects.Clear(); coroutines.Clear(); invokes.Clear(); destroyQueue.Clear();
            pendingLevel = null; QuitRequested = false;
            Time.Reset(); Input.Reset(); GUI.Reset(); PlayerPrefs.Reload(); Application.Reset();
        }

        public static void LoadLevel(string name)
        {
            foreach (var o in objects.ToList())
                if (!o.keep) o.destroyed = true;
            objects.RemoveAll(o => o.destroyed);
            coroutines.RemoveAll(c => c.owner.gameObject.destroyed);
            invokes.RemoveAll(i => i.script.gameObject.destroyed);
            Application.loadedLevelName = name;
            Application.loadedLevel = Array.IndexOf(Levels, name);
            Log("Loaded scene " + name);
            BuildScene?.Invoke(name);
        }

        internal static void RequestLevel(string name) => pendingLevel = name;
        internal static void QueueDestroy(Object o) => destroyQueue.Add(o);

        /// <summary>
        /// In this stub, scripts whose enabled is false still get Start, FixedUpdate, Update and
        /// OnGUI; Unity skips these for a disabled MonoBehaviour.
        /// </summary>
        static IEnumerable<MonoBehaviour> ActiveScripts() =>
            objects.Where(o => o.active && !o.destroyed).SelectMany(o => o.components.OfType<MonoBehaviour>()).ToList();

        /// <summary>Runs one frame: Awake, Start, FixedUpdate, Update, coroutines, Invoke, OnGUI, then destroys and loads;
        /// true when it loaded a scene.</summary>
        public static bool Frame()
        {
            if (QuitRequested) return false;
            Time.Advance();
            foreach (var s in ActiveScripts())
                if (!s.awoken) { s.awoken = true; s.Call("Awake"); }
            foreach (var s in ActiveScripts())
                if (!s.started && !s.gameObject.destroyed) { s.started = true; s.Call("Start"); }
            foreach (var s in ActiveScripts()) if (s.started) s.Call("FixedUpdate");
            foreach (var s in ActiveScripts()) if (s.started) s.Call("Update");
            foreach (var c in coroutines.ToList())
                if (!c.owner.gameObject.destroyed && c.owner.gameObject.active && c.steppedFrame != Time.frameCount) c.Step();
            coroutines.RemoveAll(c => c.done);
            foreach (var i in invokes.Where(i => i.at <= Time.exactTime).ToList())
            {
                invokes.Remove(i);
                if (!i.script.gameObject.destroyed) i.script.Call(i.method);
            }
            GUI.BeginFrame();
            foreach (var s in ActiveScripts()) if (s.started) s.Call("OnGUI");
            Input.EndFrame();
            foreach (var o in destroyQueue.ToList())
            {
                if (o is GameObject g) g.destroyed = true;
                else if (o is Component c) { c.gameObject.components.Remove(c); c.destroyed = true; }
            }
            destroyQueue.Clear();
            objects.RemoveAll(o => o.destroyed);
            if (pendingLevel == null) return false;
            var level = pendingLevel; pendingLevel = null; LoadLevel(level);
            return true;
        }

        /// <summary>Ends the run as Application.Quit does: OnApplicationQuit on every script.</summary>
        public static void Quit()
        {
            Log("Quit");
            foreach (var s in objects.SelectMany(o => o.components.OfType<MonoBehaviour>()).ToList()) s.Call("OnApplicationQuit");
            QuitRequested = true;
        }

        internal static void Report(object script, string method, Exception e)
        {
            while (e is TargetInvocationException && e.InnerException != null) e = e.InnerException;
            Log("Exception in " + script.GetType().Name + "." + method + ": " + e.GetType().Name + ": " + e.Message);
        }
    }

    public class Object
    {
        internal bool destroyed;
        public virtual string name { get; set; }
        public static implicit operator bool(Object o) => o != null && !o.destroyed;
        public static void Destroy(Object o) { if (o != null) Engine.QueueDestroy(o); }
        public static void DontDestroyOnLoad(Object o)
        {
            if (o is GameObject g) g.keep = true;
            else if (o is Component c) c.gameObject.keep = true;
        }
        /// <summary>
        /// This stub gives the bare name; Unity's ToString adds the type in parentheses.
        /// </summary>
        public override string ToString() => name;
    }

    public class GameObject : Object
    {
        internal readonly List<Component> components = new List<Component>();
        internal bool keep;
        public bool active = true;

        public GameObject(string name)
        {
            this.name = name;
            Engine.objects.Add(this);
            AddComponent<Transform>();
        }

        public T AddComponent<T>() where T : Component, new() => (T)AddComponent(new T());
        public Component AddComponent(Component c) { c.gameObject = this; components.Add(c); return c; }
        public T GetComponent<T>() where T : Component => components.OfType<T>().FirstOrDefault();
        public Component GetComponent(Type type) => components.FirstOrDefault(type.IsInstanceOfType);

        public GameObject gameObject => this;
        public Transform transform => GetComponent<Transform>();
        public Rigidbody rigidbody => GetComponent<Rigidbody>();
        public AudioSource audio => GetComponent<AudioSource>();
        public Light light => GetComponent<Light>();
        public GUIText guiText => GetComponent<GUIText>();
        public Renderer renderer => GetComponent<Renderer>();
        public Animation animation => GetComponent<Animation>();
        public ParticleEmitter particleEmitter => GetComponent<ParticleEmitter>();
        public Camera camera => GetComponent<Camera>();

        public static GameObject Find(string name) => Engine.objects.FirstOrDefault(o => o.active && !o.destroyed && o.name == name);

        /// <summary>Calls the method on each script of this object that has it, as a coroutine when it returns IEnumerator.</summary>
        public void SendMessage(string methodName, object value)
        {
            // A message that no script has is dropped silently in this stub, whereas Unity's
            // SendMessage by default logs an error when nothing receives it.
            foreach (var s in components.OfType<MonoBehaviour>().ToList()) s.Call(methodName, value);
        }
    }

    public class Component : Object
    {
        public GameObject gameObject { get; internal set; }
        public override string name { get => gameObject.name; set => gameObject.name = value; }
        public Transform transform => gameObject.transform;
        public Rigidbody rigidbody => gameObject.rigidbody;
        public AudioSource audio => gameObject.audio;
        public Light light => gameObject.light;
        public GUIText guiText => gameObject.guiText;
        public Renderer renderer => gameObject.renderer;
        public Animation animation => gameObject.animation;
        public ParticleEmitter particleEmitter => gameObject.particleEmitter;
        public Camera camera => gameObject.camera;
        public T GetComponent<T>() where T : Component => gameObject.GetComponent<T>();
        public Component GetComponent(Type type) => gameObject.GetComponent(type);
        public void SendMessage(string methodName, object value) => gameObject.SendMessage(methodName, value);
    }

    public class Behaviour : Component
    {
        public bool enabled = true;
    }

    public class MonoBehaviour : Behaviour
    {
        internal bool awoken, started;

        public static void print(object message) => Engine.Log(message == null ? "Null" : message.ToString());

        public Coroutine StartCoroutine(IEnumerator routine)
        {
            var c = new Coroutine(this, routine, "coroutine");
            Engine.coroutines.Add(c);
            c.Step();
            return c;
        }

        public Coroutine StartCoroutine_Auto(IEnumerator routine) => StartCoroutine(routine);

        public void Invoke(string methodName, float time) => Engine.invokes.Add((this, methodName, Time.exactTime + time));

        /// <summary>Calls a message by name if this script has it; an IEnumerator result runs as a coroutine.</summary>
        internal void Call(string method, params object[] args)
        {
            var m = GetType().GetMethods(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic)
                .FirstOrDefault(x => x.Name == method && x.GetParameters().Length == args.Length);
            if (m == null) return;
            try
            {
                var result = m.Invoke(this, args);
                if (result is IEnumerator routine)
                {
                    var c = new Coroutine(this, routine, method);
                    Engine.coroutines.Add(c);
                    c.Step();
                }
            }
            catch (Exception e) { Engine.Report(this, method, e); }
        }
    }

    public class YieldInstruction { }

    public class WaitForSeconds : YieldInstruction
    {
        internal readonly float seconds;
        public WaitForSeconds(float seconds) { this.seconds = seconds; }
    }

    /// <summary>A running coroutine: resumed each frame once what it last yielded is over.</summary>
    public class Coroutine : YieldInstruction
    {
        internal readonly MonoBehaviour owner;
        readonly IEnumerator routine;
        readonly string method;
        internal bool done;
        internal int steppedFrame;
        double resumeAt = double.MinValue;
        Coroutine waitFor;

        internal Coroutine(MonoBehaviour owner, IEnumerator routine, string method)
        {
            this.owner = owner; this.routine = routine; this.method = method;
        }

        internal void Step()
        {
            if (done || Time.exactTime < resumeAt || (waitFor != null && !waitFor.done)) return;
            steppedFrame = Time.frameCount;
            try
            {
                if (!routine.MoveNext()) { done = true; return; }
            }
            catch (Exception e) { done = true; Engine.Report(owner, method, e); return; }
            waitFor = routine.Current as Coroutine;
            resumeAt = routine.Current is WaitForSeconds w ? Time.exactTime + w.seconds : double.MinValue;
        }
    }
}
