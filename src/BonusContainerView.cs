/*
 * Shows one icon-and-countdown widget for each active bonus. RegisterBonus spawns a widget from
 * the prefab and returns a slot index, which callers then pass to SetBonusDuration and
 * UnregisterBonus. Freed slots are set to null and reused by later registrations. At the end of a
 * normal or challenge run, every widget still present is destroyed.
 */
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

public class BonusContainerView : SingletonMB<BonusContainerView>
{
	public GameObject m_BonusPrefab;

	private List<BonusView> m_Bonuses;
		
	private void Awake()
	{
        GameManager.Instance.onPhaseChanged += OnPhaseChanged;
    }

	private void OnDestroy()
	{
        if(GameManager.Instance != null)
        {
            GameManager.Instance.onPhaseChanged -= OnPhaseChanged;
        }
	}
	
	private void OnPhaseChanged(GamePhase _GamePhase)
	{
		if(_GamePhase == GamePhase.NORMAL_END || _GamePhase == GamePhase.CHALLENGE_END)
		{
			if(m_Bonuses != null)
			{
				for(int i = 0; i < m_Bonuses.Count; ++i)
				{
					if(m_Bonuses[i] != null)
					{
						Destroy(m_Bonuses[i].gameObject);
					}
				}
			}
		}
	}
	public int RegisterBonus(Sprite _Sprite, float _Duration)
	{
		if(m_Bonuses == null)
		{
			m_Bonuses = new List<BonusView>();
		}
		var go = Instantiate(m_BonusPrefab, transform);
		var bonus = go.GetComponent<BonusView>();
		bonus.m_Sprite.sprite = _Sprite;
		// The first label uses default float formatting. Later updates use "#", which rounds to a
		// whole number.
		bonus.m_Text.text = _Duration.ToString();
		for (int i = 0; i < m_Bonuses.Count; ++i)
		{
			// Unity's overloaded == treats destroyed widgets as null, so slots cleared at the end
			// of a run are reused as well.
			if (m_Bonuses[i] == null)
			{
				m_Bonuses[i] = bonus;
				return i;
			}
		}
        m_Bonuses.Add(bonus);
        return m_Bonuses.Count - 1;
    }

    public void UnregisterBonus(int _Index)
    {
        // The index must refer to a live slot that RegisterBonus returned.
        Destroy(m_Bonuses[_Index].gameObject);
        m_Bonuses[_Index] = null;
    }

    public void SetBonusDuration(int _Index, float _Duration)
    {
		if(m_Bonuses[_Index] != null)
        {
            m_Bonuses[_Index].m_Text.text = _Duration.ToString("#");
        }        
    }
}
