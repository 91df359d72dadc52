/*
 * Stand-ins for Unity's built-in components and assets. They store what is set and report it:
 * no rendering, no physics simulation, no sound. Plus Application, SystemLanguage, Handheld,
 * Debug and the attributes the game's scripts carry.
 */
using System;
using System.Globalization;

namespace UnityEngine
{
    public class Sprite : Object { }

    public class Material : Object { }

    public class AudioClip : Object
    {
        public static AudioClip Create(string _Name, int _LengthSamples, int _Channels, int _Frequency, bool _Stream)
        {
            // This stub ignores the length, channels, frequency and stream flag and gives a clip
            // with only its name, unlike Unity, which creates clip data of that size.
            return new AudioClip { name = _Name };
        }
    }

    public class SpriteRenderer : Behaviour
    {
        public Sprite sprite;
        public Color color = Color.white;
        public Vector2 size = new Vector2(1f, 1f);
        public Material material;
        public int sortingOrder;
        [NonSerialized] internal bool m_Visible;
    }

    public class LineRenderer : Behaviour
    {
        private Vector3[] m_Positions = new Vector3[0];

        public Color startColor = Color.white;
        public Color endColor = Color.white;

        public int positionCount
        {
            get { return m_Positions.Length; }
            set { Array.Resize(ref m_Positions, value); }
        }

        public void SetPosition(int _Index, Vector3 _Position) { m_Positions[_Index] = _Position; }
        public Vector3 GetPosition(int _Index) { return m_Positions[_Index]; }
    }

    public class TextMesh : Component
    {
        public string text;
    }

    public class ParticleSystem : Component
    {
        public bool isPlaying;

        public void Play() { isPlaying = true; }
        public void Stop() { isPlaying = false; }
    }

    public class Rigidbody2D : Component
    {
        public bool isKinematic;
        public float gravityScale = 1f;
        public Vector2 velocity;
        public float angularVelocity;

        // No simulation: a force is added to the velocity as one unit-mass impulse.
        public void AddForce(Vector2 _Force) { velocity += _Force; }
    }

    public class Collider2D : Behaviour
    {
        public bool isTrigger;
    }

    public class CircleCollider2D : Collider2D
    {
        public float radius = 0.5f;
    }

    public class BoxCollider2D : Collider2D
    {
        public Vector2 size = new Vector2(1f, 1f);
    }

    public struct ContactPoint2D
    {
        public Vector2 point;
        public Vector2 normal;
    }

    public class Collision2D
    {
        public GameObject gameObject { get; private set; }
        public Transform transform { get { return gameObject.transform; } }
        public ContactPoint2D[] contacts { get; private set; }

        // The host's report of a contact with _Other (no such constructor in Unity).
        public Collision2D(GameObject _Other, Vector2 _Point, Vector2 _Normal)
        {
            gameObject = _Other;
            contacts = new[] { new ContactPoint2D { point = _Point, normal = _Normal } };
        }
    }

    public class Camera : Behaviour
    {
        public float orthographicSize = 5f;
        /// <summary>
        /// The aspect is fixed at 9/16 in this stub, whereas Unity's camera derives it from the
        /// screen or viewport size.
        /// </summary>
        public float aspect = 9f / 16f;
    }

    public class AudioSource : Behaviour
    {
        public void PlayOneShot(AudioClip _Clip, float _Volume)
        {
            // This stub writes a console line instead of playing the clip.
            Console.WriteLine("[sound] " + _Clip.name + " at " + _Volume);
        }
    }

    public enum SystemLanguage { English, French, Spanish, Japanese, ChineseSimplified }

    public static class Application
    {
        public static int targetFrameRate;

        public static SystemLanguage systemLanguage
        {
            get
            {
                // Only five languages are mapped here and every other culture gives English. Unity
                // reports many more languages and tells Simplified and Traditional Chinese apart.
                switch (CultureInfo.CurrentUICulture.TwoLetterISOLanguageName)
                {
                    case "fr": return SystemLanguage.French;
                    case "es": return SystemLanguage.Spanish;
                    case "ja": return SystemLanguage.Japanese;
                    case "zh": return SystemLanguage.ChineseSimplified;
                    default: return SystemLanguage.English;
                }
            }
        }
    }

    public static class Handheld
    {
        public static void Vibrate() { Console.WriteLine("[vibrate]"); }
    }

    public static class Debug
    {
        public static void Log(object _Message) { Console.WriteLine(_Message); }
    }

    public class CreateAssetMenuAttribute : Attribute
    {
        public string fileName { get; set; }
        public string menuName { get; set; }
    }

    public class RequireComponent : Attribute
    {
        public RequireComponent(Type _Type) { }
    }

    public class SpaceAttribute : Attribute { }
}

namespace UnityEngine.UI
{
    public class Image : Behaviour
    {
        public Sprite sprite;
        public Color color = Color.white;
        public float fillAmount = 1f;
    }

    public class Text : Behaviour
    {
        public string text = "";
    }
}

namespace UnityEngine.EventSystems
{
    public class EventSystem : Behaviour { }
}

namespace UnityEngine.Serialization
{
    public class FormerlySerializedAsAttribute : Attribute
    {
        public FormerlySerializedAsAttribute(string _OldName) { }
    }
}
