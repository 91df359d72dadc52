/*
 * Shows the score, the best score and a challenge's seconds left, spawns the score effect where a
 * point is made, and shows queued bonus texts one after another, each for m_BonusTextDuration
 * seconds, hiding the bonus text once the queue is empty.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

public class ScoreView : SingletonMB<ScoreView>
{
    public Text m_ScoreText;
    public Text m_BestScoreText;
    public Text m_TimeText;
    public Text m_BonusText;
    public GameObject m_ScoreEffect;
    public float m_BonusTextDuration = 1.5f;

    private Queue<string> m_BonusTexts = new Queue<string>();
    private bool m_IsShowingBonus;

    public void SetScore(int _Score)
    {
        m_ScoreText.text = _Score.ToString();
    }

    public void SetBestScore(int _Score)
    {
        m_BestScoreText.text = _Score.ToString();
    }

    public void SetRemainingTime(float _ElapsedTime, float _Duration)
    {
        m_TimeText.text = Mathf.Max(0, Mathf.CeilToInt(_Duration - _ElapsedTime)).ToString();
    }

    public void CreateScoreEffect(Vector3 _Position)
    {
        Instantiate(m_ScoreEffect, _Position, Quaternion.identity);
    }

    public void QueueBonusText(string _Text)
    {
        m_BonusTexts.Enqueue(_Text);
        if (!m_IsShowingBonus)
        {
            StartCoroutine(BonusTextCoroutine());
        }
    }

    private IEnumerator BonusTextCoroutine()
    {
        m_IsShowingBonus = true;
        while (m_BonusTexts.Count > 0)
        {
            m_BonusText.text = m_BonusTexts.Dequeue();
            m_BonusText.enabled = true;
            yield return new WaitForSeconds(m_BonusTextDuration);
        }
        m_BonusText.enabled = false;
        m_IsShowingBonus = false;
    }
}
