/*
 * Runs the timed grow and power bonuses as coroutines. Each one appears as a widget in
 * BonusContainerView showing its remaining seconds. Picking up a bonus that is already running
 * does not stack: it resets that bonus's progress so the full duration starts again. When the run
 * ends in either way, all coroutines stop, the player goes back to scale 1.0 and unpowered, and
 * both flags clear.
 */
using UnityEngine;
using System.Collections;

public class BonusManager : SingletonMB<BonusManager> {
    
    public Sprite m_GrowSprite;
    public Sprite m_PowerSprite;

    private bool m_IsGrowing;
    private float m_GrowTime;

    private bool m_IsPowered;
    private float m_PowerTime;

    private BonusContainerView m_BonusContainerView;


    void Awake()
    {
        m_BonusContainerView = SingletonMB<BonusContainerView>.Instance;
        SingletonMB<GameManager>.Instance.onPhaseChanged += OnPhaseChanged;
    }

    // At the end of a run the running bonuses end at once; BonusContainerView removes their widgets.
    void OnPhaseChanged(GamePhase _GamePhase)
    {
        if (_GamePhase == GamePhase.NORMAL_END || _GamePhase == GamePhase.CHALLENGE_END)
        {
            // Stopping the coroutines skips their own cleanup, so the player and the flags are
            // reset here.
            StopAllCoroutines();
            Player player = SingletonMB<Player>.Instance;
            player.Grow(1.0f);
            player.isPowered = false;
            m_IsGrowing = false;
            m_IsPowered = false;
        }
    }


    public void GrowPlayer(float _Percent, float _Duration)
    {
        if (m_IsGrowing)
        {
            // Setting progress back to zero gives the running coroutine its full original duration
            // again. The percent and duration of the new pickup are ignored.
            m_GrowTime = 0.0f;
            return;
        }

        m_IsGrowing = true;
        StartCoroutine(GrowPlayerCoroutine(_Percent, _Duration));
    }

    IEnumerator GrowPlayerCoroutine(float _Percent, float _Duration)
    {
        Player player = SingletonMB<Player>.Instance;
        player.Grow(_Percent);
        int index = m_BonusContainerView.RegisterBonus(m_GrowSprite, _Duration);

        m_GrowTime = 0.0f;
        // m_GrowTime is a progress fraction from 0 to 1. With a 10 s duration and a 0.02 s frame
        // it rises 0.002 per frame, and the widget shows (1 - progress) × 10 seconds left.
        while (m_GrowTime < 1.0f)
        {
            m_BonusContainerView.SetBonusDuration(index, (1.0f - m_GrowTime) * _Duration);
            m_GrowTime += Time.deltaTime / _Duration;
            yield return null;
        }
        // Grow(1.0f) is the same scale the end-of-run reset uses.
        player.Grow(1.0f);
        m_BonusContainerView.UnregisterBonus(index);

        m_IsGrowing = false;
    }

    public void PowerPlayer(float _Duration)
    {
        if (m_IsPowered)
        {
            // Like the grow bonus, a repeat pickup only restarts the progress of the running power
            // coroutine.
            m_PowerTime = 0.0f;
            return;
        }

        m_IsPowered = true;
        StartCoroutine(PowerPlayerCoroutine(_Duration));
    }

    IEnumerator PowerPlayerCoroutine(float _Duration)
    {
        Player player = SingletonMB<Player>.Instance;
        player.isPowered = true;
        int index = m_BonusContainerView.RegisterBonus(m_PowerSprite, _Duration);

        m_PowerTime = 0.0f;
        while (m_PowerTime < 1.0f)
        {
            m_BonusContainerView.SetBonusDuration(index, (1.0f - m_PowerTime) * _Duration);
            m_PowerTime += Time.deltaTime / _Duration;
            yield return null;
        }
        player.isPowered = false;
        m_BonusContainerView.UnregisterBonus(index);

        m_IsPowered = false;
    }


}
