// Stand-in for UnityEngine's scene graph and life cycle: GameObject, Component, Transform,
// MonoBehaviour, coroutines, Instantiate and Destroy, and EngineHost, the host's call that runs one
// frame. It is not Unity: it does only what the project's scripts call, plainly.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Reflection;

namespace UnityEngine
{
    public class Object
    {
        string objName = string.Empty;
        /// <summary>
        /// Only this flag marks a destroyed object here. Object defines no == operator or bool
        /// conversion, so in this stub a destroyed object still differs from null, while in Unity
        /// it compares equal to null.
        /// </summary>
        internal bool destroyed;

        public virtual string name
        {
            get { return objName; }
            set { objName = value; }
        }

        /// <summary>Clones a GameObject, or the GameObject of a component, with its children.</summary>
        public static Object Instantiate(Object original)
        {
            GameObject source = original is Component ? ((Component)original).gameObject : original as GameObject;
            Dictionary<Object, Object> map = new Dictionary<Object, Object>();
            GameObject clone = CloneTree(source, map);
            foreach (KeyValuePair<Object, Object> pair in map)
            {
                if (pair.Key is Component && !(pair.Key is Transform))
                    CopySerializedFields((Component)pair.Key, (Component)pair.Value, map);
            }
            clone.name = source.name + "(Clone)";
            clone.transform.parent = null;
            return original is Component ? map[original] : clone;
        }

        /// <summary>Removes the object at the end of the frame.</summary>
        public static void Destroy(Object obj)
        {
            // The queue can hold only GameObjects, because DestroyNow casts each entry to
            // GameObject. In this stub, destroying a component throws at the end of the frame,
            // while Unity removes just that component.
            if (obj != null)
                EngineHost.destroyQueue.Add(obj);
        }

        static GameObject CloneTree(GameObject source, Dictionary<Object, Object> map)
        {
            GameObject clone = new GameObject(source.name, false);
            clone.activeSelf = source.activeSelf;
            clone.tag = source.tag;
            clone.transform.localPosition = source.transform.localPosition;
            clone.transform.localScale = source.transform.localScale;
            clone.transform.localRotation = source.transform.localRotation;
            map[source] = clone;
            map[source.transform] = clone.transform;
            foreach (Component c in source.components)
            {
                if (c is Transform)
                    continue;
                Component copy = (Component)Activator.CreateInstance(c.GetType(), true);
                copy.gameObject = clone;
                clone.components.Add(copy);
                map[c] = copy;
            }
            foreach (Transform child in source.transform.children)
                CloneTree(child.gameObject, map).transform.Attach(clone.transform);
            return clone;
        }

        /// <summary>
        /// Copies what Unity serializes: public and [SerializeField] fields of plain, struct, enum,
        /// string and Object types (and arrays of them), pointing references into the copied tree.
        /// </summary>
        static void CopySerializedFields(Component source, Component copy, Dictionary<Object, Object> map)
        {
            for (Type t = source.GetType(); t != typeof(Component); t = t.BaseType)
            {
                foreach (FieldInfo f in t.GetFields(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly))
                {
                    Type ft = f.FieldType.IsArray ? f.FieldType.GetElementType() : f.FieldType;
                    // In this stub a public field marked [NonSerialized] is copied, while Unity's
                    // Instantiate does not copy it.
                    bool serialized = f.IsPublic || f.IsDefined(typeof(SerializeField), false);
                    // In this stub, fields of other class types, such as List<T> or [Serializable]
                    // classes, keep their constructor values in the clone, whereas Unity copies
                    // them.
                    if (!serialized || !(ft.IsValueType || ft == typeof(string) || typeof(Object).IsAssignableFrom(ft)))
                        continue;
                    object value = f.GetValue(source);
                    if (value is Object && map.ContainsKey((Object)value))
                        value = map[(Object)value];
                    else if (value is Array)
                    {
                        Array array = (Array)((Array)value).Clone();
                        for (int i = 0; i < array.Length; i++)
                        {
                            Object item = array.GetValue(i) as Object;
                            if (item != null && map.ContainsKey(item))
                                array.SetValue(map[item], i);
                        }
                        value = array;
                    }
                    f.SetValue(copy, value);
                }
            }
        }
    }

    public sealed class GameObject : Object
    {
        internal List<Component> components = new List<Component>();
        internal bool sceneRoot;
        public string tag = "Untagged";

