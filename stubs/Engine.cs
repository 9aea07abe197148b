// Stand-in only, not engine API: the example's and the tests' handle on the engine stand-in. It holds the
// scene, runs frames in the engine's order, presses keys, clicks buttons and resets everything.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Reflection;
using UnityEngine.EventSystems;
using UnityEngine.UI;

namespace UnityEngine
{
    public static class Engine
    {
        internal static List<GameObject> s_Roots = new List<GameObject>();
        private static List<GameObject> s_Built = new List<GameObject>();
        private static Dictionary<string, Action> s_Scenes = new Dictionary<string, Action>();
        internal static List<AsyncOperation> s_Loads = new List<AsyncOperation>();
        private static Dictionary<string, MethodInfo> s_Methods = new Dictionary<string, MethodInfo>();

        /// <summary>While true, new objects wait for Load before they get Awake, as a scene being loaded.</summary>
        public static bool Loading { get; private set; } = true;

        /// <summary>The last exception a script threw; the engine logs it and goes on.</summary>
        public static Exception LastError;

        /// <summary>Destroys the scene and forgets assets, scenes, keys, time scale and saved-settings cache.</summary>
        public static void Reset()
        {
            foreach (GameObject root in s_Roots.ToArray()) Object.Destroy(root);
            s_Built.Clear();
            s_Scenes.Clear();
            s_Loads.Clear();
            Resources.s_Assets.Clear();
            Physics.s_Touching.Clear();
            Input.Clear();
            PlayerPrefs.Unload();
            Time.timeScale = 1;
            LastError = null;
            Loading = true;
        }

        /// <summary>Ends loading: every object built since gets Awake and OnEnable, as a scene loads.</summary>
        public static void Load()
        {
            Loading = false;
            List<GameObject> built = new List<GameObject>(s_Built);
            s_Built.Clear();
            foreach (GameObject go in built)
            {
                if (go.activeInHierarchy && go.transform.parent == null) Activate(go);
            }
        }

        /// <summary>Makes a built object an asset that Resources.Load finds by path (a prefab outside the scene).</summary>
        public static void RegisterAsset(string path, Object asset)
        {
            GameObject go = asset as GameObject;
            if (go != null)
            {
                s_Roots.Remove(go);
                go.m_InScene = false;
            }
            Resources.s_Assets[path] = asset;
        }

        /// <summary>A builder that SceneManager.LoadSceneAsync runs for the scene name.</summary>
        public static void RegisterScene(string name, Action build)
        {
            s_Scenes[name] = build;
        }

        public static void Press(KeyCode key)
        {
            Input.Press(key);
        }

        public static void Release(KeyCode key)
        {
            Input.Release(key);
        }

        /// <summary>A pointer reaches the object only when it is active and no CanvasGroup above blocks raycasts.</summary>
        private static bool IsReachable(Selectable target)
        {
            if (!target.gameObject.activeInHierarchy) return false;
            for (Transform t = target.transform; t != null; t = t.parent)
            {
                CanvasGroup group = t.GetComponent<CanvasGroup>();
                if (group != null && !group.blocksRaycasts) return false;
            }
            return true;
        }

        public static void PointerDown(Selectable target)
        {
            if (IsReachable(target)) target.OnPointerDown(new PointerEventData());
        }

        public static void PointerUp(Selectable target)
        {
            target.OnPointerUp(new PointerEventData());
        }

        /// <summary>Pointer down and up; a Button then invokes onClick if it is interactable.</summary>
        public static void Click(Selectable target)
        {
            if (!IsReachable(target)) return;
            PointerDown(target);
            PointerUp(target);
            Button button = target as Button;
            if (button != null && button.IsInteractable()) button.onClick.Invoke();
        }

        /// <summary>The active objects of the scene, depth first.</summary>
        public static List<GameObject> ActiveObjects()
        {
            var list = new List<GameObject>();
            foreach (GameObject root in s_Roots.ToArray()) AddActive(root, list);
            return list;
        }

        private static void AddActive(GameObject go, List<GameObject> list)
        {
            if (!go.m_ActiveSelf || go.m_Destroyed) return;
            list.Add(go);
            foreach (Transform child in go.transform.m_Children) AddActive(child.gameObject, list);
        }

        /// <summary>Every component of type T on the active objects of the scene.</summary>
        public static List<T> Objects<T>()
        {
            var list = new List<T>();
            foreach (GameObject go in ActiveObjects())
            {
                foreach (Component component in go.m_Components)
                {
                    if (component is T item) list.Add(item);
                }
            }
            return list;
        }

