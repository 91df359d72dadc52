/*
 * Draws a trail behind its object in the LineRenderer on it. Each frame the object's position is
 * added at the front of up to m_PointCount points, and the older points are carried down by
 * m_Offset units a second. Reset clears the trail.
 */
using System.Collections.Generic;
using UnityEngine;

public class ManualTrail : MonoBehaviour
{
    public float m_Offset;
    public int m_PointCount = 20;

    private List<Vector3> m_Points;
    private LineRenderer m_LineRenderer;
    private Transform m_Transform;

    public float offset { get { return m_Offset; } set { m_Offset = value; } }

    private void Awake()
    {
        m_Transform = transform;
        m_LineRenderer = GetComponent<LineRenderer>();
        m_Points = new List<Vector3>();
    }

    private void Update()
    {
        Vector3 fall = Vector3.down * (m_Offset * Time.deltaTime);
        for (int i = 0; i < m_Points.Count; ++i)
        {
            m_Points[i] += fall;
        }

        m_Points.Insert(0, m_Transform.position);
        if (m_Points.Count > m_PointCount)
        {
            m_Points.RemoveAt(m_Points.Count - 1);
        }

        m_LineRenderer.positionCount = m_Points.Count;
        for (int i = 0; i < m_Points.Count; ++i)
        {
            m_LineRenderer.SetPosition(i, m_Points[i]);
        }
    }

    public void Reset()
    {
        m_Points.Clear();
        m_LineRenderer.positionCount = 0;
    }
}
