/*
 * Pickup that enlarges the player by m_GrowPercent for m_Duration seconds through BonusManager.
 */
using UnityEngine;

public class BonusGrowCircle : Bonus
{



    public float m_GrowPercent = 1.5f;


    protected override void DoEffect()
    {
        SingletonMB<BonusManager>.Instance.GrowPlayer(m_GrowPercent, m_Duration);
    }


}
