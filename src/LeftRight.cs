/*
 * Sweeps an obstacle back and forth across the camera width, eased by m_Curve, while Obstacle
 * keeps it active. Touching the player removes only this component and leaves the object where it
 * is.
 */
using UnityEngine;

public class LeftRight : MonoBehaviour, IActivable {
    public float m_Duration = 0.5f;
    public AnimationCurve m_Curve;

    bool m_IsActive;

    float m_MinX;
    float m_MaxX;
    
    bool m_LeftToRight;

    float m_Time;

    Vector3 m_PosBuffer;

    Transform m_Transform;
    MainCamera m_MainCamera;

    void Awake() {
        m_Transform = transform;
        m_MainCamera = MainCamera.Instance;

        m_LeftToRight = true;
    }

    void Start() {
        // The limits sit 0.5 units inside each camera edge.
        m_MinX = m_MainCamera.minX + 0.5f;
        m_MaxX = m_MainCamera.maxX - 0.5f;
    }

    void Update() {
        if (!m_IsActive) return;

        var t = (Time.time - m_Time) / m_Duration;
        // After each m_Duration the start time resets and the direction flips, and the position is
        // not moved on that frame.
        if (t >= 1) {
            m_Time = Time.time;
            m_LeftToRight = !m_LeftToRight;
            return;
        }

        m_PosBuffer = m_Transform.position;
        if (m_LeftToRight) {
            m_PosBuffer.x = Mathf.Lerp(m_MinX, m_MaxX, m_Curve.Evaluate(t));
        } else {
            m_PosBuffer.x = Mathf.Lerp(m_MaxX, m_MinX, m_Curve.Evaluate(t));
        }
        m_Transform.position = m_PosBuffer;
    }

    void OnPlayerTouched() {
        Destroy(this);
    }

	public void Activate() {
        m_IsActive = true;

        m_PosBuffer = m_Transform.position;
        m_Time = Time.time;
    }

    public void Desactivate() {
        m_IsActive = false;
    }
}
