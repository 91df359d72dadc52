/*
 * Makes an eye blink at random moments while the object is enabled, by squashing its sprite height
 * to zero and back.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class EarthSkinEye : MonoBehaviour {
	SpriteRenderer m_Renderer;

	Coroutine m_AnimationCoroutine;

	Vector2 m_SizeBuffer;
	float m_BaseHeight;

	void Awake() {
		m_Renderer = GetComponent<SpriteRenderer>();
		m_SizeBuffer = m_Renderer.size;
		m_BaseHeight = m_SizeBuffer.y;
	}

	void OnEnable() {
		m_AnimationCoroutine = StartCoroutine(AnimateCoroutine());
	}

	void OnDisable() {
		// Restores the full height, so an eye disabled mid-blink does not stay half closed.
		m_SizeBuffer.y = m_BaseHeight;
		m_Renderer.size = m_SizeBuffer;

		if (m_AnimationCoroutine != null) StopCoroutine(m_AnimationCoroutine);
	}

	IEnumerator AnimateCoroutine() {
		float timePassed = 0;

		while (true) {
			// Waits 0.5 to 5 seconds, then closes over 0.3 seconds and reopens over 0.3 seconds.
			yield return new WaitForSeconds(Random.Range(0.5f, 5f));

			for (timePassed = 0f; timePassed < 1; ) {
				timePassed += Time.deltaTime / 0.3f;
				m_SizeBuffer.y = Mathf.Lerp(m_BaseHeight, 0f, timePassed);
				m_Renderer.size = m_SizeBuffer;
				yield return null;
			}

			for (timePassed = 0f; timePassed < 1; ) {
				timePassed += Time.deltaTime / 0.3f;
				m_SizeBuffer.y = Mathf.Lerp(0f, m_BaseHeight, timePassed);
				m_Renderer.size = m_SizeBuffer;
				yield return null;
			}
		}
	}
}
