/*
 * Base class for pickups with a message. On touch it queues the message, runs the subclass effect,
 * and then lets Collectible spawn its effect and destroy the object.
 */
using UnityEngine;

public class Bonus : Collectible
{
   

    public string m_Message;
    public float m_Duration = 10.0f;

	protected override void OnPlayerTouched ()
    {
		SingletonMB<ScoreView> .Instance .QueueBonusText(m_Message);
        DoEffect();
        base.OnPlayerTouched();
    }


    virtual protected void DoEffect()
    { 
    
    }


}
