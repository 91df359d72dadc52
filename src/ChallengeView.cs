/*
 * Lists the challenges of Resources/Data/Challenges, one item each under this object: its Text
 * shows the localized title and its Image, the passed mark, is shown once the challenge is passed.
 * A challenge button launches the challenge at its index.
 */
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

public class ChallengeView : SingletonMB<ChallengeView>
{
    private const string c_ChallengePath = "Data/Challenges";

    public GameObject m_ItemPrefab;

    private ChallengeData[] m_Challenges;
    private List<GameObject> m_Items = new List<GameObject>();

    public void Load()
    {
        for (int i = 0; i < m_Items.Count; ++i)
        {
            Destroy(m_Items[i]);
        }
        m_Items.Clear();

        m_Challenges = Resources.LoadAll<ChallengeData>(c_ChallengePath);
        LocalizationManager localizationManager = SingletonMB<LocalizationManager>.Instance;
        SaveManager saveManager = SingletonMB<SaveManager>.Instance;

        for (int i = 0; i < m_Challenges.Length; ++i)
        {
            GameObject item = Instantiate(m_ItemPrefab, transform);
            item.GetComponent<Text>().text = localizationManager.GetText(m_Challenges[i].m_SaveId);
            item.GetComponent<Image>().enabled = saveManager.HasPassedChallenge(m_Challenges[i].m_SaveId);
            m_Items.Add(item);
        }
    }

    public void OnChallengeButton(int _Index)
    {
        SingletonMB<GameManager>.Instance.LaunchChallenge(m_Challenges[_Index]);
    }
}
