/*
 * Loads all achievement assets at startup and, while a run is in the GAME phase, checks them every
 * half second. At either end phase it stops the timed checks, checks every achievement once more,
 * and then asks the skin manager to check rewards. Evaluate skips entries the save manager reports
 * as passed, and during play it also skips entries not flagged for mid-run checks. A finished
 * entry queues its unlocked message on the score view and is recorded in the save under its save
 * id. Only phase changes set the evaluation flag and the timer.
 */
using UnityEngine;

public class AchievementManager : SingletonMB<AchievementManager>
{

    private const string c_AchievementPath = "Data/Achievements";
    /// <summary>
    /// Seconds between mid-run checks. Update fires a check on the first frame where more than this
    /// much time has passed since the last one, so with 0.5 the checks land just over half a second
    /// apart.
    /// </summary>
    private const float c_EvaluationRate = 0.5f;

    private AchievementData[] m_Achievements;

    private GameManager m_GameManager;
    private SaveManager m_SaveManager;
    private SkinManager m_SkinManager;


    private ScoreView m_ScoreView;
    private LocalizationManager m_LocalizationManager;

    private bool m_GameEval;
    private float m_Time;



    void Awake()
    {
        m_Achievements = Resources.LoadAll<AchievementData>(c_AchievementPath);
        
        m_GameManager = SingletonMB<GameManager>.Instance;
        m_SaveManager = SingletonMB<SaveManager>.Instance;
        m_SkinManager = SingletonMB<SkinManager>.Instance;

        m_ScoreView = SingletonMB<ScoreView>.Instance;
        m_LocalizationManager = SingletonMB<LocalizationManager>.Instance;

        m_GameEval = false;


        // The singleton instances fetched above must exist by this Awake. The phase event is the
        // only thing that turns the evaluation flag on or off.
        m_GameManager.onPhaseChanged += OnPhaseChanged;
    }



    // Update is called once per frame
    void Update ()
    {
        if (!m_GameEval)
        {
            return;
        }
        if (Time.time - m_Time > c_EvaluationRate)
        {
            m_Time = Time.time;
            Evaluate(true);
        }
	}

    void OnPhaseChanged(GamePhase _GamePhase)
    {
        if (_GamePhase == GamePhase.GAME)
        {
            m_GameEval = true;
            // Restarting the timer when play begins delays the first mid-run check by one
            // evaluation period.
            m_Time = Time.time;
        }
        else if (_GamePhase == GamePhase.NORMAL_END)
        {
            m_GameEval = false;
            Evaluate(false);
            m_SkinManager.CheckRewards();
        }
        else if (_GamePhase == GamePhase.CHALLENGE_END)
        {
            m_GameEval = false;
            Evaluate(false);
            m_SkinManager.CheckRewards();
        }
    }

    public void Evaluate(bool _DuringGameplay)
    {
        for(int i = 0; i < m_Achievements.Length; i++)
        {
            AchievementData achievement = m_Achievements[i];

            // This test runs before the gameplay filter, so entries already passed never reach
            // IsAchievementDone.
            if (m_SaveManager.HasPassedChallenge(achievement.m_SaveId))
            {
                continue;
            }

            if (_DuringGameplay && !achievement.m_CheckDuringGameplay)
            {
                continue;
            }

            if (achievement.IsAchievementDone())
            {
                m_ScoreView.QueueBonusText(achievement.GetUnlockedMessage());
                m_SaveManager.CompleteAchievement(achievement.m_SaveId);
            }
        }
    }



}
