/*
 * Keeps an object floating with gravity off until the player hits it or an activated neighbour
 * touches it, and then lets it fall. While active, it samples its height to tell StackManager
 * whether it is resting on the stack. It scores once when it leaves past a side of the camera. A
 * player hit also scores once, and with a powered player it knocks the object away.
 */
using UnityEngine;

public class PhysicActivator : MonoBehaviour {
    public bool m_NeedToCount = true;
    public bool m_CanScore = true;

    Transform m_Transform;
    SpriteRenderer m_Renderer;
    Rigidbody2D m_Rigidbody;
    Collider2D m_Collider;

    float m_GravityScale;

    bool m_HasCreatedEffect;
    bool m_HasBeenCounted;
    bool m_HasScored;
    bool m_HasSideScored;
    bool m_Stacked;
    bool m_Activated;

    public bool stacked { get { return m_Stacked; } }
    public bool activated { get { return m_Activated; } }

    MainCamera m_MainCamera;
    Player m_Player;
    StackManager m_StackManager;
    GameManager m_GameManager;

    float m_LastCapturedY;
    float m_PosCaptureTime;

    void Awake() {
        m_MainCamera = MainCamera.Instance;
        m_Player = Player.Instance;
        m_StackManager = StackManager.Instance;
        m_GameManager = GameManager.Instance;

        m_Transform = transform;
        m_Renderer = GetComponent<SpriteRenderer>();
        m_Rigidbody = GetComponent<Rigidbody2D>();
        m_Collider = GetComponent<Collider2D>();
        // The collider stays off until the sprite becomes visible, so objects above the screen
        // cannot be hit early.
        m_Collider.enabled = false;

        // The prefab's gravity scale is kept for Activate; zero gravity holds the object still
        // until then.
        m_GravityScale = m_Rigidbody.gravityScale;
        m_Rigidbody.isKinematic = false;
        m_Rigidbody.gravityScale = 0f;

        m_HasCreatedEffect = false;
        m_HasBeenCounted = false;
        // An object that cannot score starts as already scored, so both scoring paths skip it.
        m_HasScored = !m_CanScore;
        m_HasSideScored = !m_CanScore;
    }

    void Update() {
        if (!m_Activated) return;

        #region Stacking
        var t = Time.time;
        // Height is sampled every 0.2 seconds, and dy is the change since the last sample: 3.0
        // then 2.95 gives -0.05.
        if (t - m_PosCaptureTime > 0.2f) {
            var dy = m_Transform.position.y - m_LastCapturedY;
            m_PosCaptureTime = t;
            m_LastCapturedY = m_Transform.position.y;


            // A drop of more than 0.5 units in one sample means the object fell off the stack, so
            // its count is taken back.
            if (m_Stacked && dy < -0.5f) {
                m_Stacked = false;
                m_StackManager.CountDown();
            }

            // Counting up happens at most once, so after its first count, or after a fall, the
            // object never rejoins the stack.
            if (m_HasBeenCounted) return;

            // Moving down less than 0.1 units per sample, or rising, counts as resting.
            if (!m_Stacked && dy > -0.1f) {
                m_Stacked = true;
                m_HasBeenCounted = true;
                m_StackManager.CountUp();
            }
        }
        #endregion

        #region Side out points

        if (!m_HasSideScored) {
            // Leaving more than 1 unit past an edge scores once. The side effect is placed on that
            // edge, pointing back into the screen, and then the object is destroyed.
            if (m_Transform.position.x < m_MainCamera.minX - 1f) {
                m_HasSideScored = true;

                Vector3 p = m_Transform.position;
                p.x = m_MainCamera.minX;
                m_Player.CreateSideEffect(p, Vector3.right);

                ScoreView.Instance.CreateScoreEffect(m_Transform.position);
                GameManager.Instance.AddScore(1);
                SoundManager.Instance.PlayOneShot("Object_OutOfScreen", 0.5f);

                Destroy(gameObject);
            } else if (m_Transform.position.x > m_MainCamera.maxX + 1f) {
                m_HasSideScored = true;

                Vector3 p = m_Transform.position;
                p.x = m_MainCamera.maxX;
                m_Player.CreateSideEffect(p, Vector3.left);

                ScoreView.Instance.CreateScoreEffect(m_Transform.position);
                GameManager.Instance.AddScore(1);
                SoundManager.Instance.PlayOneShot("Object_OutOfScreen", 0.5f);

                Destroy(gameObject);
            }
        }

        #endregion
    }

    void OnDestroy() {
        // Balances the earlier CountUp when an object is destroyed while still stacked.
        if (m_Stacked) m_StackManager.CountDown();
    }

    void OnBecameVisible() {
        if (m_Collider != null) m_Collider.enabled = true;
    }

    void OnCollisionEnter2D(Collision2D _Collision) {
        if (_Collision.contacts.Length == 0) return;

        Collision(
            _Collision.gameObject.tag.Equals("Player"),
            _Collision.contacts[0].point,
            _Collision.contacts[0].normal,
            _Collision.transform.GetComponent<PhysicActivator>()
        );
    }

    void OnCollisionStay2D(Collision2D _Collision) {
        if (_Collision.contacts.Length == 0) return;

        Collision(
            _Collision.gameObject.tag.Equals("Player"),
            _Collision.contacts[0].point,
            _Collision.contacts[0].normal,
            _Collision.transform.GetComponent<PhysicActivator>()
        );
    }

    public void Collision(bool _ByPlayer, Vector3 _Point, Vector3 _Normal, PhysicActivator _OtherActivator) {
        if (_ByPlayer) {
            if (!m_HasCreatedEffect) {
                m_HasCreatedEffect = true;
                m_Player.CreateHitEffect(_Point, -_Normal);
            }

            if (!m_HasScored) {
                m_HasScored = true;
                GameManager.Instance.AddScore(1);
                ScoreView.Instance.CreateScoreEffect(_Point);

                if (m_Player.isPowered) {
                    // A powered player knocks the object off with its collider disabled. The
                    // method returns before Activate, so the object's gravity stays off.
                    m_Collider.enabled = false;
                    m_Rigidbody.AddForce((m_Transform.position - m_Player.transform.position).normalized * 1000f);
                    return;
                }
            }

            if (!m_Activated) Activate();
        } else {
            // Other contacts matter only when the other object is an activated PhysicActivator,
            // which passes activation on through touching objects.
            if (_OtherActivator == null) return;

            if (m_Activated) return;

            if (_OtherActivator.activated) Activate();
        }
    }

    public void Activate() {
        m_PosCaptureTime = Time.time;
        m_LastCapturedY = m_Transform.position.y;
        // Unparenting stops the object following its parent's movement. The sample baseline is
        // reset first, so the first dy is measured from this point.
        m_Transform.parent = null;
        m_Rigidbody.gravityScale = m_GravityScale;
        m_Activated = true;
    }
} //class PhysicActivator
