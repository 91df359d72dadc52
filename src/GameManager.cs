/*
 * Runs one play session as a phase state machine. The launch methods set challenge mode and the
 * current challenge, then enter GAME, which resets the score and timer and loads a special set.
 * Die and the save-me buttons route to NORMAL_END or CHALLENGE_END; the first end in a run can
 * instead divert to SAVE_ME, which freezes time until the rewarded-video callback or the game-over
 * button resumes it. Update polls challenge completion while playing, and the end phases report
 * analytics, show a rating prompt or a delayed interstitial, and persist scores.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;
using CrossPromo.Unity;
using CrossPromo.Unity.Models;

/// <summary>
/// The cross-promo delegate callbacks at the bottom only log.
/// </summary>
public class GameManager : SingletonMB<GameManager>,ICrossPromoDelegate {

	private int m_Score;

	private GamePhase m_GamePhase;

	private bool m_IsChallenge;
	private bool m_ChallengeSuccess;
	private ChallengeData m_CurrentChallenge;

	private float m_SessionStartTime;
	/// <summary>
	/// Stored by SetRemainingTime and read only for the countdown display in ChallengeLoop.
	/// </summary>
	private float m_RemainingTime;

	private ChallengeView m_ChallengeView;
	private SkinView m_SkinView;
	private ScoreView m_ScoreView;
	private SaveManager m_SaveManager;
	private SaveMeView m_SaveMeView;
	/// <summary>
	/// Allows one save-me offer per run. It is cleared on entering GAME but not on CONTINUE_GAME,
	/// so a second death after continuing goes straight to the end phase.
	/// </summary>
	private bool m_HasUsedSaveMe;

	/// <summary>
	/// Reused for every tracking call and cleared before each one.
	/// </summary>
	private Dictionary<string,object> m_TrackingParams;

	private SpecialData m_SpecialSet;

	public delegate void OnPhaseChanged( GamePhase _GamePhase );
	public event OnPhaseChanged onPhaseChanged;

	public int score { get { return m_Score; } }
	public GamePhase gamePhase { get { return m_GamePhase; } }
	public bool isChallenge { get { return m_IsChallenge; } }
	public bool isChallengeSuccess { get { return m_ChallengeSuccess; } }
	public ChallengeData currentChallenge { get { return m_CurrentChallenge; } }
	/// <summary>
	/// Time.time is scaled time, so it stops advancing while SAVE_ME holds timeScale at 0.
	/// </summary>
	public float elapsedTime { get { return Time.time - m_SessionStartTime; } }
	public SpecialData specialSet { get { return m_SpecialSet; } }

	private void Awake()
	{
		Application.targetFrameRate = 60;

		m_ChallengeView = SingletonMB<ChallengeView>.Instance;
		m_SkinView = SingletonMB<SkinView>.Instance;
		m_ScoreView = SingletonMB<ScoreView>.Instance;
		m_SaveManager = SingletonMB<SaveManager>.Instance;
		m_SaveMeView = SingletonMB<SaveMeView>.Instance;
		// Kept hidden until the SAVE_ME phase activates it.
		m_SaveMeView.gameObject.SetActive( false );

		m_TrackingParams = new Dictionary<string,object>();
	}

	private void Start()
	{
		VoodooSauce.ShowBanner( OnBannerDisplayed );
		ChangePhase( GamePhase.MAIN_MENU );
	}

	private void OnDestroy()
	{
		m_TrackingParams.Clear();
		// Uses time since scene load rather than elapsedTime, so it covers the whole scene and not
		// just the last run.
		m_TrackingParams.Add( "ElapsedTime", Time.timeSinceLevelLoad );
		VoodooSauce.TrackCustomEvent( "SessionEnded", m_TrackingParams );
	}

	public void Die()
	{
		if( m_IsChallenge )
		{
			m_ChallengeSuccess = false;
			ChangePhase( GamePhase.CHALLENGE_END );
		}
		else
		{
			ChangePhase( GamePhase.NORMAL_END );
		}
	}

	private bool NeedToDisplayScore()
	{
		// Normal games always show the score; challenges show it only when their data asks for it.
		// LaunchChallenge guarantees a challenge is set whenever m_IsChallenge is true.
		return ( !m_IsChallenge || m_CurrentChallenge.m_DisplayScore );
	}

	private void OnRewardedVideo( bool _Completed )
	{
		// Undoes the pause that SAVE_ME applied, whether or not the video was completed.
		Time.timeScale = 1;

		m_SaveMeView.gameObject.SetActive( false );

		if( _Completed )
		{
			ChangePhase( GamePhase.CONTINUE_GAME );
		}
		else
		{
			if( m_IsChallenge )
			{
				ChangePhase( GamePhase.CHALLENGE_END );
			}
			else
			{
				ChangePhase( GamePhase.NORMAL_END );
			}
		}
	}

	private void OnInterstitialComplete()
	{

	}

	public void OnSaveMeButton()
	{
		VoodooSauce.ShowRewardedVideo( OnRewardedVideo );
	}

	public void OnGameOverButton()
	{
		m_SaveMeView.gameObject.SetActive( false );
		Time.timeScale = 1;

		if( m_IsChallenge )
		{
			ChangePhase( GamePhase.CHALLENGE_END );
		}
		else
		{
			ChangePhase( GamePhase.NORMAL_END );
		}
	}

	private void OnBannerDisplayed( float _Height )
	{
	}

	/// <summary>
	/// Does entry work for the given phase, toggles the menu views, stores the phase and then
	/// notifies subscribers. End phases may call this method recursively with SAVE_ME.
	/// </summary>
	public void ChangePhase( GamePhase _GamePhase )
	{
		switch (_GamePhase) {
			case GamePhase.MAIN_MENU:
				m_ScoreView.SetBestScore( m_SaveManager.GetBestScore() );
				break;

			case GamePhase.GAME:
				VoodooSauce.OnGameStarted();
				m_HasUsedSaveMe = false;
				if( m_IsChallenge )
				{
					// For example, a challenge set named X loads from c_SpecialPath + "X/Special".
					m_SpecialSet = Resources.Load<SpecialData>( Constants.c_SpecialPath + m_CurrentChallenge.m_SpecialSet + "/Special" );
					m_CurrentChallenge.StartChallenge();
				}
				else
				{
					m_SpecialSet = Resources.Load<SpecialData>( Constants.c_SpecialPath + "Default/Special" );
				}

				// CONTINUE_GAME skips this reset, so a saved run keeps its score and start time.
				m_Score = 0;
				m_SessionStartTime = Time.time;

				if( NeedToDisplayScore() )
				    m_ScoreView.SetScore( 0 );
				break;

			case GamePhase.CONTINUE_GAME:
				VoodooSauce.TrackCustomEvent( "SaveMe" );
				break;

			case GamePhase.SAVE_ME:
				Time.timeScale = 0;
				m_SaveMeView.gameObject.SetActive( true );
				break;

			case GamePhase.NORMAL_END:
				m_TrackingParams.Clear();
				m_TrackingParams.Add( "Score", score );
				m_TrackingParams.Add( "ElapsedTime", elapsedTime );
				VoodooSauce.TrackCustomEvent( "NormalGame", m_TrackingParams );
				// Offers save-me instead of ending when it is unused and a video is ready.
				if( !m_HasUsedSaveMe && VoodooSauce.IsRewardedVideoAvailable() )
				{
					m_HasUsedSaveMe = true;
					ChangePhase( GamePhase.SAVE_ME );
					// Returning skips the common tail, so the stored phase becomes SAVE_ME, not
					// NORMAL_END, and subscribers are told only about SAVE_ME.
					return;
				}
				else
				{
					VoodooSauce.OnGameFinished( false, m_Score );
					// The rating prompt takes precedence; the interstitial is shown only when the
					// prompt is not and the player is not premium.
					if( PaperPlaneTools.RateBox.Instance.CheckConditionsAreMet() )
					{
						PaperPlaneTools.RateBox.Instance.Show(string.Format( "Like the game?" ), string.Format( "Take a moment to rate us!" ), string.Format( "Rate" ), string.Format( "Later" ), null );
					} else {
						if( !VoodooSauce.IsPremium() )
							StartCoroutine( WaitAndShowInterstitial() );
					}

					m_SaveManager.SaveDeadCount();

					// Scores are persisted only when they were displayed. The sum is added only in
					// normal games.
					if( NeedToDisplayScore() )
					{
						m_SaveManager.AddScoreToSum( m_Score );
						m_SaveManager.SetBestScore( m_Score );
						m_ScoreView.SetBestScore( m_SaveManager.GetBestScore() );
					}
				}
				break;

			case GamePhase.CHALLENGE_END:
				m_TrackingParams.Clear();
				m_TrackingParams.Add( "Name", m_CurrentChallenge.m_SaveId );
				m_TrackingParams.Add( "ElapsedTime", elapsedTime );

				// m_ChallengeSuccess is set by ChallengeLoop before this phase is entered and
				// cleared by Die.
				if( m_ChallengeSuccess )
				{
					VoodooSauce.TrackCustomEvent( "ChallengeSuccess", m_TrackingParams );
					VoodooSauce.OnGameFinished( true, m_Score );
				}
				else
				{
					VoodooSauce.TrackCustomEvent( "ChallengeFailure", m_TrackingParams );
					if( !m_HasUsedSaveMe && VoodooSauce.IsRewardedVideoAvailable() )
					{
						m_HasUsedSaveMe = true;
						ChangePhase( GamePhase.SAVE_ME );
						return;
					}
					else
					{
						VoodooSauce.OnGameFinished( false, m_Score );
					}
				}

				if( PaperPlaneTools.RateBox.Instance.CheckConditionsAreMet() )
				{
					PaperPlaneTools.RateBox.Instance.Show(string.Format( "Like the game?" ), string.Format( "Take a moment to rate us!" ), string.Format( "Rate" ), string.Format( "Later" ), null );
				} else {
					if( !VoodooSauce.IsPremium() )
						StartCoroutine( WaitAndShowInterstitial() );
				}

				// The default special set is restored and challenge mode is cleared, so the next
				// game is normal unless LaunchChallenge runs again.
				m_CurrentChallenge.EndChallenge();
				m_SpecialSet = Resources.Load<SpecialData>( Constants.c_SpecialPath + "Default/Special" );

				if( NeedToDisplayScore() )
				{
					m_SaveManager.SetBestScore( m_Score );
					m_ScoreView.SetBestScore( m_SaveManager.GetBestScore() );
				}
				m_IsChallenge = false;
				break;
		}
        
		// Both views are toggled on every phase change, but each is loaded only when its own menu
		// phase is entered.
		m_ChallengeView.gameObject.SetActive( _GamePhase == GamePhase.CHALLENGE_MENU );
		if (_GamePhase == GamePhase.CHALLENGE_MENU)
        {
            m_ChallengeView.Load();
        }

		m_SkinView.gameObject.SetActive( _GamePhase == GamePhase.SKINS_MENU );
        if (_GamePhase == GamePhase.SKINS_MENU)
        {
            m_SkinView.Load();
        }

		m_GamePhase = _GamePhase;

		// Subscribers run after m_GamePhase is updated, so they read the new phase.
		if( onPhaseChanged != null )
		{
			onPhaseChanged( _GamePhase );
		}
	}

	private IEnumerator WaitAndShowInterstitial()
	{
		// A half-second delay in scaled time, which runs only while timeScale is above 0.
		yield return new WaitForSeconds( .5f );
		VoodooSauce.ShowInterstitial( OnInterstitialComplete );
	}

	private void Update()
	{
		// Only GAME and CONTINUE_GAME do per-frame work, and only in challenges.
		switch( m_GamePhase )
		{
			case GamePhase.MAIN_MENU:
				break;

			case GamePhase.GAME:
				if( m_IsChallenge )
				{
					ChallengeLoop();
				}
				break;

			case GamePhase.CONTINUE_GAME:
				if( m_IsChallenge )
				{
					ChallengeLoop();
				}
				break;
		}
	}

	private void ChallengeLoop()
	{
		if( m_CurrentChallenge.m_DisplayTime )
		{
			m_ScoreView.SetRemainingTime( Time.time - m_SessionStartTime, m_RemainingTime );
		}

		if( m_CurrentChallenge.IsChallengeDone() )
		{
			m_ChallengeSuccess = true;
			// Records the pass before switching phase. Once the phase becomes CHALLENGE_END,
			// Update stops calling this loop.
			m_SaveManager.PassChallenge( m_CurrentChallenge.m_SaveId );
			ChangePhase( GamePhase.CHALLENGE_END );
		}
	}

	public void AddScore( int _Score )
	{
		// There is no clamping; the view is refreshed only when the score is displayed.
		m_Score += _Score;

		if( NeedToDisplayScore() )
		{
			m_ScoreView.SetScore( m_Score );
		}
	}

	public void SetRemainingTime( float _RemainingTime )
	{
		m_RemainingTime = _RemainingTime;
	}

	public void LaunchNormalGame()
	{
		m_IsChallenge = false;
		// Clearing the challenge makes NeedToDisplayScore rely on m_IsChallenge being false.
		m_CurrentChallenge = null;
		ChangePhase( GamePhase.GAME );
	}

	public void LaunchChallenge( ChallengeData _Data )
	{
		m_IsChallenge = true;
		m_CurrentChallenge = _Data;
		ChangePhase( GamePhase.GAME );
	}

	/// <summary>
	/// Cross-promo callbacks only write log messages.
	/// </summary>
	public void OnInitComplete(string format)
	{
		Debug.Log("Cross promo - OnInitComplete");
	}
	
	public void OnCrossPromoShown(AssetModel asset)
	{
		Debug.Log("Cross promo - OnCrossPromoShown");
	}

	public void OnCrossPromoClick(AssetModel asset)
	{
		Debug.Log("Cross promo - OnCrossPromoClick");
	}

	public void OnCrossPromoError( string errMessage )
	{
		Debug.Log("Cross promo - OnCrossPromoError - "+ errMessage);
	}

	public void OnDownloadComplete(AssetModel asset)
	{
		Debug.Log("Cross promo - OnDownloadComplete");
	}
}
