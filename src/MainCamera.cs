/*
 * Gives the world edges of what the orthographic Camera on this object sees: half its size
 * above and below its position, and that times its aspect to the left and right.
 */
using UnityEngine;

public class MainCamera : SingletonMB<MainCamera>
{
    private Camera m_Camera;

    public float minX { get { return transform.position.x - m_Camera.orthographicSize * m_Camera.aspect; } }
    public float maxX { get { return transform.position.x + m_Camera.orthographicSize * m_Camera.aspect; } }
    public float minY { get { return transform.position.y - m_Camera.orthographicSize; } }
    public float maxY { get { return transform.position.y + m_Camera.orthographicSize; } }

    private void Awake()
    {
        m_Camera = GetComponent<Camera>();
    }
}