        public Transform transform { get; private set; }
        public bool activeSelf { get; internal set; }

        public GameObject(string name) : this(name, true)
        {
        }

        internal GameObject(string name, bool inScene)
        {
            this.name = name;
            activeSelf = true;
            transform = new Transform();
            transform.gameObject = this;
            components.Add(transform);
            if (inScene)
                transform.Attach(null);
        }

        /// <summary>Active itself and under every parent, in the running scene.</summary>
        public bool activeInHierarchy
        {
            get
            {
                if (!activeSelf || destroyed)
                    return false;
                return transform.parent == null ? sceneRoot : transform.parent.gameObject.activeInHierarchy;
            }
        }

        public void SetActive(bool value)
        {
            // Unlike Unity, this stub calls no OnEnable or OnDisable here. The only effects are
            // Awake for newly active behaviours and the stopping of coroutines on objects that are
            // no longer active.
            activeSelf = value;
            EngineHost.Refresh(this);
        }

        public T AddComponent<T>() where T : Component
        {
            T c = (T)Activator.CreateInstance(typeof(T), true);
            c.gameObject = this;
            components.Add(c);
            EngineHost.Refresh(this);
            return c;
        }

        public T GetComponent<T>()
        {
            foreach (Component c in components)
            {
                if (c is T)
                    return (T)(object)c;
            }
            return default(T);
        }

        /// <summary>
        /// This stub includes components on inactive objects, while Unity's overload with no
        /// argument leaves them out.
        /// </summary>
        public T[] GetComponentsInChildren<T>()
        {
            List<T> found = new List<T>();
            EngineHost.Walk(this, go =>
            {
                foreach (Component c in go.components)
                {
                    if (c is T)
                        found.Add((T)(object)c);
                }
            });
            return found.ToArray();
        }

        public void SendMessage(string methodName, SendMessageOptions options)
        {
            SendMessage(methodName, null, options);
        }

        /// <summary>
        /// Calls the method of that name, whatever its access, on every MonoBehaviour of the object.
        /// </summary>
        public void SendMessage(string methodName, object value, SendMessageOptions options)
        {
            foreach (Component c in components.ToArray())
            {
                if (c is MonoBehaviour)
                    EngineHost.Call(c, methodName, value);
            }
        }

        /// <summary>An active object by name.</summary>
        public static GameObject Find(string name)
        {
            GameObject found = null;
            foreach (GameObject root in EngineHost.roots.ToArray())
            {
                EngineHost.Walk(root, go =>
                {
                    // In this stub a name containing '/' is compared as a whole, while Unity walks
                    // it as a path through the hierarchy.
                    if (found == null && go.name == name && go.activeInHierarchy)
                        found = go;
                });
            }
            return found;
        }
    }

    public class Component : Object
    {
        public GameObject gameObject { get; internal set; }

        public Transform transform
        {
            get { return gameObject.transform; }
        }

        public override string name
        {
            get { return gameObject.name; }
            set { gameObject.name = value; }
        }

        public T GetComponent<T>()
        {
            return gameObject.GetComponent<T>();
        }

        public T[] GetComponentsInChildren<T>()
        {
            return gameObject.GetComponentsInChildren<T>();
        }
    }

    /// <summary>
    /// Position and scale follow the parents; rotations are kept but do not turn the children,
    /// as nothing in the project rotates.
    /// </summary>
    public class Transform : Component
    {
        Transform parentTransform;
        internal List<Transform> children = new List<Transform>();

        public Vector3 localPosition { get; set; }
        public Vector3 localScale { get; set; }
        public Quaternion localRotation { get; set; }

        internal Transform()
        {
            localScale = Vector3.one;
            localRotation = Quaternion.identity;
        }

        public Vector3 position
        {
            get { return parent == null ? localPosition : parent.position + Vector3.Scale(parent.lossyScale, localPosition); }
            set { localPosition = parent == null ? value : Vector3.Divide(value - parent.position, parent.lossyScale); }
        }

        public Vector3 lossyScale
        {
            get { return parent == null ? localScale : Vector3.Scale(parent.lossyScale, localScale); }
        }

