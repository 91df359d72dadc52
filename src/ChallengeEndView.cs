/*
 * Drives the challenge result screen. On every game phase change it hides the result images, text
 * and continue button. Only for CHALLENGE_END does it show the success or failure image with its
 * localized text, play the matching one-shot sound, and reveal continue. The continue button moves
 * the game to the challenge menu phase.
 */
using UnityEngine;
using UnityEngine.UI;

public class ChallengeEndView : SingletonMB<ChallengeEndView>
{
	public Image m_SuccessImage;
	public Image m_FailImage;
	public Text m_Text;
    public GameObject m_Continue;
    private GameManager m_GameManager;
    private LocalizationManager m_LocalizationManager;
    private SoundManager m_SoundManager;
    
    private void Awake()
	{
        m_GameManager = GameManager.Instance;
        m_LocalizationManager = LocalizationManager.Instance;
        m_SoundManager = SoundManager.Instance;

		m_GameManager.onPhaseChanged += OnPhaseChanged;
	}

	private void OnPhaseChanged(GamePhase _GamePhase)
	{
        // Clearing everything first leaves the screen hidden in every phase except CHALLENGE_END.
        m_FailImage.enabled = false;
        m_SuccessImage.enabled = false;
        m_Text.enabled = false;
        m_Continue.SetActive(false);

        if (_GamePhase == GamePhase.CHALLENGE_END)
		{
            if (m_GameManager.isChallengeSuccess)
            {
                m_Text.text = m_LocalizationManager.GetText("Challenge_Success");
                m_SuccessImage.enabled = true;
                m_SoundManager.PlayOneShot("SuccessChallenge", 1.0f);
			}
			else
            {
                m_Text.text = m_LocalizationManager.GetText("Challenge_Failed");
                m_FailImage.enabled = true;
                m_SoundManager.PlayOneShot("FailedChallenge", 1.0f);
			}
            m_Continue.SetActive(true);
            m_Text.enabled = true;
        }
	}

	public void OnContinueButton()
    {
        SingletonMB<GameManager>.Instance.ChangePhase(GamePhase.CHALLENGE_MENU);
    }
}
