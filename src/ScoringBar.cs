/*
 * Turns a bar green once the player touches it. It turns white again when it tilts more than 60
 * degrees from horizontal or moves beyond x ±2.5.
 */
using UnityEngine;

public class ScoringBar : MonoBehaviour {
    Transform m_Transform;
    SpriteRenderer m_Renderer;
    bool m_ComboStarted;

    void Awake() {
        m_Transform = transform;
        m_Renderer = GetComponent<SpriteRenderer>();
    }

    void Update() {
        if (!m_ComboStarted) return;

        var angle = Vector3.Angle(m_Transform.right, Vector3.right);
        var posX = m_Transform.position.x;
        if (angle > 60 || posX < -2.5f || posX > 2.5f) {
            m_ComboStarted = false;
            m_Renderer.color = Color.white;
        }
    }

    void OnCollisionEnter2D(Collision2D _Collision) {
        if (m_ComboStarted) return;

        if (_Collision.contacts.Length == 0) return;

        if (_Collision.gameObject.tag.Equals("Player")) {            
            // The raised sorting order is not reset when the combo ends.
            m_Renderer.sortingOrder = 5;

            m_ComboStarted = true;
            m_Renderer.color = Color.green;
        }
    }
}
