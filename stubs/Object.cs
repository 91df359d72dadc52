/*
 * Stand-in for the Unity engine's object model: Object, GameObject, Component, Behaviour and
 * MonoBehaviour, with Instantiate, Destroy, FindObjectOfType, GetComponent, SetActive and
 * SendMessage. The life cycle and the frames are run by Engine. No rendering, physics or input.
 */
using System;
using System.Collections;
using System.Collections.Generic;

namespace UnityEngine
{
    public class Object
    {
        internal bool m_Destroyed;

        public virtual string name { get; set; }

        // As in Unity, a destroyed object compares equal to null.
        public static bool operator ==(Object _A, Object _B)
        {
            bool aNull = ReferenceEquals(_A, null) || _A.m_Destroyed;
            bool bNull = ReferenceEquals(_B, null) || _B.m_Destroyed;
            return aNull || bNull ? aNull && bNull : ReferenceEquals(_A, _B);
        }

        public static bool operator !=(Object _A, Object _B) { return !(_A == _B); }
        /// <summary>
        /// Equals compares references only, so a destroyed object is not Equals(null) here, whereas
        /// Unity's Equals treats a destroyed object as null, the same way == does.
        /// </summary>
        public override bool Equals(object _Other) { return ReferenceEquals(this, _Other); }
        public override int GetHashCode() { return base.GetHashCode(); }

        public static T Instantiate<T>(T _Original) where T : Object
        {
            return Engine.Clone(_Original, null, null, null);
        }

        public static T Instantiate<T>(T _Original, Transform _Parent) where T : Object
        {
            return Engine.Clone(_Original, _Parent, null, null);
        }

        public static T Instantiate<T>(T _Original, Vector3 _Position, Quaternion _Rotation) where T : Object
        {
            return Engine.Clone(_Original, null, _Position, _Rotation);
        }

        public static void Destroy(Object _Object) { Engine.QueueDestroy(_Object); }

        public static T FindObjectOfType<T>() where T : Object
        {
            T[] found = FindObjectsOfType<T>();
            return found.Length > 0 ? found[0] : null;
        }

        public static T[] FindObjectsOfType<T>() where T : Object
        {
            List<T> found = new List<T>();
            foreach (GameObject go in Engine.Objects())
            {
                if (!go.activeInHierarchy) continue;
                // Only components are gathered, so FindObjectsOfType<GameObject> gives an empty
                // array here, unlike Unity, which returns the active GameObjects.
                foreach (Component c in go.m_Components)
                    if (c is T) found.Add((T)(Object)c);
            }
            return found.ToArray();
        }
    }

    public sealed class GameObject : Object
    {
        internal readonly List<Component> m_Components = new List<Component>();
        internal bool m_ActiveSelf = true;

        public string tag = "Untagged";
        public Transform transform { get; private set; }
        public bool activeSelf { get { return m_ActiveSelf; } }
        public bool activeInHierarchy
        {
            get { return m_ActiveSelf && !m_Destroyed && (transform.parent == null || transform.parent.gameObject.activeInHierarchy); }
        }

        public GameObject(string _Name, params Type[] _Components)
        {
            name = _Name;
            Engine.Register(this);
            AddComponent(Array.IndexOf(_Components, typeof(RectTransform)) >= 0 ? typeof(RectTransform) : typeof(Transform));
            foreach (Type type in _Components)
                if (!typeof(Transform).IsAssignableFrom(type)) AddComponent(type);
        }

        public void SetActive(bool _Active)
        {
            if (m_ActiveSelf == _Active) return;
            bool wasActive = activeInHierarchy;
            m_ActiveSelf = _Active;
            if (wasActive != activeInHierarchy) Engine.Propagate(this, !wasActive);
        }

        public T GetComponent<T>()
        {
            foreach (Component c in m_Components)
                if (c is T) return (T)(object)c;
            return default(T);
        }

        public T[] GetComponents<T>()
        {
            List<T> found = new List<T>();
            foreach (Component c in m_Components)
                if (c is T) found.Add((T)(object)c);
            return found.ToArray();
        }

        public T AddComponent<T>() where T : Component { return (T)AddComponent(typeof(T)); }

        public Component AddComponent(Type _Type)
        {
            Component c = (Component)Activator.CreateInstance(_Type, true);
            c.gameObject = this;
            m_Components.Add(c);
            if (c is Transform) transform = (Transform)c;
            if (!Engine.s_Loading && activeInHierarchy) Engine.Wake(c);
            return c;
        }

        public void SendMessage(string _Method, object _Value)
        {
            foreach (Component c in m_Components.ToArray())
                if (c is MonoBehaviour) Engine.Call(c, _Method, _Value);
        }

        // A missing receiver is never reported here, so both options send alike.
        public void SendMessage(string _Method, SendMessageOptions _Options) { SendMessage(_Method, null); }
    }

    public class Component : Object
    {
        [NonSerialized] internal bool m_Awoken;

        public GameObject gameObject { get; internal set; }
        public Transform transform { get { return gameObject.transform; } }
        public string tag { get { return gameObject.tag; } set { gameObject.tag = value; } }
        public override string name { get { return gameObject.name; } set { gameObject.name = value; } }

        public T GetComponent<T>() { return gameObject.GetComponent<T>(); }
        public T[] GetComponents<T>() { return gameObject.GetComponents<T>(); }
    }

    public enum SendMessageOptions { RequireReceiver, DontRequireReceiver }

    public class Behaviour : Component
    {
        private bool m_Enabled = true;

        public bool enabled
        {
            get { return m_Enabled; }
            set
            {
                if (m_Enabled == value) return;
                m_Enabled = value;
                if (m_Awoken && !Engine.s_Loading && gameObject.activeInHierarchy)
                    Engine.Call(this, value ? "OnEnable" : "OnDisable", null);
            }
        }
    }

    public class MonoBehaviour : Behaviour
    {
        [NonSerialized] internal bool m_Started;

        public Coroutine StartCoroutine(IEnumerator _Routine) { return Engine.StartCoroutine(this, _Routine); }
        public void StopCoroutine(Coroutine _Coroutine) { _Coroutine.m_Done = true; }
        public void StopAllCoroutines() { Engine.StopCoroutines(this); }

        public void InvokeRepeating(string _Method, float _Delay, float _Rate)
        {
            Engine.AddInvoke(this, _Method, _Delay, _Rate);
        }
    }

    public sealed class Coroutine
    {
        internal MonoBehaviour m_Owner;
        internal IEnumerator m_Routine;
        internal int m_WakeFrame;
        internal float m_WakeTime;
        internal bool m_Done;
    }

    public sealed class WaitForSeconds
    {
        internal readonly float m_Seconds;
        public WaitForSeconds(float _Seconds) { m_Seconds = _Seconds; }
    }
}
