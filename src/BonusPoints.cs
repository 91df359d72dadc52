/*
 * Pickup that adds m_Points to the score through GameManager.
 */
using UnityEngine;

public class BonusPoints : Bonus
{



    public int m_Points = 10;



    override protected void DoEffect()
    {

        SingletonMB<GameManager>.Instance.AddScore(m_Points);

    }


}
