/*
 * Base boss that starts its life at m_Life and shows the shared LifeView bar, full, while it
 * exists, hiding it on destroy. Subclasses extend it through AwakeSpecific, OnDestroySpecific and
 * TakeDamage.
 */
using UnityEngine;

public class Boss : MonoBehaviour {
    public int m_Life;


    int m_CurrentLife;

    LifeView m_LifeView;

    public int life { get { return m_CurrentLife; } }

    void Awake() {
        m_CurrentLife = m_Life;

        m_LifeView = LifeView.Instance;
        m_LifeView.SetFillValue(1);
        m_LifeView.SetVisible(true);

        AwakeSpecific();
    }

    void OnDestroy() {
        m_LifeView.SetVisible(false);

        OnDestroySpecific();
    }

    protected virtual void AwakeSpecific() { }
    protected virtual void OnDestroySpecific() { }

	public virtual void TakeDamage(int _Damage) {
        m_CurrentLife -= _Damage;

        // The bar shows the fraction of life left: m_Life 100 with 75 left fills it to 0.75.
        float t = (float) m_CurrentLife / m_Life;
        m_LifeView.SetFillValue(t);
    }
} //class Boss
