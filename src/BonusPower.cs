using UnityEngine;

public class BonusPower : Bonus
{

    override protected void DoEffect()
    {
    }
}
