using System.Collections;
using UnityEngine;

public class EarthSkin : MonoBehaviour {
    public bool m_ScaleUp;
	public SpriteRenderer m_Renderer;

	Transform m_Transform;
	Vector3 m_ScaleBuffer;
	Vector2 m_SizeBuffer;

    void Awake() {
		m_Transform = transform;
		m_ScaleBuffer = m_Transform.localScale;
		if (!m_ScaleUp) m_SizeBuffer = m_Renderer.size;
    }

    public void PlayAsNew() {
        StartCoroutine(PlayAsNewCoroutine());
    }

    // Brings the skin in over half a second, from nothing to the scale or size it had at Awake.
    IEnumerator PlayAsNewCoroutine() {
        for (float t = 0f; t < 1f; ) {
            t += Time.deltaTime / 0.5f;
            if (m_ScaleUp) m_Transform.localScale = Vector3.Lerp(Vector3.zero, m_ScaleBuffer, t);
            else m_Renderer.size = Vector2.Lerp(Vector2.zero, m_SizeBuffer, t);
            yield return null;
        }
    }
}
