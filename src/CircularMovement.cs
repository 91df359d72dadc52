/*
 * Moves the object each frame along an ellipse centred on its starting local position. The radii
 * are m_AmpX and m_AmpY, and m_TimeMult is the angular speed in radians per second.
 */
using UnityEngine;
public class CircularMovement : MonoBehaviour
{
    public float m_TimeMult;
    public float m_AmpX;
    public float m_AmpY;
    private Transform m_Transform;
    private Vector3 m_StartPos;
    private Vector3 m_PosBuffer;
    private void Awake()
    {
        m_Transform = transform;
        m_StartPos = m_Transform.localPosition;
        m_PosBuffer = Vector3.zero;
    }
    private void Update()
    {
        m_PosBuffer.x = Mathf.Cos(Time.time * m_TimeMult) * m_AmpX;
        m_PosBuffer.y = Mathf.Sin(Time.time * m_TimeMult) * m_AmpY;
        m_Transform.localPosition = m_StartPos + m_PosBuffer;
    }
}
