/*
 * Drives the protected monster in its bubble through each game phase. Menus put it in a kinematic,
 * collider-off idle state with the ground back in place. GAME and CONTINUE_GAME enable the
 * collider, restart the trail and start sliding the ground away over m_GroundDuration. End phases
 * either vibrate and disable the collider on a challenge win, or hide the bubble and hand the
 * monster to physics with a random spin. The first collision in a life plays the die sound and
 * calls GameManager.Die; m_IsDead blocks repeats until Menu or a continue clears it.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;

public class DieZone : SingletonMB<DieZone>
{


    public List<Sprite> m_Ships;

    public ManualTrail m_TrailEffect;
    public ParticleSystem m_DieEffect;

    public Transform m_Ground;
    public Transform m_DestGround;
    public float m_GroundDuration;
    public AnimationCurve m_GroundCurve;

    public SpriteRenderer m_Bubble;
    public SpriteRenderer m_Monster;

    public GameObject m_TutoBubble;
    public TextMesh m_TutoText;
    private Coroutine m_TutoCoroutine;

    private bool m_IsDead;
    private float m_TargetTrailOffset;

    private Vector3 m_BaseGroundPos;
    private bool m_IsMovingGround;
    private float m_Time;

    private CircleCollider2D m_Collider;
    private GameManager m_GameManager;
    private SaveManager m_SaveManager;
    private SoundManager m_SoundManager;

    private Transform m_MonsterTr;
    private Rigidbody2D m_MonsterRigidbody;
    private CircularMovement m_MonsterMovement;

    private LineRenderer m_TrailRenderer;

    private Earth m_Earth;
    




    void Awake()
    {
        // The inspector's trail offset is stored as the target the ground animation ramps toward.
        // The live offset is zeroed in Game and Die.
        m_TargetTrailOffset = m_TrailEffect.offset;
        m_Collider = GetComponent<CircleCollider2D>();

        // Stored start position of the ground. It is the lerp origin in Update and is restored in
        // Menu.
        m_BaseGroundPos = m_Ground.position;

        m_MonsterTr = m_Monster.transform;
        m_MonsterRigidbody = m_Monster.GetComponent<Rigidbody2D>();
        m_MonsterMovement = m_Monster.GetComponent<CircularMovement>();
        m_TrailRenderer = m_TrailEffect.GetComponent<LineRenderer>();

        m_DieEffect.Stop();

        m_GameManager = SingletonMB<GameManager>.Instance;
        m_SaveManager = SingletonMB<SaveManager>.Instance;
        m_SoundManager = SingletonMB<SoundManager>.Instance;
        m_Earth = SingletonMB<Earth>.Instance;

        m_TutoText.text = SingletonMB<LocalizationManager>.Instance.GetText("ProtectMe");

        m_TutoBubble.SetActive(false);


        m_GameManager.onPhaseChanged += OnPhaseChanged;
    }



    void Update()
    {
        if (m_IsMovingGround)
        {
            // Elapsed time over duration. With a 2 s duration, 1 s in gives 0.5, so the ground
            // sits at the curve's value at 0.5 between start and destination. The trail offset
            // reaches half its target because it uses the raw percent, not the curve.
            float percent = (Time.time - m_Time) / m_GroundDuration;

            if (percent > 1.0f)
            {
                // The ground stays hidden from here until Menu reactivates it.
                m_IsMovingGround = false;
                m_Ground.gameObject.SetActive(false);
                return;
            }
            m_Ground.position = Vector3.Lerp(m_BaseGroundPos, m_DestGround.position, m_GroundCurve.Evaluate(percent));
            m_TrailEffect.offset = Mathf.Lerp(0.0f, m_TargetTrailOffset, percent);
        }
    }


    void OnPhaseChanged(GamePhase _GamePhase)
    {
        // Any phase change cuts the tutorial blinking short and hides the bubble.
        if(m_TutoCoroutine != null)
        {
            StopCoroutine(m_TutoCoroutine);
            m_TutoBubble.SetActive(false);
        }

        switch(_GamePhase)
        {
            case GamePhase.MAIN_MENU:

                Menu();

                break;
            case GamePhase.CHALLENGE_MENU:

                Menu();

                break;

            case GamePhase.GAME:

                // Specials refresh on GAME and on both end phases but not on CONTINUE_GAME, so a
                // continued run keeps the materials it started with.
                RefreshSpecials();

                Game();

                break;

            case GamePhase.CONTINUE_GAME:

                // A continue must clear the death flag, or the next collision would be ignored.
                // GAME does not clear it here; Menu clears it before a fresh run.
                m_IsDead = false;
                Game();

                break;


            case GamePhase.NORMAL_END:

                RefreshSpecials();

                Die();

                break;

            case GamePhase.CHALLENGE_END:

                RefreshSpecials();

                // A won challenge keeps the bubble and monster in place and only vibrates and
                // disables the collider.
                if (m_GameManager.isChallengeSuccess)
                {
                    Win();
                }
                else
                {
                    Die();
                }

                break;

        }
    }

    private void RefreshSpecials()
    {
        m_Bubble.material = m_GameManager.specialSet.m_BubbleMaterial;
        m_Monster.material = m_GameManager.specialSet.m_MonsterMaterial;
        m_TrailRenderer.startColor = m_GameManager.specialSet.m_MonsterTrailStartColor;
        m_TrailRenderer.endColor = m_GameManager.specialSet.m_MonsterTrailEndColor;
    }


    void Menu()
    {
        m_IsDead = false;

        m_Bubble.enabled = true;
        m_Monster.enabled = true;
        m_TrailEffect.gameObject.SetActive(false);

        // Undoes the spin that Die leaves on the monster.
        m_Monster.transform.rotation = Quaternion.identity;

        // Kinematic with zero angular velocity stops the physics spin, so CircularMovement can
        // drive the monster again.
        m_MonsterRigidbody.isKinematic = true;
        m_MonsterRigidbody.angularVelocity = 0.0f;
        m_MonsterMovement.enabled = true;

        // With the collider off, nothing can trigger a death outside play.
        m_Collider.enabled = false;

        m_DieEffect.Stop();

        m_IsMovingGround = false;
        m_Ground.position = m_BaseGroundPos;
        m_Ground.gameObject.SetActive(true);

        m_Earth.RefreshSkins();
    }

    void Game()
    {
        m_Bubble.enabled = true;
        m_Monster.enabled = true;

        m_Collider.enabled = true;

        m_IsMovingGround = true;

        m_MonsterRigidbody.isKinematic = true;
        // Die let physics move the monster, so it is recentred within its parent before movement
        // resumes.
        m_MonsterTr.localPosition = Vector3.zero;
        m_MonsterMovement.enabled = true;

        m_TrailEffect.offset = 0.0f;
        // Clears trail points left from the previous life before the trail is shown again.
        m_TrailEffect.Reset();
        m_TrailEffect.gameObject.SetActive(true);

        // The tutorial is recorded as shown before the blinking starts, so an interrupted blink is
        // not replayed.
        if (!m_SaveManager.HasTriggerTuto())
        {
            m_SaveManager.TriggerTuto();
            m_TutoCoroutine = StartCoroutine(TutoBubbleCoroutine());
        }

        // Starts the clock that Update uses for the ground slide; CONTINUE_GAME restarts it too.
        m_Time = Time.time;
    }

    private IEnumerator TutoBubbleCoroutine()
    {
        // Three blinks of 0.5 s on and 0.2 s off, 2.1 s in all.
        for(int i = 0; i < 3; i++)
        {
            m_TutoBubble.SetActive(true);
            yield return new WaitForSeconds(0.5f);
            m_TutoBubble.SetActive(false);
            yield return new WaitForSeconds(0.2f);
        }
        
    }

    void Win()
    {
        if (m_SaveManager.AreVibrationsEnabled())
        {
            Handheld.Vibrate();
        }
        m_Collider.enabled = false;
    }

    void Die()
    {
        if (m_SaveManager.AreVibrationsEnabled())
        {
            Handheld.Vibrate();
        }

        m_Bubble.enabled = false;
        m_Monster.enabled = true;

        // A dynamic body with zero velocity and a random spin of up to ±1000 degrees per second
        // lets physics throw the monster. CircularMovement is disabled so it does not fight the
        // physics.
        m_MonsterRigidbody.isKinematic = false;

        m_TrailEffect.offset = 0.0f;
        m_TrailEffect.Reset();
        m_TrailEffect.gameObject.SetActive(false);

        m_MonsterRigidbody.velocity = Vector3.zero;
        m_MonsterRigidbody.angularVelocity = Random.Range(-1.0f, 1.0f) * 1000.0f;

        m_Monster.GetComponent<CircularMovement>().enabled = false;

        m_Collider.enabled = false;

        m_DieEffect.Play();
    }

    /// <summary>
    /// Only the first collision of a life counts. Menu and CONTINUE_GAME reset the flag.
    /// </summary>
    void OnCollisionEnter2D()
    {
        if (!m_IsDead)
        {
            m_IsDead = true;

            m_SoundManager.PlayOneShot("Die", 1.0f);
            SingletonMB<GameManager>.Instance.Die();
        }
    }

    public void ChangeSkin(Sprite _Sprite)
    {
        m_Monster.sprite = _Sprite;
    }
}
