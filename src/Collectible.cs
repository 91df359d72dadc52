/*
 * Trigger pickup. When a collider tagged Player enters, it spawns the gather effect at its own
 * position, keeping the effect prefab's rotation, and destroys itself. Bonus overrides the touch
 * hook and calls this base version last.
 */
using UnityEngine;

public class Collectible : MonoBehaviour 
{


    public GameObject m_GatherEffect;




    void OnTriggerEnter2D(Collider2D _Collider)
    {
        if (_Collider.gameObject.tag.Equals("Player"))
        {
            OnPlayerTouched();
        }
    }


    virtual protected void OnPlayerTouched()
    {
        Instantiate(m_GatherEffect, this.transform.position, m_GatherEffect.transform.rotation);

        Destroy(this.gameObject);

    }

}
