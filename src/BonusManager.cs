using UnityEngine;
using System.Collections;

public class BonusManager : SingletonMB<BonusManager> {
    
    private bool m_IsGrowing;
    private float m_GrowTime;

    private bool m_IsPowered;
    private float m_PowerTime;

    private BonusContainerView m_BonusContainerView;


    void Awake()
    {
        m_BonusContainerView = SingletonMB<BonusContainerView>.Instance;
    }


    public void GrowPlayer(float _Percent, float _Duration)
    {
        if (m_IsGrowing)
        {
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

        m_GrowTime = 0.0f;
        while (m_GrowTime < 1.0f)
        {
            m_GrowTime += Time.deltaTime / _Duration;
            yield return null;
        }
        player.Grow(1.0f);

        m_IsGrowing = false;
    }


}
