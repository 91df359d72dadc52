/*
 * Missile that stays idle until it is less than 8 units above the die zone. It then steers its x
 * toward the die zone's x each physics step, following m_Curve according to how much of the drop
 * from its activation height is done. It also turns to face its motion and flashes toward red.
 * Only x is set here; y is kept as is. A collision at or below the camera's top edge scores one
 * point, plays hit effects and a sound, and destroys the missile; contacts above the edge are
 * ignored.
 */
using UnityEngine;

public class HomingFire : MonoBehaviour, IActivable
{
    public AnimationCurve m_Curve;
    public GameObject m_Trail;
    

    private bool m_IsActive;

    private Vector3 m_PosLast;
    private Vector3 m_PosStart;
    private Vector3 m_PosBuffer;

    private Color m_ColorBuffer;

    private Transform m_Transform;
    private SpriteRenderer m_Renderer;
    private Transform m_Target;

    void Awake()
    {
        m_IsActive = false;

        m_Transform = transform;
        m_Renderer = GetComponent<SpriteRenderer>();

        m_Target = SingletonMB<DieZone>.Instance.transform;

        m_ColorBuffer = Color.white;
    }


	
	void FixedUpdate ()
    {
        if (!m_IsActive)
        {
            // Threshold is 2 × c_BaseSpeed, 8 world units. Activation captures the start point at
            // this moment.
            if (m_Transform.position.y - m_Target.position.y < Constants.c_BaseSpeed * 2.0f)
            {
                Activate();
            }
            return;
        }

        // Time.time % 0.5 climbs from 0 to 0.5, so the colour goes from white to halfway to red
        // and snaps back twice a second.
        m_Renderer.color = Color.Lerp(Color.white, Color.red, Time.time % 0.5f);

        m_PosBuffer = m_Transform.position;
        // Fraction of the fall completed. Starting 8 units above the target and now 2 above gives
        // 6 / 8 = 0.75.
        float percent = (m_PosStart.y - m_PosBuffer.y) / (m_PosStart.y - m_Target.position.y);

        m_PosBuffer.x = Mathf.Lerp(m_PosStart.x, m_Target.position.x, m_Curve.Evaluate(percent));
        // Faces the step from the previous position. Activate seeds that position one unit above
        // the start, so the first heading points downward instead of coming from a zero vector.
        m_Transform.rotation = (Quaternion.AngleAxis(
            Vector3.SignedAngle(Vector3.up, m_PosBuffer - m_PosLast, Vector3.forward), Vector3.forward));

        m_Transform.position = m_PosBuffer;
        m_PosLast = m_PosBuffer;
	}


    void OnCollisionEnter2D(Collision2D _Collision)
    {
        if (_Collision.contacts.Length == 0)
        {
            return;
        }

        Vector3 collisionPos = _Collision.contacts[0].point;

        // Hits above the camera's top edge neither score nor destroy the missile.
        if (collisionPos.y > SingletonMB<MainCamera>.Instance.maxY)
        {
            return;
        }

        
        m_Renderer.color = Color.white;
        SingletonMB<Player>.Instance.CreateTriangleEffect(collisionPos, _Collision.contacts[0].normal);
        SingletonMB<ScoreView>.Instance.CreateScoreEffect(collisionPos);
        SingletonMB<GameManager>.Instance.AddScore(1);
        SingletonMB<SoundManager>.Instance.PlayOneShot("Missile", 1.0f);

        Destroy(this.gameObject);
    }

    public void Activate()
    {
        m_PosLast = m_Transform.position;
        // Lifting the previous position gives the first frame a non-zero direction to face.
        m_PosLast.y += 1.0f;
        m_PosBuffer = m_Transform.position;
        m_PosStart = m_PosBuffer;

        m_IsActive = true;
    }

    public void Desactivate()
    {
        // If the missile is still in range, the next physics step activates it again and resets
        // its start point.
        m_IsActive = false;
    }


    
}
