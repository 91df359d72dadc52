/*
 * On Awake, moves the object to a random world x between m_MinValue and m_MaxValue.
 */
using UnityEngine;
public class RandomizeX : MonoBehaviour
{
    public float m_MinValue;
    public float m_MaxValue;
    private void Awake()
    {
        Vector3 pos = transform.position;
        pos.x = UnityEngine.Random.Range(m_MinValue, m_MaxValue);
        transform.position = pos;
    }
}
