/*
 * Boss projectile that falls at a random speed, can steer sideways toward the die zone, and can be
 * knocked back by the player to hurt the boss. Awake fixes the speed and start time, and Update
 * moves the bullet by m_MovementBuffer each frame. A player hit switches it to returning mode,
 * which stops the steering. A later boss hit then deals m_Damage and destroys the bullet.
 */
using UnityEngine;

public class BossBullet : MonoBehaviour {
    public bool m_CanBeReturned;
    public bool m_FollowDieZone;

    [Space]
    public int m_Damage;

    [Space]
    public AnimationCurve m_XCurve;
    public float m_XTimeToReach;

    [Space]
    public float m_MinXSpeed;
    public float m_MaxXSpeed;
    public float m_MinYSpeed;
    public float m_MaxYSpeed;

    [Space]
    public GameObject m_HitEffect;
    public GameObject m_Trail;


    float m_YSpeed;

    bool m_IsReturning;

    float m_Time;

    Vector3 m_MovementBuffer;

    Transform m_Transform;
    Transform m_DieZoneTr;
    SpriteRenderer m_Renderer;

    void Awake() {
        m_Transform = transform;
        m_Renderer = GetComponent<SpriteRenderer>();

        if (m_FollowDieZone) {
            m_DieZoneTr = DieZone.Instance.transform;
        }

        m_Time = Time.time;

        m_YSpeed = Random.Range(m_MinYSpeed, m_MaxYSpeed);

        m_MovementBuffer = new Vector3(0, -m_YSpeed, 0);
    }

    void Update() {
        if (!m_IsReturning && m_FollowDieZone) {
            // t grows from 0 to 1 over m_XTimeToReach seconds, so the sideways speed eases toward
            // ±1 unit per second in the die zone's direction and matches it once t reaches 1.
            var t = Mathf.Clamp01((Time.time - m_Time) / m_XTimeToReach);
            m_MovementBuffer.x = Mathf.Lerp(m_MovementBuffer.x, Mathf.Sign(m_DieZoneTr.position.x - m_Transform.position.x), t);
        }

        m_Transform.position += m_MovementBuffer * Time.deltaTime;
    }

    void OnCollisionEnter2D(Collision2D _Collision) {
        var otherGo = _Collision.gameObject;

        if (m_IsReturning && otherGo.tag.Equals("Boss")) {
            otherGo
                .GetComponent<Boss>()
                .TakeDamage(m_Damage);

            Instantiate(m_HitEffect, m_Transform.position, m_HitEffect.transform.rotation);
            Destroy(gameObject);
        } else if (m_CanBeReturned && !m_IsReturning && otherGo.tag.Equals("Player")) {
            m_IsReturning = true;

            // It bounces straight away from the player at the speed it fell with.
            m_MovementBuffer = m_YSpeed * (m_Transform.position - _Collision.transform.position).normalized;

            m_Renderer.color = Color.white;

            Destroy(m_Trail);

            m_Time = Time.time;
        }
    }
}
