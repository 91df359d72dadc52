/*
 * Sweeps a UI element back and forth horizontally around its anchored x from Awake, between
 * -m_XOffset and +m_XOffset. Each pass takes m_Duration seconds, eased by m_Curve. Every enable
 * restarts the sweep with a pass from -m_XOffset to +m_XOffset.
 */
using UnityEngine;
public class TutoHand : MonoBehaviour
{
    public float m_XOffset;
    public float m_Duration;
    public AnimationCurve m_Curve;
	private RectTransform m_Transform;
    private float m_BaseXOffset;
    private bool m_IsGoingLeft;
	private Vector3 m_PosBuffer;
    private float m_Time;
	
    private void Awake()
    {
		m_Transform = GetComponent<RectTransform>();
        m_PosBuffer = m_Transform.anchoredPosition;
        m_BaseXOffset = m_PosBuffer.x;
    }
    private void OnEnable()
    {
        m_IsGoingLeft = false;
        m_Time = Time.time;
    }
    private void Update()
    {
        float time = (Time.time - m_Time) / m_Duration;
        // When a pass finishes, this frame only flips the direction and restarts the clock. The
        // element therefore keeps its last position for one frame.
        if (time >= 1.0f)
        {
            m_Time = Time.time;
            m_IsGoingLeft = !m_IsGoingLeft;
            return;
        }
        if (m_IsGoingLeft)
        {
            m_PosBuffer.x = m_BaseXOffset + Mathf.Lerp(m_XOffset, -m_XOffset, m_Curve.Evaluate(time));
        }
        else
        {
            m_PosBuffer.x = m_BaseXOffset + Mathf.Lerp(-m_XOffset, m_XOffset, m_Curve.Evaluate(time));
        }
        m_Transform.anchoredPosition = m_PosBuffer;
    }
}
