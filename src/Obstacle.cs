/*
 * Keeps an obstacle's physics off until it activates, either at once or after m_ActivationDelay
 * seconds. Activating lets its Rigidbody2D move, starts every IActivable component on the object
 * and can push it with a force. Once active, the obstacle destroys itself after going more than
 * c_GarbageSafeOffset past the camera bounds.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

[RequireComponent(typeof(Rigidbody2D))]
public class Obstacle : MonoBehaviour {
    public bool m_HasActivationDelay;
    public float m_ActivationDelay;
    [Space]
    public bool m_HasForce;
    public Vector2 m_Force;
    public float m_ForcePower;


    bool m_IsActive;
    protected Transform m_Transform;
    protected Rigidbody2D m_Rigidbody;
    protected MainCamera m_MainCamera;

    void Awake() {
        m_Transform = transform;
        m_Rigidbody = GetComponent<Rigidbody2D>();
        m_MainCamera = MainCamera.Instance;

        // Starting deactivated makes the body kinematic and calls Desactivate on each IActivable
        // before any delay begins.
        Activate(false);
        if (m_HasActivationDelay) {
            StartCoroutine(WaitAndActivate());
        } else {
            Activate(true);
        }
    }

    IEnumerator WaitAndActivate() {
        yield return new WaitForSeconds(m_ActivationDelay);
        Activate(true);
    }

    protected virtual void Activate(bool _Activate) {
        m_IsActive = _Activate;
        // The body is kinematic while inactive, so gravity and collisions do not move it.
        m_Rigidbody.isKinematic = !_Activate;
        foreach (IActivable activable in GetComponents<IActivable>()) {
            if (_Activate) activable.Activate();
            else activable.Desactivate();
        }

        if (m_HasForce) {
            // The force direction is normalized, so only m_ForcePower sets its strength.
            m_Rigidbody.AddForce(m_Force.normalized * m_ForcePower);
        }
    }

    void Update() {
        if (!m_IsActive) return;

        if (
                m_Transform.position.x < m_MainCamera.minX - Constants.c_GarbageSafeOffset
            || m_Transform.position.x > m_MainCamera.maxX + Constants.c_GarbageSafeOffset
            || m_Transform.position.y < m_MainCamera.minY - Constants.c_GarbageSafeOffset
            || m_Transform.position.y > m_MainCamera.maxY + Constants.c_GarbageSafeOffset
        ) {
            Destroy(gameObject);
        }
    }
} //class Obstacle
