/*
 * Stand-in for the Unity engine's player loop, and the host's part of it (no such Unity API):
 * LoadScene builds a scene with every Awake held back, then wakes it as Unity does when a scene
 * loads; Step runs one frame (Start, FixedUpdate, Update, coroutines, invokes, OnBecameVisible to
 * a newly active object with a renderer, as nothing is culled, then the frame's destructions);
 * Quit destroys the scene as quitting the app does. Messages are found by name, public or private,
 * as Unity does.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Reflection;
using System.Runtime.ExceptionServices;

namespace UnityEngine
{
    public static class Engine
    {
        internal static bool s_Loading;

        private static int s_Frame;
        private static readonly List<GameObject> s_Objects = new List<GameObject>();
        private static readonly List<Object> s_ToDestroy = new List<Object>();
        private static readonly List<Coroutine> s_Coroutines = new List<Coroutine>();
        private static readonly List<Invocation> s_Invokes = new List<Invocation>();
        private static readonly Dictionary<string, MethodInfo> s_Methods = new Dictionary<string, MethodInfo>();

        private class Invocation
        {
            public MonoBehaviour m_Owner;
            public string m_Method;
            public float m_Time;
            public float m_Rate;
        }

        public static void Quit()
        {
            foreach (GameObject go in s_Objects.ToArray())
                if (go.transform.parent == null) DestroyNow(go);
            s_Objects.Clear();
        }

        public static void LoadScene(Action _Build)
        {
            Quit();
            s_ToDestroy.Clear();
            s_Coroutines.Clear();
            s_Invokes.Clear();
            Time.time = 0f;
            Time.deltaTime = 0f;
            Time.timeScale = 1f;

            s_Loading = true;
            try { _Build(); }
            finally { s_Loading = false; }

            foreach (GameObject go in s_Objects.ToArray())
            {
                if (!go.activeInHierarchy) continue;
                foreach (Component c in go.m_Components.ToArray()) Wake(c);
            }
        }

        public static void Step(float _DeltaTime)
        {
            s_Frame++;
            Time.deltaTime = _DeltaTime * Time.timeScale;
            Time.time += Time.deltaTime;

            List<MonoBehaviour> running = new List<MonoBehaviour>();
            foreach (GameObject go in s_Objects)
                foreach (Component c in go.m_Components)
                    if (c is MonoBehaviour) running.Add((MonoBehaviour)c);

            foreach (MonoBehaviour b in running)
                if (!b.m_Started && Runs(b)) { b.m_Started = true; Call(b, "Start", null); }
            // FixedUpdate runs exactly once per Step whatever the delta, unlike Unity, which runs
            // it zero or more times per frame on a fixed timestep.
            foreach (MonoBehaviour b in running)
                if (Runs(b)) Call(b, "FixedUpdate", null);
            foreach (MonoBehaviour b in running)
                if (Runs(b)) Call(b, "Update", null);

            foreach (Coroutine c in s_Coroutines.ToArray())
                if (!c.m_Done && s_Frame >= c.m_WakeFrame && Time.time >= c.m_WakeTime) Resume(c);
            s_Coroutines.RemoveAll(c => c.m_Done);

            foreach (Invocation i in s_Invokes.ToArray())
            {
                if (i.m_Owner == null || !i.m_Owner.gameObject.activeInHierarchy || Time.time < i.m_Time) continue;
                i.m_Time += i.m_Rate;
                Call(i.m_Owner, i.m_Method, null);
            }
            s_Invokes.RemoveAll(i => i.m_Owner == null);

            foreach (GameObject go in s_Objects.ToArray())
            {
                SpriteRenderer renderer = go.GetComponent<SpriteRenderer>();
                if (renderer == null || renderer.m_Visible || !go.activeInHierarchy) continue;
                // The flag is never cleared and no OnBecameInvisible is sent, so each renderer
                // gets OnBecameVisible only once in its life. Unity sends it each time any camera
                // starts to see the renderer.
                renderer.m_Visible = true;
                go.SendMessage("OnBecameVisible", null);
            }

            while (s_ToDestroy.Count > 0)
            {
                Object[] batch = s_ToDestroy.ToArray();
                s_ToDestroy.Clear();
                foreach (Object o in batch) DestroyNow(o);
            }
        }

        private static bool Runs(MonoBehaviour _Behaviour)
        {
            return !_Behaviour.m_Destroyed && _Behaviour.m_Awoken && _Behaviour.enabled && _Behaviour.gameObject.activeInHierarchy;
        }

        internal static IEnumerable<GameObject> Objects() { return s_Objects.ToArray(); }

        internal static void Register(GameObject _Object) { s_Objects.Add(_Object); }

        internal static void Wake(Component _Component)
        {
            if (!_Component.m_Awoken)
            {
                _Component.m_Awoken = true;
                Call(_Component, "Awake", null);
            }
            Behaviour behaviour = _Component as Behaviour;
            if (behaviour != null && behaviour.enabled && !_Component.m_Destroyed && _Component.gameObject.activeInHierarchy)
                Call(_Component, "OnEnable", null);
        }

        // Awake and OnEnable, or OnDisable, down the hierarchy of an object whose activity changed.
        internal static void Propagate(GameObject _Object, bool _Active)
        {
            if (s_Loading) return;
            foreach (Component c in _Object.m_Components.ToArray())
            {
                if (_Active)
                {
                    Wake(c);
                }
                else if (c.m_Awoken && c is MonoBehaviour)
                {
                    if (((Behaviour)c).enabled) Call(c, "OnDisable", null);
                    StopCoroutines((MonoBehaviour)c);
                }
            }
            foreach (Transform child in _Object.transform.m_Children.ToArray())
                if (child.gameObject.m_ActiveSelf) Propagate(child.gameObject, _Active);
        }

        internal static void Call(Component _Component, string _Method, object _Value)
        {
            if (!(_Component is MonoBehaviour)) return;
            MethodInfo method = FindMethod(_Component.GetType(), _Method);
            if (method == null) return;
            object result;
            try
            {
                result = method.Invoke(_Component, method.GetParameters().Length == 0 ? null : new object[] { _Value });
            }
            catch (TargetInvocationException e)
            {
                // The script's exception escapes Step and stops the rest of the frame, unlike
                // Unity, which logs an exception thrown in a message and goes on with the other
                // scripts.
                ExceptionDispatchInfo.Capture(e.InnerException).Throw();
                throw;
            }
            if (result is IEnumerator) StartCoroutine((MonoBehaviour)_Component, (IEnumerator)result);
        }

        private static MethodInfo FindMethod(Type _Type, string _Method)
        {
            string key = _Type.FullName + ":" + _Method;
            MethodInfo found;
            if (s_Methods.TryGetValue(key, out found)) return found;
            for (Type t = _Type; found == null && t != typeof(MonoBehaviour); t = t.BaseType)
                foreach (MethodInfo m in t.GetMethods(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly))
                    if (m.Name == _Method && m.GetParameters().Length <= 1) { found = m; break; }
            s_Methods[key] = found;
            return found;
        }

        internal static Coroutine StartCoroutine(MonoBehaviour _Owner, IEnumerator _Routine)
        {
            Coroutine coroutine = new Coroutine { m_Owner = _Owner, m_Routine = _Routine };
            s_Coroutines.Add(coroutine);
            Resume(coroutine);
            return coroutine;
        }

        private static void Resume(Coroutine _Coroutine)
        {
            if (!_Coroutine.m_Routine.MoveNext())
            {
                _Coroutine.m_Done = true;
                return;
            }
            // Any yielded value other than WaitForSeconds, including a nested IEnumerator or
            // WaitForEndOfFrame, just waits one frame here. Unity runs a yielded IEnumerator as a
            // nested coroutine and resumes only after it ends.
            WaitForSeconds wait = _Coroutine.m_Routine.Current as WaitForSeconds;
            _Coroutine.m_WakeFrame = s_Frame + 1;
            _Coroutine.m_WakeTime = wait != null ? Time.time + wait.m_Seconds : 0f;
        }

        internal static void StopCoroutines(MonoBehaviour _Owner)
        {
            foreach (Coroutine c in s_Coroutines)
                if (ReferenceEquals(c.m_Owner, _Owner)) c.m_Done = true;
        }

        internal static void AddInvoke(MonoBehaviour _Owner, string _Method, float _Delay, float _Rate)
        {
            s_Invokes.Add(new Invocation { m_Owner = _Owner, m_Method = _Method, m_Time = Time.time + _Delay, m_Rate = _Rate });
        }

        internal static void QueueDestroy(Object _Object)
        {
            if (!ReferenceEquals(_Object, null) && !s_ToDestroy.Contains(_Object)) s_ToDestroy.Add(_Object);
        }

        private static void DestroyNow(Object _Object)
        {
            if (_Object.m_Destroyed) return;
            GameObject go = _Object as GameObject;
            if (go != null)
            {
                foreach (Transform child in go.transform.m_Children.ToArray()) DestroyNow(child.gameObject);
                foreach (Component c in go.m_Components.ToArray()) DestroyComponent(c);
                go.transform.SetParentRaw(null);
                go.m_Destroyed = true;
                s_Objects.Remove(go);
            }
            else if (_Object is Component)
            {
                DestroyComponent((Component)_Object);
                ((Component)_Object).gameObject.m_Components.Remove((Component)_Object);
            }
        }

        private static void DestroyComponent(Component _Component)
        {
            MonoBehaviour behaviour = _Component as MonoBehaviour;
            if (behaviour != null && behaviour.m_Awoken)
            {
                if (behaviour.enabled && behaviour.gameObject.activeInHierarchy) Call(behaviour, "OnDisable", null);
                Call(behaviour, "OnDestroy", null);
            }
            if (behaviour != null) StopCoroutines(behaviour);
            _Component.m_Destroyed = true;
        }

        // Instantiate: clones the hierarchy and its components' fields, pointing references into
        // the original's hierarchy at their counterparts. The clone is active and wakes at once.
        internal static T Clone<T>(T _Original, Transform _Parent, Vector3? _Position, Quaternion? _Rotation) where T : Object
        {
            GameObject source = _Original as GameObject ?? ((Component)(Object)_Original).gameObject;
            Dictionary<Object, Object> map = new Dictionary<Object, Object>();
            bool loading = s_Loading;
            s_Loading = true;
            GameObject copy = CopyTree(source, map);
            foreach (KeyValuePair<Object, Object> pair in map)
                if (pair.Key is Component && !(pair.Key is Transform)) CopyFields(pair.Key, pair.Value, map);
            copy.name = source.name + "(Clone)";
            // The root here is always active, unlike Unity, which gives the clone of an inactive
            // original an inactive root.
            copy.m_ActiveSelf = true;
            copy.transform.SetParentRaw(_Parent);
            if (_Position.HasValue) copy.transform.position = _Position.Value;
            if (_Rotation.HasValue) copy.transform.rotation = _Rotation.Value;
            s_Loading = loading;
            if (copy.activeInHierarchy) Propagate(copy, true);
            return (T)map[_Original];
        }

        private static GameObject CopyTree(GameObject _Source, Dictionary<Object, Object> _Map)
        {
            GameObject copy = new GameObject(_Source.name, _Source.transform.GetType());
            copy.tag = _Source.tag;
            copy.m_ActiveSelf = _Source.m_ActiveSelf;
            copy.transform.CopyFrom(_Source.transform);
            _Map[_Source] = copy;
            _Map[_Source.transform] = copy.transform;
            foreach (Component c in _Source.m_Components)
                if (!(c is Transform)) _Map[c] = copy.AddComponent(c.GetType());
            foreach (Transform child in _Source.transform.m_Children)
                CopyTree(child.gameObject, _Map).transform.SetParentRaw(copy.transform);
            return copy;
        }

        private static void CopyFields(Object _Source, Object _Copy, Dictionary<Object, Object> _Map)
        {
            for (Type t = _Source.GetType(); t != typeof(Component); t = t.BaseType)
                foreach (FieldInfo f in t.GetFields(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly))
                    if (!f.IsDefined(typeof(NonSerializedAttribute), false)) f.SetValue(_Copy, CopyValue(f.GetValue(_Source), _Map));
        }

        private static object CopyValue(object _Value, Dictionary<Object, Object> _Map)
        {
            Object reference = _Value as Object;
            if (!ReferenceEquals(reference, null))
            {
                Object counterpart;
                return _Map.TryGetValue(reference, out counterpart) ? counterpart : reference;
            }
            IList list = _Value as IList;
            // A reference that is neither an Object nor an IList, such as a Queue or a Dictionary,
            // goes into the clone as the same instance and is shared with the original.
            if (list == null) return _Value;
            IList copy = list is Array ? (IList)((Array)list).Clone() : (IList)Activator.CreateInstance(list.GetType());
            for (int i = 0; i < list.Count; i++)
            {
                if (list is Array) copy[i] = CopyValue(list[i], _Map);
                else copy.Add(CopyValue(list[i], _Map));
            }
            return copy;
        }
    }

    public static class Time
    {
        public static float time { get; internal set; }
        public static float deltaTime { get; internal set; }
        public static float timeScale { get; set; } = 1f;
        public static float timeSinceLevelLoad { get { return time; } }
    }
}
