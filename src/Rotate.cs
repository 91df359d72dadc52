/*
 * Spins the object about its z axis at m_Speed degrees per second.
 */
using UnityEngine;
public class Rotate : MonoBehaviour
{
    public float m_Speed;
    private Transform m_Transform;
    private void Awake()
    {
        m_Transform = transform;
    }
    private void Update()
    {
        m_Transform.Rotate(Vector3.forward, m_Speed * Time.deltaTime);
    }
}
