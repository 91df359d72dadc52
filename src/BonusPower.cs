/*
 * Pickup that powers the player for the inherited m_Duration through BonusManager.
 */
using UnityEngine;

public class BonusPower : Bonus
{

    override protected void DoEffect()
    {
        SingletonMB<BonusManager>.Instance.PowerPlayer(m_Duration);
    }
}