        /// <summary>Setting the parent keeps the world position and scale, as Unity does.</summary>
        public Transform parent
        {
            get { return parentTransform; }
            set
            {
                Vector3 worldPosition = position;
                Vector3 worldScale = lossyScale;
                Attach(value);
                position = worldPosition;
                localScale = value == null ? worldScale : Vector3.Divide(worldScale, value.lossyScale);
                EngineHost.Refresh(gameObject);
            }
        }

        internal void Attach(Transform newParent)
        {
            if (parentTransform != null)
                parentTransform.children.Remove(this);
            EngineHost.roots.Remove(gameObject);
            gameObject.sceneRoot = newParent == null;
            parentTransform = newParent;
            if (newParent == null)
                EngineHost.roots.Add(gameObject);
            else
                newParent.children.Add(this);
        }

        public int childCount
        {
            get { return children.Count; }
        }

        public Transform GetChild(int index)
        {
            return children[index];
        }

        /// <summary>A child by name or by a path such as "root/Slider/tips"; empty segments are skipped.</summary>
        public Transform Find(string path)
        {
            Transform t = this;
            foreach (string part in path.Split('/'))
            {
                if (part.Length == 0)
                    continue;
                t = t.children.Find(c => c.name == part);
                if (t == null)
                    return null;
            }
            return t;
        }

        public Transform FindChild(string path)
        {
            return Find(path);
        }
    }

    public class Behaviour : Component
    {
        /// <summary>
        /// In this stub enabled is a plain field, so setting it calls no OnEnable or OnDisable, as
        /// Unity's property does.
        /// </summary>
        public bool enabled = true;
    }

    public class MonoBehaviour : Behaviour
    {
        internal bool awoken;
        internal bool started;

        /// <summary>Runs the routine up to its first yield now, then each frame as it waits.</summary>
        public Coroutine StartCoroutine(IEnumerator routine)
        {
            if (!gameObject.activeInHierarchy)
            {
                Debug.LogError("Coroutine couldn't be started because the game object '" + name + "' is inactive!");
                return null;
            }
            Coroutine co = new Coroutine(this, routine);
            if (co.Step())
                EngineHost.coroutines.Add(co);
            return co;
        }
    }

    public class YieldInstruction
    {
    }

    public sealed class Coroutine : YieldInstruction
    {
        internal MonoBehaviour owner;
        IEnumerator routine;
        object waitFor;
        float resumeAt;
        int steppedFrame;

        internal Coroutine(MonoBehaviour owner, IEnumerator routine)
        {
            this.owner = owner;
            this.routine = routine;
        }

        internal bool Ready
        {
            get
            {
                if (waitFor is WaitForSeconds)
                    return Time.time >= resumeAt;
                if (waitFor is CustomYieldInstruction)
                    return !((CustomYieldInstruction)waitFor).keepWaiting;
                // Any other yielded value, a started Coroutine included, resumes on the next
                // frame. So in this stub, yielding a Coroutine does not wait for it to end, as it
                // would in Unity.
                return EngineHost.frameCount > steppedFrame;
            }
        }

        /// <summary>Moves the routine on; false once it has ended or failed.</summary>
        internal bool Step()
        {
            steppedFrame = EngineHost.frameCount;
            try
            {
                if (!routine.MoveNext())
                    return false;
            }
            catch (Exception e)
            {
                Debug.LogError(e);
                return false;
            }
            waitFor = routine.Current;
            if (waitFor is WaitForSeconds)
                resumeAt = Time.time + ((WaitForSeconds)waitFor).seconds;
            return true;
        }
    }

    public sealed class WaitForSeconds : YieldInstruction
    {
        internal float seconds;

        public WaitForSeconds(float seconds)
        {
            this.seconds = seconds;
        }
    }

    public abstract class CustomYieldInstruction
    {
        public abstract bool keepWaiting { get; }
    }

    /// <summary>
    /// The host's part of the stand-in: RunFrame plays one frame of the scene, as Unity's player
    /// loop does.
    /// </summary>
    public static class EngineHost
    {
        internal static List<GameObject> roots = new List<GameObject>();
        internal static List<Coroutine> coroutines = new List<Coroutine>();
        internal static List<Object> destroyQueue = new List<Object>();
        internal static int frameCount;
        static Dictionary<string, MethodInfo> methods = new Dictionary<string, MethodInfo>();

