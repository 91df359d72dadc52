/*
 * One achievement as a project asset: done once the current score reaches m_Score. Its save id is
 * also the localization id of the message shown when it is unlocked.
 */
using UnityEngine;

public class AchievementData : ScriptableObject
{
    public string m_SaveId;
    public bool m_CheckDuringGameplay;
    public int m_Score;

    public bool IsAchievementDone()
    {
        return SingletonMB<GameManager>.Instance.score >= m_Score;
    }

    public string GetUnlockedMessage()
    {
        return SingletonMB<LocalizationManager>.Instance.GetText(m_SaveId);
    }
}
