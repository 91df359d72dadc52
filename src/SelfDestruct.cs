/*
 * Destroys its own game object m_Duration seconds after Awake, by waiting in a coroutine.
 */
using System.Collections;
using UnityEngine;

public class SelfDestruct : MonoBehaviour
{
    public float m_Duration;
    private void Awake()
    {
        StartCoroutine(WaitAndDestroy());
    }
    private IEnumerator WaitAndDestroy()
    {
        yield return new WaitForSeconds(m_Duration);
        Destroy(gameObject);
    }
}
