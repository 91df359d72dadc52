/*
 * Moves a pattern downward at a speed fixed from the score when it is created. The speed is scaled
 * by the static m_SpeedMultiplier, which every pattern shares. The pattern is destroyed on SAVE_ME
 * or an end phase.
 */
using UnityEngine;

public class Pattern : MonoBehaviour {
    public static float m_SpeedMultiplier = 1f;

    public float m_Height = 5f;

    public int m_MinScore = -1;
    public int m_MaxScore = -1;

    public int m_Probability = 1;

    public float m_NextDelay;

    Vector3 m_MovingOffset;


    Player m_Player;
    Transform m_Transform;
    Transform m_Target;

    void Awake() {
        m_Transform = transform;

        m_Target = DieZone.Instance.transform;

        m_Player = Player.Instance;

        // Speed grows linearly with score up to 500 points. A score of 250 gives the midpoint
        // between c_BaseSpeed and c_MaxSpeed, and any higher score above 500 gives c_MaxSpeed.
        var t = Mathf.Lerp(Constants.c_BaseSpeed, Constants.c_MaxSpeed, Mathf.Clamp01(GameManager.Instance.score / 500f));
        m_MovingOffset = new Vector3(0, -t);

        SingletonMB<GameManager>.Instance.onPhaseChanged += OnPhaseChanged;
    }

    void OnDestroy () {
        if (SingletonMB<GameManager>.Instance != null) {
            SingletonMB<GameManager>.Instance.onPhaseChanged -= OnPhaseChanged;
        }
    }

    void OnPhaseChanged(GamePhase _GamePhase) {
        if (_GamePhase == GamePhase.SAVE_ME || _GamePhase == GamePhase.NORMAL_END || _GamePhase == GamePhase.CHALLENGE_END) {
            Destroy(gameObject);
        }
    }

    void FixedUpdate() {
        m_Transform.position += m_MovingOffset * m_SpeedMultiplier * Time.deltaTime;
    }
} //class Pattern