        /// <summary>
        /// One frame of the given length: Start, Update, coroutines, LateUpdate, animations with their
        /// events, audio, particles, scene loads, triggers, rendering, then the key edges are cleared.
        /// </summary>
        public static void Step(float seconds)
        {
            Time.unscaledDeltaTime = seconds;
            Time.deltaTime = seconds * Time.timeScale;
            List<GameObject> objects = ActiveObjects();
            ForEachBehaviour(objects, b => { if (!b.m_Started) { b.m_Started = true; Call(b, "Start"); } });
            ForEachBehaviour(objects, b => { if (b.m_Started) Call(b, "Update"); });
            ForEachBehaviour(objects, b => { if (b is MonoBehaviour mono) mono.StepCoroutines(); });
            ForEachBehaviour(objects, b => { if (b.m_Started) Call(b, "LateUpdate"); });
            foreach (Behaviour b in Objects<Behaviour>())
            {
                if (!b.enabled) continue;
                (b as Animator)?.Advance();
                (b as Animation)?.Advance();
                (b as AudioSource)?.Advance();
                (b as ParticleSystem)?.Advance();
            }
            StepLoads();
            Physics.SendTriggers();
            foreach (Camera camera in Objects<Camera>())
            {
                if (camera.m_Frame == null) camera.m_Frame = new RenderTexture(camera.pixelWidth, camera.pixelHeight, 24);
                Send(camera.gameObject, "OnRenderImage", camera.m_Frame, camera.targetTexture);
            }
            Input.EndFrame();
        }

        private static void ForEachBehaviour(List<GameObject> objects, Action<Behaviour> action)
        {
            foreach (GameObject go in objects)
            {
                foreach (Component component in go.m_Components.ToArray())
                {
                    Behaviour behaviour = component as Behaviour;
                    if (behaviour != null && behaviour.enabled && !behaviour.m_Destroyed && go.activeInHierarchy) action(behaviour);
                }
            }
        }

        private static void StepLoads()
        {
            foreach (AsyncOperation operation in s_Loads.ToArray())
            {
                if (operation.progress < 0.9f)
                {
                    operation.progress = 0.9f;
                }
                else if (operation.allowSceneActivation)
                {
                    if (operation.m_Single)
                    {
                        foreach (GameObject root in s_Roots.ToArray())
                        {
                            if (!root.m_DontDestroy) Object.Destroy(root);
                        }
                    }
                    Loading = true;
                    s_Scenes[operation.m_Scene]();
                    Load();
                    operation.progress = 1;
                    operation.isDone = true;
                    s_Loads.Remove(operation);
                }
            }
        }

        internal static bool HasScene(string name)
        {
            return s_Scenes.ContainsKey(name);
        }

        internal static void AddRoot(GameObject go)
        {
            go.m_InScene = true;
            s_Roots.Add(go);
            if (Loading) s_Built.Add(go);
        }

        internal static void MarkDestroyed(GameObject go)
        {
            go.m_Destroyed = true;
            foreach (Component component in go.m_Components) component.m_Destroyed = true;
            foreach (Transform child in go.transform.m_Children) MarkDestroyed(child.gameObject);
        }

        /// <summary>After an object's active state or parent changed: activation or deactivation follows.</summary>
        internal static void ActiveChanged(GameObject go, bool wasActive)
        {
            bool now = go.activeInHierarchy;
            if (!wasActive && now && !Loading) Activate(go);
            if (wasActive && !now) Deactivate(go);
        }

        internal static void Awaken(Component component)
        {
            if (!component.m_Awoken)
            {
                component.m_Awoken = true;
                Call(component, "Awake");
            }
            Behaviour behaviour = component as Behaviour;
            if (behaviour != null && behaviour.enabled && component.gameObject.activeInHierarchy) Call(component, "OnEnable");
        }

        /// <summary>
        /// Every component gets Awake once, even if one of them deactivates the object; OnEnable follows
        /// while the object stays active; then the active children.
        /// </summary>
        private static void Activate(GameObject go)
        {
            foreach (Component component in go.m_Components.ToArray()) Awaken(component);
            if (!go.activeInHierarchy) return;
            foreach (Transform child in go.transform.m_Children.ToArray())
            {
                if (child.gameObject.m_ActiveSelf) Activate(child.gameObject);
            }
        }

