/*
 * One challenge as a project asset: its save id (also its title's localization id), the special
 * set and speed it is played with, what the score view shows, and what passes it: surviving
 * m_Duration seconds with at least m_TargetScore points.
 */
using UnityEngine;

public class ChallengeData : ScriptableObject
{
    public string m_SaveId;
    public string m_SpecialSet;
    public bool m_DisplayScore;
    public bool m_DisplayTime;
    public float m_Duration;
    public int m_TargetScore;
    public float m_SpeedMultiplier = 1f;

    public void StartChallenge()
    {
        SingletonMB<GameManager>.Instance.SetRemainingTime(m_Duration);
        Pattern.m_SpeedMultiplier = m_SpeedMultiplier;
    }

    public void EndChallenge()
    {
        Pattern.m_SpeedMultiplier = 1f;
    }

    public bool IsChallengeDone()
    {
        GameManager gameManager = SingletonMB<GameManager>.Instance;
        return gameManager.elapsedTime >= m_Duration && gameManager.score >= m_TargetScore;
    }
}
