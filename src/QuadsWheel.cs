/*
 * Spins its object around the Z axis at m_RotationSpeed degrees per second.
 */
using UnityEngine;

public class QuadsWheel : MonoBehaviour {
    public float m_RotationSpeed;

    Transform m_Transform;

    void Awake() {
        m_Transform = transform;
    }

    void Update() {
        m_Transform.Rotate(Vector3.forward, m_RotationSpeed * Time.deltaTime);
    }
}
