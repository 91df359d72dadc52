/*
 * Coin pickup. When the player touches it, it disables its own collider, spawns the gather effect
 * and plays a sound. It then flies for 0.3 s from the touch point toward a spot just inside the
 * camera's top-right corner. On arrival it adds one currency to the save, refreshes CurrencyView
 * with the new total, and destroys itself.
 */
using UnityEngine;
using System.Collections;

public class Currency : MonoBehaviour
{


    public GameObject m_GatherEffect;

    private Vector3 m_BasePos;
    private Vector3 m_DestPos;

    private Transform m_Transform;

    private MainCamera m_MainCamera;

    void Awake()
    {
        m_MainCamera = SingletonMB<MainCamera>.Instance;
        m_Transform = transform;
    }
	
	void OnTriggerEnter2D (Collider2D _Collider)
    {
        if (_Collider.gameObject.tag.Equals("Player"))
        {
            m_BasePos = m_Transform.position;
            // The target is 1 unit left of and 0.5 units below the camera's maximum corner, on the
            // z = 0 plane.
            m_DestPos = new Vector3(m_MainCamera.maxX - 1.0f, m_MainCamera.maxY - 0.5f, 0.0f);
            // Without this, further trigger contacts during the flight would start more coroutines
            // and each would add another coin.
            GetComponent<Collider2D>().enabled = false;

            Instantiate(m_GatherEffect, m_BasePos, m_GatherEffect.transform.rotation);
            SingletonMB<SoundManager>.Instance.PlayOneShot("Currency", 1.0f);

            StartCoroutine(GoToUI());
        }
	}



    IEnumerator GoToUI()
    {
        float time = 0.0f;
        float duration = 0.3f;

        while(time < 1.0f)
        {
            // Progress rises by deltaTime / 0.3 per frame and may overshoot 1 on the last frame.
            // Vector3.Slerp clamps its parameter, so the coin ends exactly on the destination.
            time += Time.deltaTime / duration;
            m_Transform.position = Vector3.Slerp(m_BasePos, m_DestPos, time);
            yield return null;
        }

        SaveManager saveManager = SingletonMB<SaveManager>.Instance;
        saveManager.AddCurrency(1);

        SingletonMB<CurrencyView>.Instance.SetCurrency(
                saveManager.GetCurrency(),
                true);


        Destroy(this.gameObject);
    }



}
