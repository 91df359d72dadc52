/*
 * Boss that fires bullets from m_BulletSpot at random intervals, firing more per volley as its
 * life drops, and blinks its sprite when hit. Both behaviours run as coroutines started from the
 * base class hooks. The blink coroutine handle is kept so that a new hit can restart the blinking.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class DaemonBoss : Boss {
    public GameObject m_Bullet;
    public Transform m_BulletSpot;
    public float m_MinBulletRate;
    public float m_MaxBulletRate;


    SpriteRenderer m_Renderer;
    Color m_ColorBuffer;

    Coroutine m_TakeDamageCoroutine;

    protected override void AwakeSpecific() {
        m_Renderer = GetComponent<SpriteRenderer>();
        m_ColorBuffer = Color.white;

        StartCoroutine(FireCoroutine());
    }

    IEnumerator FireCoroutine() {
        while (true) {
            yield return new WaitForSeconds(Random.Range(m_MinBulletRate, m_MaxBulletRate));

            // Thresholds are fractions of m_Life. With m_Life 100, life below 20 fires three
            // bullets 0.3 units apart, life below 50 fires two at ±0.3, and otherwise one bullet
            // leaves from the spot itself.
            if (life < m_Life * 0.2) {
                for (int i = 0; i < 3; i++) {
                    Instantiate(
                        m_Bullet,
                        m_BulletSpot.position + new Vector3((i-1) * 0.3f, 0, 0),
                        Quaternion.identity
                    );
                }
            } else if (life < m_Life * 0.5) {
                Instantiate(
                    m_Bullet,
                    m_BulletSpot.position + new Vector3(-0.3f, 0, 0),
                    Quaternion.identity
                );

                Instantiate(
                    m_Bullet,
                    m_BulletSpot.position + new Vector3(0.3f, 0, 0),
                    Quaternion.identity
                );
            } else {
                Instantiate(
                    m_Bullet,
                    m_BulletSpot.position,
                    Quaternion.identity
                );
            }
        }
    }

	public override void TakeDamage(int _Damage) {
        base.TakeDamage(_Damage);

        // Stopping the running blink first keeps two coroutines from writing alpha at the same
        // time, and the new one starts the three blinks over.
        if (m_TakeDamageCoroutine != null) StopCoroutine(m_TakeDamageCoroutine);
        m_TakeDamageCoroutine = StartCoroutine(TakeDamageCoroutine());
    }

    IEnumerator TakeDamageCoroutine() {
        // Three blinks, each fading alpha from 1 to 0.2 over 0.05 seconds and back again, take
        // about 0.3 seconds in all.
        for (int i = 0; i < 3; i++) {
            for (float t = 0; t < 1; ) {
                t += Time.deltaTime / 0.05f;
                m_ColorBuffer.a = Mathf.Lerp(1f, 0.2f, t);
                m_Renderer.color = m_ColorBuffer;

                yield return null;
            }

            for (float t = 0; t < 1; ) {
                t += Time.deltaTime / 0.05f;
                m_ColorBuffer.a = Mathf.Lerp(0.2f, 1f, t);
                m_Renderer.color = m_ColorBuffer;

                yield return null;
            }
        }
    }
} //class DaemonBoss