        /// <summary>Start, Update, tweens, coroutines, LateUpdate, OnPreRender, then destroys with OnDestroy.</summary>
        public static void RunFrame(float deltaTime)
        {
            frameCount++;
            Time.deltaTime = deltaTime;
            Time.time += deltaTime;
            List<MonoBehaviour> behaviours = new List<MonoBehaviour>();
            foreach (GameObject root in roots.ToArray())
                Walk(root, go => behaviours.AddRange(Behaviours(go)));
            foreach (MonoBehaviour b in behaviours)
            {
                if (!b.started && Running(b))
                {
                    b.started = true;
                    Call(b, "Start", null);
                }
            }
            foreach (MonoBehaviour b in behaviours)
            {
                if (b.started && Running(b))
                    Call(b, "Update", null);
            }
            DG.Tweening.DOTween.Step(deltaTime);
            foreach (Coroutine co in coroutines.ToArray())
            {
                if (coroutines.Contains(co) && co.Ready && !co.Step())
                    coroutines.Remove(co);
            }
            foreach (MonoBehaviour b in behaviours)
            {
                if (b.started && Running(b))
                    Call(b, "LateUpdate", null);
            }
            foreach (GameObject root in roots.ToArray())
            {
                foreach (Camera c in root.GetComponentsInChildren<Camera>())
                {
                    foreach (MonoBehaviour b in Behaviours(c.gameObject))
                    {
                        if (Running(c) && Running(b))
                            Call(b, "OnPreRender", null);
                    }
                }
            }
            foreach (Object obj in destroyQueue.ToArray())
                DestroyNow(obj);
            destroyQueue.Clear();
        }

        static List<MonoBehaviour> Behaviours(GameObject go)
        {
            List<MonoBehaviour> list = new List<MonoBehaviour>();
            foreach (Component c in go.components)
            {
                if (c is MonoBehaviour)
                    list.Add((MonoBehaviour)c);
            }
            return list;
        }

        static bool Running(Behaviour b)
        {
            return b.enabled && !b.destroyed && b.gameObject.activeInHierarchy;
        }

        internal static void Walk(GameObject go, Action<GameObject> action)
        {
            action(go);
            foreach (Transform child in go.transform.children.ToArray())
                Walk(child.gameObject, action);
        }

        /// <summary>
        /// After a change of activity: Awake for what has come alive, and the coroutines of what is
        /// no longer active are stopped.
        /// </summary>
        internal static void Refresh(GameObject top)
        {
            Walk(top, go =>
            {
                if (!go.activeInHierarchy)
                {
                    coroutines.RemoveAll(co => co.owner.gameObject == go);
                    return;
                }
                foreach (Component c in go.components.ToArray())
                {
                    MonoBehaviour b = c as MonoBehaviour;
                    if (b != null && !b.awoken && go.activeInHierarchy)
                    {
                        b.awoken = true;
                        Call(b, "Awake", null);
                    }
                }
            });
        }

        static void DestroyNow(Object obj)
        {
            GameObject go = (GameObject)obj;
            go.transform.Attach(null);
            roots.Remove(go);
            go.sceneRoot = false;
            Walk(go, o =>
            {
                o.destroyed = true;
                foreach (Component c in o.components)
                {
                    if (c is MonoBehaviour && ((MonoBehaviour)c).awoken && !c.destroyed)
                        Call(c, "OnDestroy", null);
                    c.destroyed = true;
                }
            });
            Refresh(go);
        }

        /// <summary>
        /// Calls a method found by name in the target's class or its bases, whatever its access,
        /// with no argument or with the one given. An exception is logged, as Unity does.
        /// </summary>
        internal static void Call(object target, string name, object arg)
        {
            Type type = target.GetType();
            string key = type.FullName + "." + name + (arg == null ? "()" : "(1)");
            MethodInfo method;
            if (!methods.TryGetValue(key, out method))
            {
                for (Type t = type; t != null && method == null; t = t.BaseType)
                {
                    foreach (MethodInfo m in t.GetMethods(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly))
                    {
                        if (m.Name == name && m.GetParameters().Length == (arg == null ? 0 : 1))
                            method = m;
                    }
                }
                methods[key] = method;
            }
            if (method == null)
                return;
            try
            {
                // The return value is dropped, so in this stub an IEnumerator Start never runs its
                // body, whereas Unity runs it as a coroutine.
                method.Invoke(target, arg == null ? null : new object[] { arg });
            }
            catch (TargetInvocationException e)
            {
                Debug.LogError(e.InnerException);
            }
        }
    }
}