        /// <summary>A deactivated object loses its coroutines, and its Animator goes back to its entry state.</summary>
        private static void Deactivate(GameObject go)
        {
            foreach (Component component in go.m_Components)
            {
                (component as MonoBehaviour)?.StopAllCoroutines();
                (component as Animator)?.Rewind();
            }
            foreach (Transform child in go.transform.m_Children) Deactivate(child.gameObject);
        }

        /// <summary>Sends a message to every behaviour of the object that has a method of that name.</summary>
        internal static void Send(GameObject go, string method, params object[] args)
        {
            foreach (Component component in go.m_Components.ToArray())
            {
                if (component is Behaviour) Call(component, method, args);
            }
        }

        /// <summary>Calls a public or private method by name, one declared in a base class too.</summary>
        internal static void Call(Component target, string method, params object[] args)
        {
            string key = target.GetType().FullName + "." + method + "/" + args.Length;
            MethodInfo info;
            if (!s_Methods.TryGetValue(key, out info))
            {
                for (Type type = target.GetType(); type != null && info == null; type = type.BaseType)
                {
                    foreach (MethodInfo candidate in type.GetMethods(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly))
                    {
                        if (candidate.Name == method && candidate.GetParameters().Length == args.Length) info = candidate;
                    }
                }
                s_Methods[key] = info;
            }
            if (info == null) return;
            try
            {
                info.Invoke(target, args);
            }
            catch (TargetInvocationException e)
            {
                LastError = e.InnerException;
                Debug.LogError(e.InnerException);
            }
        }

        /// <summary>Deep copy for Instantiate; map receives each original object and component with its copy.</summary>
        internal static GameObject Clone(GameObject source, Dictionary<Object, Object> map)
        {
            GameObject copy = CopyTree(source, null, map);
            copy.name = source.name + "(Clone)";
            foreach (KeyValuePair<Object, Object> pair in map)
            {
                if (pair.Key is Component && !(pair.Key is Transform)) CopyFields(pair.Key, pair.Value, map);
            }
            AddRoot(copy);
            if (copy.m_ActiveSelf && !Loading) Activate(copy);
            return copy;
        }

        private static GameObject CopyTree(GameObject source, Transform parent, Dictionary<Object, Object> map)
        {
            var go = new GameObject(source.name, false);
            go.m_ActiveSelf = source.m_ActiveSelf;
            go.tag = source.tag;
            map[source] = go;
            Transform from = source.transform, to = go.transform;
            map[from] = to;
            to.m_LocalPosition = from.m_LocalPosition;
            to.m_LocalRotation = from.m_LocalRotation;
            to.m_LocalScale = from.m_LocalScale;
            to.m_Parent = parent;
            if (parent != null) parent.m_Children.Add(to);
            for (int i = 1; i < source.m_Components.Count; i++)
            {
                Component component = source.m_Components[i];
                map[component] = go.Attach((Component)Activator.CreateInstance(component.GetType(), true));
            }
            foreach (Transform child in from.m_Children) CopyTree(child.gameObject, to, map);
            return go;
        }

        /// <summary>
        /// The fields the engine would serialize: a script's public fields (not delegates), and the engine
        /// components' own settings (not their [NonSerialized] run-time state).
        /// </summary>
        private static void CopyFields(Object source, Object copy, Dictionary<Object, Object> map)
        {
            Assembly engine = typeof(Object).Assembly;
            for (Type type = source.GetType(); type != typeof(MonoBehaviour) && type != typeof(Behaviour) && type != typeof(Component); type = type.BaseType)
            {
                foreach (FieldInfo field in type.GetFields(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly))
                {
                    if (field.IsDefined(typeof(NonSerializedAttribute), false) || typeof(Delegate).IsAssignableFrom(field.FieldType)) continue;
                    if (!field.IsPublic && type.Assembly != engine) continue;
                    field.SetValue(copy, CopyValue(field.GetValue(source), map));
                }
            }
        }

        private static object CopyValue(object value, Dictionary<Object, Object> map)
        {
            Object reference = value as Object;
            if (reference != null && map.ContainsKey(reference)) return map[reference];
            Array array = value as Array;
            if (array != null)
            {
                Array copy = (Array)array.Clone();
                for (int i = 0; i < copy.Length; i++) copy.SetValue(CopyValue(array.GetValue(i), map), i);
                return copy;
            }
            IList list = value as IList;
            if (list != null && value.GetType().IsGenericType)
            {
                IList copy = (IList)Activator.CreateInstance(value.GetType());
                foreach (object item in list) copy.Add(CopyValue(item, map));
                return copy;
            }
            return value;
        }
    }
}
