/*
 * Destroys its object once it leaves a box around the camera view, and also reacts to game phase
 * changes from GameManager. The box is computed once in Awake, so later camera moves do not change
 * it.
 */
using UnityEngine;

public class OutSelfDestruct : MonoBehaviour {
    float m_UpOutY;
    float m_OutY;

    float m_MinOutX;
    float m_MaxOutX;

    Transform m_Transform;

    void Awake() {
        m_Transform = transform;

        m_MinOutX = MainCamera.Instance.minX - Constants.c_XDestructOffset;
        m_MaxOutX = MainCamera.Instance.maxX + Constants.c_XDestructOffset;
        m_OutY = MainCamera.Instance.minY - Constants.c_YDestructOffset;
        // The top limit is a fixed 20 units above the view rather than a Constants offset.
        m_UpOutY = MainCamera.Instance.maxY + 20f;

        SingletonMB<GameManager>.Instance.onPhaseChanged += OnGamePhaseChanged;
    }

    void OnDestroy () {
        if (SingletonMB<GameManager>.Instance != null) {
            SingletonMB<GameManager>.Instance.onPhaseChanged -= OnGamePhaseChanged;
        }
    }

    void Update() {
        if (
                m_Transform.position.x < m_MinOutX
            || m_Transform.position.x > m_MaxOutX
            || m_Transform.position.y < m_OutY
            || m_Transform.position.y > m_UpOutY
        ) {
            Destroy(gameObject);
        }
    }

    void OnGamePhaseChanged(GamePhase _GamePhase) {
        if (_GamePhase == GamePhase.NORMAL_END || _GamePhase == GamePhase.CHALLENGE_END) {
            // At an end phase only the collider is removed, so the object stops colliding but
            // still leaves and destroys itself as usual. SAVE_ME removes the object at once.
            Destroy(GetComponent<Collider2D>());
        } else if (_GamePhase == GamePhase.SAVE_ME) {
            Destroy(gameObject);
        }
    }
}
