/*
 * While a run is played (GAME or CONTINUE_GAME), spawns patterns just above the screen, one after
 * another: each is drawn at random, weighted by m_Probability, among the templates whose score
 * bounds (-1: none, inclusive) admit the current score, and the next comes after its m_NextDelay.
 */
using System.Collections.Generic;
using UnityEngine;

public class PatternGenerator : SingletonMB<PatternGenerator>
{
    public List<Pattern> m_Patterns;

    private float m_NextTime;
    private List<Pattern> m_Candidates = new List<Pattern>();

    private void Update()
    {
        GameManager gameManager = SingletonMB<GameManager>.Instance;
        if (gameManager.gamePhase != GamePhase.GAME && gameManager.gamePhase != GamePhase.CONTINUE_GAME)
        {
            return;
        }
        if (Time.time < m_NextTime)
        {
            return;
        }

        int score = gameManager.score;
        int totalProbability = 0;
        m_Candidates.Clear();
        for (int i = 0; i < m_Patterns.Count; ++i)
        {
            Pattern pattern = m_Patterns[i];
            if ((pattern.m_MinScore == -1 || score >= pattern.m_MinScore)
                && (pattern.m_MaxScore == -1 || score <= pattern.m_MaxScore))
            {
                m_Candidates.Add(pattern);
                totalProbability += pattern.m_Probability;
            }
        }
        if (m_Candidates.Count == 0)
        {
            return;
        }

        // The integer Random.Range excludes its top, so each candidate owns m_Probability values.
        int draw = Random.Range(0, totalProbability);
        Pattern chosen = m_Candidates[m_Candidates.Count - 1];
        for (int i = 0; i < m_Candidates.Count; ++i)
        {
            if (draw < m_Candidates[i].m_Probability)
            {
                chosen = m_Candidates[i];
                break;
            }
            draw -= m_Candidates[i].m_Probability;
        }

        Vector3 position = new Vector3(0f, SingletonMB<MainCamera>.Instance.maxY + Constants.c_GenerationOffset, 0f);
        Instantiate(chosen.gameObject, position, chosen.transform.rotation);
        m_NextTime = Time.time + chosen.m_NextDelay;
    }
}
