/*
 * Makes the sprite flicker while the component is enabled. After a random 1 to 1.5 second pause
 * the renderer is hidden and shown again a few times in quick random steps, and then the cycle
 * repeats.
 */
using System.Collections;
using UnityEngine;

public class Blink : MonoBehaviour
{
    private SpriteRenderer m_Renderer;
    private Coroutine m_Coroutine;
    private void Awake()
    {
        m_Renderer = GetComponent<SpriteRenderer>();
    }
    private void OnEnable()
    {
        m_Coroutine = StartCoroutine(BlinkCoroutine());
    }
    private void OnDisable()
    {
        if (m_Coroutine != null)
        {
            StopCoroutine(m_Coroutine);
        }
    }
    private IEnumerator BlinkCoroutine()
    {
        while (true)
        {
            yield return new WaitForSeconds(Random.Range(1.0f, 1.5f));
            // The integer overload of Random.Range excludes its upper bound, so each burst has 1
            // to 4 flickers.
            int iterCount = Random.Range(1, 5);
            for (int i = 0; i < iterCount; ++i)
            {
                yield return new WaitForSeconds(Random.Range(0.02f, 0.07f));
                m_Renderer.enabled = false;
                yield return new WaitForSeconds(Random.Range(0.02f, 0.07f));
                m_Renderer.enabled = true;
            }
        }
    }
}
